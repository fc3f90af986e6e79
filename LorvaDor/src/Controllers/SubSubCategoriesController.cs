/*
 * Admin-area pages for sub-subcategories built on welvonexContext: a list with each row's
 * SubCategory and User included, a details page and a delete confirmation. The confirmation posts
 * back to remove the entity and save the change.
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
    public class SubSubCategoriesController : Controller
    {
        /// <summary>
        /// Context created per controller instance and shared by all actions here.
        /// </summary>
        readonly LorvaDor.Models.welvonexContext _context = new LorvaDor.Models.welvonexContext();

        // GET: Admin/SubSubCategories
        public async Task<IActionResult> Index()
        {
            // Include pulls each row's SubCategory and User so the list view can show their
            // fields.
            return View(await _context.SubSubCategory.Include(s => s.SubCategory).Include(s => s.User).ToListAsync());
        }

        [HttpGet]
        // GET: Admin/SubSubCategories/Details/5
        public async Task<IActionResult> Details(int? id)
        {

            // A null id or an id that matches no row gives a 404 result.
            if (id == null)
            {
                return NotFound();
            }

            var subSubCategory = await _context.SubSubCategory.Include(s => s.SubCategory).Include(s => s.User).FirstOrDefaultAsync(m => m.SubSubCategoryId == id);
            if (subSubCategory == null)
            {
                return NotFound();
            }

            return View(subSubCategory);
        }

        [HttpGet]
        // GET: Admin/SubSubCategories/Delete/5
        public async Task<IActionResult> Delete(int? id)
        {

            if (id == null)
            {
                return NotFound();
            }

            // Loads the same related data as Details so the confirmation page can show the row to
            // be removed.
            var subSubCategory = await _context.SubSubCategory.Include(s => s.SubCategory).Include(s => s.User).FirstOrDefaultAsync(m => m.SubSubCategoryId == id);
            if (subSubCategory == null)
            {
                return NotFound();
            }

            return View(subSubCategory);
        }

        // POST: Admin/SubSubCategories/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConfirmed(int id)
        {
            // The session check guards only this POST; the GET pages above render without calling
            // CheckAccess.
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            // Remove plus SaveChangesAsync deletes the row itself, unlike
            // SubSubCategoryController.DeleteSubSubCategory, which sets IsDeleted.
            var subSubCategory = await _context.SubSubCategory.FirstOrDefaultAsync(m => m.SubSubCategoryId == id);
            _context.SubSubCategory.Remove(subSubCategory);
            await _context.SaveChangesAsync();
            return RedirectToAction(nameof(Index));
        }

    }
}
