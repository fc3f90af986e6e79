/*
 * Admin-area actions for top-level categories: a create form with its upload handler, a list page,
 * a soft delete and an update. Create and update build a random file name and pass the uploaded
 * stream to ResizeImage.CropPhoto with a path under Assets/FileManager/CategoryImages. They then
 * write through the stored procedure Usp_AddUpdateCategory, but only if a file exists at that path
 * afterwards. The list reads categories with plain SQL and countries through welvonexContext.
 * Deleting only sets IsDeleted, which the list query filters out, and every action except Index
 * first checks the "admin" session value.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using MySql.Data.MySqlClient;
using LorvaDor.Models;
using System.IO;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;

namespace LorvaDor.Controllers
{
    /// <summary>
    /// The Admin area attribute places these actions and their views under that area's routes and
    /// folders.
    /// </summary>
    [Area("Admin")]
    public class CategoryController : Controller
    {
        /// <summary>
        /// One welvonexContext per controller instance, used here only for the country lookups; all
        /// category reads and writes go through MySqlConnection instead.
        /// </summary>
        welvonexContext _Context = new welvonexContext();
        /// <summary>
        /// Connection string used for every MySqlConnection opened in this controller.
        /// </summary>
        readonly string Opendb = VariableConstant.Opendb;
        readonly string closedb = VariableConstant.Closedb;

        public async Task<IActionResult> Index()
        {
            return View();
        }

        public async Task<IActionResult> CreateCategory()
        {
            // CheckAccess receives the raw "admin" session string; a "SessionExpired" or null
            // result sends the user to Home/Login before any data is loaded.
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            // Only countries with IsActive true and IsDeleted false are passed to the view, under
            // the ViewData key "CountryId".
            ViewData["CountryId"] = await _Context.Country.Where(x=> x.IsActive==true && x.IsDeleted==false).ToListAsync();
            return View();
        }

        /// <summary>
        /// Handles the create form and answers with a JSON status string rather than a page, except
        /// when the session has expired and a redirect is returned.
        /// </summary>
        [HttpPost]
        public IActionResult CreateCategory(string CreateCategory,string Countrydata,string UserId,IFormFile file)
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            string msg = string.Empty;
            string filename1 = string.Empty;
            string[] split = null;
            string randname;
            string unitno;
            Random ran = new Random();
            // Two independent draws from 1 to 99,999,999 are joined as text, so 4821 and 77 give
            // fname "482177" and a PNG upload is stored as "Category_Images482177.png".
            randname = Convert.ToString(ran.Next(1, 100000000));
            unitno = Convert.ToString(ran.Next(1, 100000000));
            string fname = randname + unitno;

            string filefinalname1 = string.Empty;

            string iconurl = string.Empty;
            string countrydatahere = string.Empty;

            ResizeImage ri = new ResizeImage();
            decimal Imagequality = 1;

            // With no file the name is empty, so split is a single empty string and ext is "",
            // which falls through to the "please check the extension" reply without touching the
            // null file.
            filename1 = file?.FileName ?? string.Empty;
            split = filename1.Split('.');
            // The extension is whatever follows the last dot, lower-cased: "Logo.Final.JPG" gives
            // "jpg", and a name without a dot yields the whole name, which then fails the
            // extension test.
            string ext = split[split.Length-1];
            ext = ext.ToLower();
            filefinalname1 = "Category_Images" + fname + "." + ext;

            iconurl = "Assets/FileManager/CategoryImages/" + filefinalname1;
            // Path.Combine with one argument returns it unchanged, so completefilename equals
            // iconurl, a relative path that File.Exists resolves against the process working
            // directory.
            String completefilename = (Path.Combine(iconurl));
            // Only png, jpg and jpeg pass; ext is non-empty inside this branch, so file is known
            // to be non-null here.
            if (ext == "png" || ext == "jpg" || ext == "jpeg")
            {
                if (file.Length > 0)
                {
                    using (var ms = file.OpenReadStream())
                    {
                        // CropPhoto runs twice with identical arguments on the same open stream,
                        // receiving 512 for each size argument, quality 1 and iconurl as the
                        // target.
                        for (int q = 0; q < 2; q++)
                        {
                            ri.CropPhoto("Company/Logo/", 512, 512, Imagequality, iconurl, ms, 512, 512);
                            
                        }

                    }
                }
                // Success is judged only by whether a file now exists at iconurl, not by anything
                // CropPhoto returns; an empty upload skips CropPhoto, so the check depends on
                // whether a file is already at the generated path.
                msg = System.IO.File.Exists(completefilename) ? "File upload success" : "File upload Failed";
                // Every "On," is replaced by a space, so "On,3,On,5" becomes " 3, 5"; Countrydata
                // has to be present, since Replace is called on it directly.
                countrydatahere = Countrydata.Replace("On,", " ");

                // The row is written only when the upload had content and the image file exists,
                // so a failed crop leaves no category row referring to a missing icon.
                if (file.Length > 0 && System.IO.File.Exists(completefilename))
                {
                    using (MySqlConnection conn = new MySqlConnection(Opendb))
                    {
                        conn.Open();
                        using (DataSet ds = new DataSet())
                        {
                            using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateCategory", conn))
                            {
                                cmd.CommandType = CommandType.StoredProcedure;
                                // The create path sends a null _CategoryId with the submitted
                                // name, user and cleaned country list; UpdateCategory calls the
                                // same procedure with an existing id.
                                cmd.Parameters.AddWithValue("_CategoryId", null);
                                cmd.Parameters.AddWithValue("_CategoryName", CreateCategory);
                                cmd.Parameters.AddWithValue("_UserId", UserId);
                                // Only the generated file name is stored, without the
                                // Assets/FileManager/CategoryImages/ folder prefix.
                                cmd.Parameters.AddWithValue("_CategoryIconUrl", filefinalname1); ;
                                cmd.Parameters.AddWithValue("_CategoryCountry", countrydatahere);
                                cmd.Parameters.AddWithValue("IsActive", 1);
                                cmd.Parameters.AddWithValue("Isdeleted", 0);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }else { 
             msg = "please check the extension";
            }
            // msg holds "File upload success", "File upload Failed" or "please check the
            // extension", depending on which branch ran.
            return Json(msg);

        }

        /// <summary>
        /// Builds the category list page: non-deleted rows come from welvonex.category through a
        /// data adapter, and active countries go into ViewData["CountryId"] for the same view.
        /// </summary>
        public async Task<IActionResult> GetCategories()
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            LorvaDor.Models.CategoriesModel categories = new LorvaDor.Models.CategoriesModel();
            categories.LstCategories = new List<Category>();

            using (MySqlConnection conn = new MySqlConnection(Opendb))
            {
                conn.Open();
                // The IsDeleted=0 filter hides rows soft-deleted by DeleteCategory; inactive rows
                // still appear, with their IsActive value carried into the model.
                using (MySqlCommand cmd = new MySqlCommand("SELECT CategoryId,CategoryName,CategoryIconUrl,CategoryCountry,IsActive from welvonex.category where IsDeleted=0", conn))
                {
                    cmd.CommandType = CommandType.Text;
                   

                    using(MySqlDataAdapter adap = new MySqlDataAdapter(cmd))
                    {
                        DataSet ds = new DataSet();
                        adap.Fill(ds);
                        // When no rows match, LstCategories stays an empty list, so the view
                        // always receives a non-null collection.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {

                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                categories.LstCategories.Add(new Category()
                                {

                                    CategoryId = Convert.ToInt32(ds.Tables[0].Rows[i]["CategoryId"]),
                                    CategoryName = Convert.ToString(ds.Tables[0].Rows[i]["CategoryName"]),
                                    CategoryIconUrl = Convert.ToString(ds.Tables[0].Rows[i]["CategoryIconUrl"]),
                                    CategoryCountry = Convert.ToString(ds.Tables[0].Rows[i]["CategoryCountry"]),
                                    IsActive = Convert.ToBoolean(ds.Tables[0].Rows[i]["IsActive"])

                                }); ;
                                    
                            }
                        }
                    }
                }
            }
                ViewData["CountryId"] = await _Context.Country.Where(x => x.IsActive == true && x.IsDeleted == false).ToListAsync();

            return View(categories);
        }

        /// <summary>
        /// Soft-deletes by setting IsDeleted=1 on the given CategoryId and redirects to
        /// GetCategories, whose query then excludes the row. An id that matches nothing updates
        /// zero rows and still redirects, and the post must carry a valid antiforgery token.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteCategory(int id)
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            string Queery;
            Queery = "update Category set IsDeleted=1 where CategoryId = @CategoryId";

            using (MySqlConnection conn = new MySqlConnection(Opendb))
            {
                conn.Open();
                using (MySqlCommand cmd = new MySqlCommand(Queery, conn))
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Parameters.AddWithValue("@CategoryId", id);
                    cmd.ExecuteNonQuery();
                }
            }

                return RedirectToAction("GetCategories");
        }

        /// <summary>
        /// Updates the name and country list for Categoryid. With no file the icon parameter is
        /// sent as null and the reply is "Updated"; with a file, the same upload-and-check sequence
        /// as CreateCategory runs first.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> UpdateCategory(string categoryname,int Categoryid,IFormFile file,string countrydata)
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            string msg = string.Empty;
            string filefinalname1 = string.Empty;
            string iconurl = string.Empty; 
            string ext = string.Empty; 

            ResizeImage ri = new ResizeImage();
            decimal Imagequality = 1;

            // Applies the same "On," replacement as CreateCategory before the file check, so both
            // branches send the cleaned list; countrydata has to be present.
            string countrydatahere = countrydata.Replace("On,", " ");

            if (file != null)
            {
                string filename1 = file.FileName;
                string[] split = filename1.Split('.');
                string randname;
                string unitno;
                Random ran = new Random();
                // These draws use an upper bound of 99999999, so each part ranges from 1 to
                // 99,999,998.
                randname = Convert.ToString(ran.Next(1, 99999999));
                unitno = Convert.ToString(ran.Next(1, 99999999));
                string fname = randname + unitno;

                ext = split[split.Length - 1];
                ext = ext.ToLower();

                 filefinalname1 = "Category_Images" + fname + "." + ext;


                iconurl = "Assets/FileManager/CategoryImages/" + filefinalname1;

                string completefilename = (Path.Combine(iconurl));

                if (ext == "png" || ext == "jpg" || ext == "jpeg")
                {

                 
                        if (file.Length > 0)
                    {
                        using (var ms = file.OpenReadStream())
                        {
                            for (int q = 0; q < 2; q++)
                            {
                                ri.CropPhoto("Company/Logo/", 512, 512, Imagequality, iconurl, ms, 512, 512);

                            }
                        }
                    }

                    // Checks iconurl directly, which is the same path that completefilename holds.
                    msg = System.IO.File.Exists(iconurl) ? "File upload success" : "File upload Failed";
                    if (file.Length > 0 && System.IO.File.Exists(iconurl))
                    {
                        using (MySqlConnection conn = new MySqlConnection(Opendb))
                        {
                            conn.Open();
                            using (DataSet ds = new DataSet())
                            {
                                using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateCategory", conn))
                                {
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.Parameters.AddWithValue("_CategoryId", Categoryid);
                                    cmd.Parameters.AddWithValue("_CategoryName", categoryname);
                                    // _UserId is always null on update; the submitting user is
                                    // sent only by CreateCategory.
                                    cmd.Parameters.AddWithValue("_UserId", null);
                                    cmd.Parameters.AddWithValue("_CategoryIconUrl", filefinalname1); ;
                                    cmd.Parameters.AddWithValue("_CategoryCountry", countrydatahere);
                                    cmd.Parameters.AddWithValue("IsActive", 1);
                                    cmd.Parameters.AddWithValue("Isdeleted", 0);
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }
                else
                {
                    msg = "please check the extension";

                }
            }
            else
            {
                using (MySqlConnection conn = new MySqlConnection(Opendb))
                {
                    conn.Open();
                    using (DataSet ds = new DataSet())
                    {
                        using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateCategory", conn))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.Parameters.AddWithValue("_CategoryId", Categoryid);
                            cmd.Parameters.AddWithValue("_CategoryName", categoryname);
                            cmd.Parameters.AddWithValue("_UserId", null);
                            // When no file was posted the icon URL goes to the procedure as null,
                            // and the database decides how the existing icon is treated.
                            cmd.Parameters.AddWithValue("_CategoryIconUrl", null);
                            cmd.Parameters.AddWithValue("_CategoryCountry", countrydatahere);
                            cmd.Parameters.AddWithValue("IsActive", 1);
                            cmd.Parameters.AddWithValue("Isdeleted", 0);
                            cmd.ExecuteNonQuery();

                            // This branch reports "Updated" as soon as ExecuteNonQuery returns,
                            // without any file check.
                            msg = "Updated";
                        }
                    }
                }
            }

                

            return Json(msg);
        }

        
    }
}
