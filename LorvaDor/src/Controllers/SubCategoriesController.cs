/*
 * Admin-area actions for subcategories, each linked to a parent category, built the same way as
 * the category screens. The create form is fed a list of non-deleted categories. Its POST crops
 * the upload to a random name under Assets/FileManager/SubcategoryImages and calls
 * Usp_AddUpdateSubCategory only if that file exists afterwards. The list joins each subcategory to
 * its category name, and deletion sets IsDeleted, which the list filters out. Update reuses the
 * stored procedure with a null parent, and every action except Index checks the "admin" session
 * before doing anything.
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

namespace LorvaDor.Controllers
{
    [Area("Admin")]
    public class SubCategoriesController : Controller
    {
        /// <summary>
        /// welvonexContext instance created per controller; every query in these actions goes
        /// through MySqlConnection with Opendb instead.
        /// </summary>
        welvonexContext _Context = new welvonexContext();
        /// <summary>
        /// Connection string shared by every MySqlConnection opened in this controller.
        /// </summary>
        readonly string Opendb = VariableConstant.Opendb;
        readonly string closedb = VariableConstant.Closedb;

        public IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// Prepares the create form by loading all non-deleted categories as id/name pairs for the
        /// parent choice.
        /// </summary>
        public IActionResult CreateSubCategory()
        {
            // A "SessionExpired" or null answer from CheckAccess for the "admin" session value
            // redirects to Home/Login.
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            List<Category> lstcategory = new List<Category>();
            using (MySqlConnection conn = new MySqlConnection(Opendb))
            {
                conn.Open();
                DataSet ds = new DataSet();
                // Only CategoryId and CategoryName are selected, so the other Category properties
                // stay at their defaults in this list.
                using (MySqlCommand cmd = new MySqlCommand("SELECT CategoryId,CategoryName from welvonex.category where IsDeleted=0", conn))
                {
                    cmd.CommandType = CommandType.Text;

                    using (MySqlDataAdapter adap = new MySqlDataAdapter(cmd))
                    {
                        adap.Fill(ds);
                        // With no categories the list stays empty but is still stored, so the view
                        // never reads a missing ViewData entry.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {

                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                lstcategory.Add(new Category()
                                {

                                    CategoryId = Convert.ToInt32(ds.Tables[0].Rows[i]["CategoryId"]),
                                    CategoryName = Convert.ToString(ds.Tables[0].Rows[i]["CategoryName"])

                                });

                            }
                        }
                    }
                }
            }
                // The parent list is exposed under ViewData["CategoryId"]; GetSubCategories fills
                // the same key for its page.
                ViewData["CategoryId"] = lstcategory;
            return View();
        }

        /// <summary>
        /// Handles the create form: category is the parent id, the file becomes the icon, and the
        /// reply is a JSON status string.
        /// </summary>
        [HttpPost]
        public IActionResult CreateSubCategory(long category,string subcategory,long UserId,IFormFile file)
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
            // Two draws from 1 to 99,999,999 are joined as text, so 305 and 91 give "30591" and a
            // JPG becomes "Subcategory_Images30591.jpg".
            randname = Convert.ToString(ran.Next(1, 100000000));
            
            unitno = Convert.ToString(ran.Next(1, 100000000));
            string fname = randname + unitno;


            string filefinalname1 = string.Empty;

            string iconurl = string.Empty;

            ResizeImage ri = new ResizeImage();
            decimal Imagequality = 1;

            // With no file, ext comes out empty, the extension test fails and the reply is "please
            // check the extension", so the null file is never read.
            filename1 = file?.FileName ?? string.Empty;
            split = filename1.Split('.');
            // The extension is the text after the last dot, lower-cased, so "Icon.PNG" gives
            // "png".
            string ext = split[split.Length - 1];
            ext = ext.ToLower();
            filefinalname1 = "Subcategory_Images" + fname + "." + ext;

            iconurl = "Assets/FileManager/SubcategoryImages/" + filefinalname1;
            // Path.Combine with a single argument returns it as is, so completefilename equals
            // iconurl, a path relative to the working directory.
            string completefilename = (Path.Combine(iconurl));

            // Only png, jpg and jpeg are accepted; since ext is non-empty here, file is non-null
            // inside this branch.
            if (ext == "png" || ext == "jpg" || ext == "jpeg")
            {
                if (file.Length > 0)
                {
                    using (var ms = file.OpenReadStream())
                    {
                        //image resize code
                        for (int q = 0; q < 2; q++)
                        {
                            // CropPhoto is called twice with the same arguments on the same
                            // stream, with 512 for each size argument and iconurl as the target.
                            ri.CropPhoto("Company/Logo/", 512, 512, Imagequality, iconurl, ms, 512, 512);
                        }

                    }
                }
                // The reply reflects only whether a file exists at iconurl after the crop calls.
                msg = System.IO.File.Exists(completefilename) ? "File upload success" : "File upload Failed";
                // The database row is inserted only when the upload had content and its image file
                // is present on disk.
                if (file.Length > 0 && System.IO.File.Exists(completefilename))
                {
                    using (MySqlConnection conn = new MySqlConnection(Opendb))
                    {
                        conn.Open();
                        using (DataSet ds = new DataSet())
                        {
                            using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateSubCategory", conn))
                            {
                                cmd.CommandType = CommandType.StoredProcedure;
                                // A null _SubCategoryId marks this call as the create path;
                                // UpdateSubCategory passes an existing id to the same procedure.
                                cmd.Parameters.AddWithValue("_SubCategoryId", null);
                                cmd.Parameters.AddWithValue("_SubCategoryName", subcategory);
                                // The parent category comes straight from the posted value; the
                                // GET form offers only non-deleted categories, but nothing here
                                // checks it again.
                                cmd.Parameters.AddWithValue("_CategoryId", category);
                                cmd.Parameters.AddWithValue("_UserId", UserId);
                                // Only the generated file name is stored, without the folder
                                // prefix.
                                cmd.Parameters.AddWithValue("_SubCategoryIconUrl", filefinalname1); ;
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
            // msg is one of "File upload success", "File upload Failed" or "please check the
            // extension".
            return Json(msg);
        }

        /// <summary>
        /// Builds the subcategory list with each parent's name, then loads the non-deleted
        /// categories again for the page's category choices.
        /// </summary>
        public async Task<IActionResult> GetSubCategories()
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            LorvaDor.Models.SubCategoriesModel subcategories = new LorvaDor.Models.SubCategoriesModel();
            subcategories.lstSubcategories = new List<SubCategory>();
            using (MySqlConnection conn = new MySqlConnection(Opendb))
            {
                conn.Open();
                // The LEFT JOIN keeps subcategories whose parent is missing, and the parent's name
                // comes back under the alias CategoryNane that the mapping below reads.
                using (MySqlCommand cmd = new MySqlCommand(@"SELECT  SC.SubCategoryId,SC.UserId
                                                            ,SC.CategoryId,SC.SubCategoryName
                                                            ,SC.SubCategoryIconUrl
                                                            ,SC.SubCategoryUrl,SC.InsertedOn
                                                            ,SC.UpdatedOn ,SC.IsActive 
                                                                ,SC.IsDeleted,c.CategoryName AS CategoryNane
                                                                FROM welvonex.subcategory SC
                                                            left join category c on Sc.CategoryId=c.CategoryId
                                                            where SC.IsDeleted=0", conn))
                {
                    cmd.CommandType = CommandType.Text;

                    using (MySqlDataAdapter adap = new MySqlDataAdapter(cmd))
                    {
                        DataSet ds = new DataSet();
                        adap.Fill(ds);
                        // An empty result leaves lstSubcategories as an empty list, so the view
                        // always gets a collection.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {

                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                // Each row gets a new Category that carries only the joined name.
                                // For an orphaned row that name is DBNull, which Convert.ToString
                                // turns into an empty string.
                                subcategories.lstSubcategories.Add(new SubCategory()
                                {
                                    SubCategoryId = Convert.ToInt32(ds.Tables[0].Rows[i]["SubCategoryId"]),
                                    SubCategoryName = Convert.ToString(ds.Tables[0].Rows[i]["SubCategoryName"]),
                                    Category = new Category
                                    {
                                        CategoryName = Convert.ToString(ds.Tables[0].Rows[i]["CategoryNane"])
                                    },
                                    SubCategoryIconUrl = Convert.ToString(ds.Tables[0].Rows[i]["SubCategoryIconUrl"]),
                                    IsActive = Convert.ToBoolean(ds.Tables[0].Rows[i]["IsActive"])

                                }) ;
                                
                            }
                        }
                    }
                }
            }
                // Runs the same category query as CreateSubCategory on a second connection, so the
                // list page can offer the same parent choices.
                List<Category> lstcategory = new List<Category>();
                using (MySqlConnection conn = new MySqlConnection(Opendb))
                {
                    conn.Open();
                    DataSet ds = new DataSet();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT CategoryId,CategoryName from welvonex.category where IsDeleted=0", conn))
                    {
                        cmd.CommandType = CommandType.Text;

                        using (MySqlDataAdapter adap = new MySqlDataAdapter(cmd))
                        {
                            adap.Fill(ds);
                            if (ds != null && ds.Tables[0].Rows.Count > 0)
                            {

                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    lstcategory.Add(new Category()
                                    {

                                        CategoryId = Convert.ToInt32(ds.Tables[0].Rows[i]["CategoryId"]),
                                        CategoryName = Convert.ToString(ds.Tables[0].Rows[i]["CategoryName"])

                                    });

                                }
                            }
                        }
                    }
                }
                // Stored under the same ViewData key as on the create form.
                ViewData["CategoryId"] = lstcategory;


            return View(subcategories);
        }

        /// <summary>
        /// Soft-deletes by setting IsDeleted=1 for the given SubCategoryId and redirects to
        /// GetSubCategories, which then omits the row. An unknown id changes nothing but still
        /// redirects, and an antiforgery token is required.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteSubCategory(int id)
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            string Queery;
            Queery = "update Subcategory set IsDeleted=1 where SubCategoryId = @SubCategoryId";

            using (MySqlConnection conn = new MySqlConnection(Opendb))
            {
                conn.Open();
                using (MySqlCommand cmd = new MySqlCommand(Queery, conn))
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Parameters.AddWithValue("@SubCategoryId", id);
                    cmd.ExecuteNonQuery();
                }
            }
                return RedirectToAction("GetSubCategories");
        }

        /// <summary>
        /// Renames Subcategoryid and, if a file was posted, replaces its icon; the parent category
        /// is never changed here because _CategoryId is sent as null.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> UpdateSubCategory(string SubCategoryName, int Subcategoryid, IFormFile file )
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

            if (file != null)
            {
                string filename1 = file.FileName;
                string[] split = filename1.Split('.');
                string randname;
                string unitno;
                Random ran = new Random();
                // Each draw is between 1 and 99,999,998, because the exclusive upper bound here is
                // 99999999.
                randname = Convert.ToString(ran.Next(1, 99999999));
                unitno = Convert.ToString(ran.Next(1, 99999999));
                string fname = randname + unitno;

                // The extension is the lower-cased text after the last dot of the posted name.
                ext = split[split.Length - 1];
                ext = ext.ToLower();
                filefinalname1 = "Subcategory_Images" + fname + "." + ext;

                iconurl = "Assets/FileManager/SubcategoryImages/" + filefinalname1;

                string completefilename = (Path.Combine(iconurl));

                // A file with another extension skips the database entirely and returns "please
                // check the extension", so the name is not changed either.
                if (ext == "png" || ext == "jpg" || ext == "jpeg")
                {


                    if (file.Length > 0)
                    {
                        using (var ms = file.OpenReadStream())
                        {
                            for (int q = 0; q < 2; q++)
                            {
                                // Runs the same twice-repeated CropPhoto call as the create
                                // action, with iconurl as the target.
                                ri.CropPhoto("Company/Logo/", 512, 512, Imagequality, iconurl, ms, 512, 512);

                            }
                        }
                    }
                    // Checks iconurl directly, which is the same path that completefilename holds.
                    msg = System.IO.File.Exists(iconurl) ? "File upload success" : "File upload Failed";
                    // The rename and new icon are saved together, and only when the image file
                    // exists; an upload that fails the check leaves the name unchanged.
                    if (file.Length > 0 && System.IO.File.Exists(iconurl))
                    {
                        using (MySqlConnection conn = new MySqlConnection(Opendb))
                        {
                            conn.Open();
                            using (DataSet ds = new DataSet())
                            {
                                using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateSubCategory", conn))
                                {
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.Parameters.AddWithValue("_SubCategoryId", Subcategoryid);
                                    cmd.Parameters.AddWithValue("_SubCategoryName", SubCategoryName);
                                    // Null _CategoryId and _UserId accompany every update; only
                                    // the create action supplies them.
                                    cmd.Parameters.AddWithValue("_CategoryId", null);
                                    cmd.Parameters.AddWithValue("_UserId", null);
                                    cmd.Parameters.AddWithValue("_SubCategoryIconUrl", filefinalname1); ;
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
                    // With a rejected extension, msg is the only result and no row is touched.
                    msg = "please check the extension";

                }
            }       
            else
            {
                // With no file, only the name is sent and _SubCategoryIconUrl is null; how the
                // stored icon is treated is left to the procedure.
                using (MySqlConnection conn = new MySqlConnection(Opendb))
                {
                    conn.Open();
                    using (DataSet ds = new DataSet())
                    {
                        using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateSubCategory", conn))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.Parameters.AddWithValue("_SubCategoryId", Subcategoryid);
                            cmd.Parameters.AddWithValue("_SubCategoryName", SubCategoryName);
                            cmd.Parameters.AddWithValue("_CategoryId", null);
                            cmd.Parameters.AddWithValue("_UserId", null);
                            cmd.Parameters.AddWithValue("_SubCategoryIconUrl", null);
                            cmd.Parameters.AddWithValue("IsActive", 1);
                            cmd.Parameters.AddWithValue("Isdeleted", 0);
                            cmd.ExecuteNonQuery();

                            // This reply is set once ExecuteNonQuery returns, with no file check.
                            msg = "Updated";
                        }
                    }
                }
            }            
            // The JSON reply is "Updated", an upload status or the extension message, depending on
            // the branch taken.
            return Json(msg);
        }
    }
}
