/*
 * Admin-area subcategory pages built on welvonexContext: a list with each row's Category and User
 * loaded, a details page and a delete confirmation. The confirmation posts back to remove the row
 * from the table.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using LorvaDor.Models;
using Microsoft.EntityFrameworkCore;

namespace LorvaDor.Controllers
{
    [Area("Admin")]
    public class SubCategoryController : Controller
    {
        /// <summary>
        /// Context created per controller instance, and it serves all four actions.
        /// </summary>
        readonly LorvaDor.Models.welvonexContext _context = new LorvaDor.Models.welvonexContext();
        // GET: Admin/SubCategories
        public async Task<IActionResult> Index()
        {
            // Include loads the related Category and User for every subcategory, so the view can
            // show their fields without further queries.
            return View(await _context.SubCategory.Include(s => s.Category).Include(s => s.User).ToListAsync());
        }

        [HttpGet]
        // GET: Admin/SubCategories/Details/5
        public async Task<IActionResult> Details(int? id)
        {
            // A missing id or an id with no matching row both give 404 rather than an empty page.
            if (id == null)
            {
                return NotFound();
            }

            var subCategory = await _context.SubCategory.Include(s => s.Category).Include(s => s.User).FirstOrDefaultAsync(m => m.SubCategoryId == id);
            if (subCategory == null)
            {
                return NotFound();
            }

            return View(subCategory);
        }

        [HttpGet]
        // GET: Admin/SubCategories/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {
            if (id == null)
            {
                return NotFound();
            }

            // Loads the same related data as Details so the confirmation page can show what will
            // be removed.
            var subCategory = await _context.SubCategory.Include(s => s.Category).Include(s => s.User).FirstOrDefaultAsync(m => m.SubCategoryId == id);
            if (subCategory == null)
            {
                return NotFound();
            }

            return View(subCategory);
        }

        // POST: Admin/SubCategories/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            // Only the POST that removes data checks the "admin" session; the GET pages above do
            // not call CheckAccess.
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            // Removes the entity and saves, which deletes the row outright, whereas
            // SubCategoriesController.DeleteSubCategory only sets IsDeleted.
            var subCategory = await _context.SubCategory.FirstOrDefaultAsync(m => m.SubCategoryId == id);
            _context.SubCategory.Remove(subCategory);
            await _context.SaveChangesAsync();
            // Returns to the list after the row is removed.
            return RedirectToAction(nameof(Index));
        }

    }
}
