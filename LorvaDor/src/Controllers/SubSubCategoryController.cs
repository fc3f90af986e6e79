/*
 * Admin-area actions for sub-subcategories under a parent subcategory, plus a screen that maps
 * subcategories to a type and a category. Create and update follow the same upload flow as the
 * category screens: a random file name under Assets/FileManager/SubSubcategoryImages, a CropPhoto
 * call, then Usp_AddUpdateSubSubCategory only if the file exists. The list joins each row to its
 * subcategory name, and deletion sets IsDeleted, which the list filters out. The mapping POST
 * updates subcategory.Type per item or calls the stored procedure, then bulk-updates the selected
 * subcategories. Every action but Index checks the "admin" session first.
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
    public class SubSubCategoryController : Controller
    {
        /// <summary>
        /// welvonexContext created per controller instance; these actions query through
        /// MySqlConnection with Opendb instead.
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
        /// Prepares the create form with the non-deleted subcategories as id/name pairs for
        /// choosing the parent.
        /// </summary>
        public IActionResult CreateSubSubCategory()
        {
            // A "SessionExpired" or null result from CheckAccess on the "admin" session value
            // redirects to Home/Login.
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            } 
            List<SubCategory> lstsubcategory = new List<SubCategory>();
            using (MySqlConnection conn = new MySqlConnection(Opendb))
            {
                conn.Open();
                DataSet ds = new DataSet();
                // Only id and name are selected, so the other SubCategory properties keep their
                // defaults in this list.
                using (MySqlCommand cmd = new MySqlCommand("SELECT SubCategoryId,SubCategoryName from welvonex.subcategory where IsDeleted=0", conn))
                {
                    cmd.CommandType = CommandType.Text;

                    using (MySqlDataAdapter adap = new MySqlDataAdapter(cmd))
                    {
                        adap.Fill(ds);
                        // If there are no subcategories, an empty list is still stored in
                        // ViewData.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {

                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                lstsubcategory.Add(new SubCategory()
                                {

                                    SubCategoryId = Convert.ToInt32(ds.Tables[0].Rows[i]["SubCategoryId"]),
                                    SubCategoryName = Convert.ToString(ds.Tables[0].Rows[i]["SubCategoryName"])

                                }); ;
                                    
                            }
                        }
                    }
                }
            }
            // GetSubSubCategories fills the same ViewData key for its page.
            ViewData["SubCategoryId"] = lstsubcategory;
            return View();
        }

        /// <summary>
        /// Handles the create form: subcategory is the parent id, type is passed through as _Type,
        /// and the reply is a JSON status string.
        /// </summary>
        [HttpPost]
        public IActionResult CreateSubSubCategory(long subcategory, string subsubcategory, long UserId, IFormFile file,long type)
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
            // Two draws from 1 to 99,999,999 are joined as text, so 12 and 3456 give "123456" and
            // a PNG becomes "SubSubcategory_Images123456.png".
            randname = Convert.ToString(ran.Next(1, 100000000));
            
            unitno = Convert.ToString(ran.Next(1, 100000000));
            string fname = randname + unitno;

            string filefinalname1 = string.Empty;

            string iconurl = string.Empty;

            ResizeImage ri = new ResizeImage();
            decimal Imagequality = 1;

            // Without a file the extension is empty, so the reply is "please check the extension"
            // and the null file is never read.
            filename1 = file?.FileName ?? string.Empty;
            split = filename1.Split('.');
            // The extension is whatever follows the last dot, lower-cased; a name without a dot
            // gives the whole name, which then fails the test.
            string ext = split[split.Length - 1];
            ext = ext.ToLower();
            filefinalname1 = "SubSubcategory_Images" + fname + "." + ext;

            iconurl = "Assets/FileManager/SubSubcategoryImages/" + filefinalname1;
            // Path.Combine with one argument returns it unchanged, so completefilename equals
            // iconurl, relative to the working directory.
            string completefilename = (Path.Combine(iconurl));

            // Only png, jpg and jpeg pass; ext is non-empty here, so file is non-null inside this
            // branch.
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
                // The insert runs only when the upload had content and the image file is on disk.
                if (file.Length > 0 && System.IO.File.Exists(completefilename))
                {
                    using (MySqlConnection conn = new MySqlConnection(Opendb))
                    {
                        conn.Open();
                        using (DataSet ds = new DataSet())
                        {
                            using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateSubSubCategory", conn))
                            {
                                cmd.CommandType = CommandType.StoredProcedure;
                                // A null _SubSubCategoryId with a name, parent, user and icon is
                                // the create form of the procedure call; the update and mapping
                                // actions use the same procedure with other combinations.
                                cmd.Parameters.AddWithValue("_SubSubCategoryId", null);
                                cmd.Parameters.AddWithValue("_SubSubCategoryName", subsubcategory);
                                cmd.Parameters.AddWithValue("_SubCategoryId", subcategory);
                                cmd.Parameters.AddWithValue("_UserId", UserId);
                                cmd.Parameters.AddWithValue("_SubSubCategoryIconUrl", filefinalname1); ;
                                // type reaches the database as given; this is the same _Type that
                                // the mapping screen sets per subcategory.
                                cmd.Parameters.AddWithValue("_Type", type);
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
            // msg is "File upload success", "File upload Failed" or "please check the extension".
            return Json(msg);
        }

        /// <summary>
        /// Builds the list of non-deleted sub-subcategories with each parent's name, then reloads
        /// the non-deleted subcategories for the page's choices.
        /// </summary>
        public async Task<IActionResult> GetSubSubCategories()
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            LorvaDor.Models.SubSubCategoriesModel subsubcategories = new LorvaDor.Models.SubSubCategoriesModel();
            subsubcategories.lstsubsubCategories = new List<SubSubCategory>();
            using(MySqlConnection conn = new MySqlConnection(Opendb))
            {
                conn.Open();
                // The LEFT JOIN keeps rows whose parent is missing, and the parent name comes back
                // under the alias SubCategoryNane that the mapping below reads.
                using (MySqlCommand cmd = new MySqlCommand(@"SELECT  SSC.SubSubCategoryId,SSC.UserId
                            ,SSC.SubCategoryId,SSC.SubSubCategoryName
                            ,SSC.SubSubCategoryIconUrl
                            ,SSC.SubSubCategoryUrl,SSC.InsertedOn
                            ,SSC.UpdatedOn ,SSC.IsActive 
                            ,SSC.IsDeleted,SC.SubCategoryName AS SubCategoryNane

                            FROM welvonex.subsubcategory SSC
                            left join subcategory SC on SSC.SubCategoryId=SC.SubCategoryId
                            where SSC.IsDeleted=0", conn))
                {
                    cmd.CommandType = CommandType.Text;
                  
                    using (MySqlDataAdapter adap = new MySqlDataAdapter(cmd))
                    {
                        DataSet ds = new DataSet();
                        adap.Fill(ds);
                        // An empty result leaves lstsubsubCategories as an empty list rather than
                        // null.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {

                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                // Each row gets a new SubCategory carrying only the joined name;
                                // for an orphaned row Convert.ToString turns DBNull into an empty
                                // string.
                                subsubcategories.lstsubsubCategories.Add(new SubSubCategory()
                                {
                                    SubSubCategoryId = Convert.ToInt32(ds.Tables[0].Rows[i]["SubSubCategoryId"]),
                                    SubSubCategoryName = Convert.ToString(ds.Tables[0].Rows[i]["SubSubCategoryName"]),
                                    SubCategory = new SubCategory
                                    {
                                        SubCategoryName = Convert.ToString(ds.Tables[0].Rows[i]["SubCategoryNane"])
                                    },
                                    SubSubCategoryIconUrl = Convert.ToString(ds.Tables[0].Rows[i]["SubSubCategoryIconUrl"]),
                                    IsActive = Convert.ToBoolean(ds.Tables[0].Rows[i]["IsActive"])

                                }) ;

                            }
                        }
                    }
                }
            }
                // The same subcategory query as CreateSubSubCategory, run on a second connection
                // to fill the page's choices.
                List<SubCategory> lstsubcategory = new List<SubCategory>();
                using (MySqlConnection conn = new MySqlConnection(Opendb))
                {
                    conn.Open();
                    DataSet ds = new DataSet();
                    using (MySqlCommand cmd = new MySqlCommand("SELECT SubCategoryId,SubCategoryName from welvonex.subcategory where IsDeleted=0", conn))
                    {
                        cmd.CommandType = CommandType.Text;

                        using (MySqlDataAdapter adap = new MySqlDataAdapter(cmd))
                        {
                            adap.Fill(ds);
                            if (ds != null && ds.Tables[0].Rows.Count > 0)
                            {

                                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                                {
                                    lstsubcategory.Add(new SubCategory()
                                    {

                                        SubCategoryId = Convert.ToInt32(ds.Tables[0].Rows[i]["SubCategoryId"]),
                                        SubCategoryName = Convert.ToString(ds.Tables[0].Rows[i]["SubCategoryName"])

                                    }); ;
                                
                                }
                            }
                        }
                    }
                }
                // Stored under the same ViewData key as on the create form.
                ViewData["SubCategoryId"] = lstsubcategory;
            

            return View(subsubcategories);
        }

        /// <summary>
        /// Soft-deletes by setting IsDeleted=1 for the given SubSubCategoryId and redirects to
        /// GetSubSubCategories, which then omits the row. An unknown id updates nothing and still
        /// redirects, and an antiforgery token is required.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteSubSubCategory(int id)
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            string Queery;
            Queery = "update subsubcategory set IsDeleted=1 where SubSubCategoryId = @SubSubCategoryId";

            using (MySqlConnection conn = new MySqlConnection(Opendb))
            {
                conn.Open();
                using (MySqlCommand cmd = new MySqlCommand(Queery, conn))
                {
                    cmd.CommandType = System.Data.CommandType.Text;
                    cmd.Parameters.AddWithValue("@SubSubCategoryId", id);
                    cmd.ExecuteNonQuery();
                }
            }
                return RedirectToAction("GetSubSubCategories");
        }

        /// <summary>
        /// Renames subsubcategoryid and, if a file was posted, replaces its icon; parent, user and
        /// type are always sent as null.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> UpdateSubSubCategory(string SubSubCategoryName, int subsubcategoryid, IFormFile file)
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
                // Each draw lies between 1 and 99,999,998, because the exclusive upper bound is
                // 99999999.
                randname = Convert.ToString(ran.Next(1, 99999999));
                unitno = Convert.ToString(ran.Next(1, 99999999));
                string fname = randname + unitno;

                // The extension is the lower-cased text after the last dot of the posted file
                // name.
                ext = split[split.Length - 1];
                ext = ext.ToLower();
                filefinalname1 = "SubSubcategory_Images" + fname + "." + ext;

                iconurl = "Assets/FileManager/SubSubcategoryImages/" + filefinalname1;

                string completefilename = (Path.Combine(iconurl));

                // A rejected extension returns "please check the extension" and skips the
                // database, so the name stays unchanged as well.
                if (ext == "png" || ext == "jpg" || ext == "jpeg")
                {


                    if (file.Length > 0)
                    {
                        using (var ms = file.OpenReadStream())
                        {
                            for (int q = 0; q < 2; q++)
                            {
                                // The same twice-repeated CropPhoto call as the create action,
                                // targeting iconurl.
                                ri.CropPhoto("Company/Logo/", 512, 512, Imagequality, iconurl, ms, 512, 512);

                            }
                        }
                    }
                    // Checks iconurl directly; completefilename holds the same path.
                    msg = System.IO.File.Exists(iconurl) ? "File upload success" : "File upload Failed";
                    // The new name and icon are saved together, and only when the image file
                    // exists.
                    if (file.Length > 0 && System.IO.File.Exists(iconurl))
                    {
                        using (MySqlConnection conn = new MySqlConnection(Opendb))
                        {
                            conn.Open();
                            using (DataSet ds = new DataSet())
                            {
                                using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateSubSubCategory", conn))
                                {
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.Parameters.AddWithValue("_SubSubCategoryId", subsubcategoryid);
                                    cmd.Parameters.AddWithValue("_SubSubCategoryName", SubSubCategoryName);
                                    // Null _SubCategoryId, _UserId and _Type accompany every
                                    // update, so this action cannot move a row or change its type.
                                    cmd.Parameters.AddWithValue("_SubCategoryId", null);
                                    cmd.Parameters.AddWithValue("_UserId", null);
                                    cmd.Parameters.AddWithValue("_SubSubCategoryIconUrl", filefinalname1); ;
                                    cmd.Parameters.AddWithValue("_Type", null);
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
                    // With a rejected extension only msg is set and no row changes.
                    msg = "please check the extension";

                }
            }
            else
            {
                // With no file, only the name is sent and the icon is null; the procedure decides
                // how the stored icon is treated.
                using (MySqlConnection conn = new MySqlConnection(Opendb))
                {
                    conn.Open();
                    using (DataSet ds = new DataSet())
                    {
                        using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateSubSubCategory", conn))
                        {
                            cmd.CommandType = CommandType.StoredProcedure;
                            cmd.Parameters.AddWithValue("_SubSubCategoryId", subsubcategoryid);
                            cmd.Parameters.AddWithValue("_SubSubCategoryName", SubSubCategoryName);
                            cmd.Parameters.AddWithValue("_SubCategoryId", null);
                            cmd.Parameters.AddWithValue("_UserId", null);
                            cmd.Parameters.AddWithValue("_SubSubCategoryIconUrl", null);
                            cmd.Parameters.AddWithValue("_Type", null);
                            cmd.Parameters.AddWithValue("IsActive", 1);
                            cmd.Parameters.AddWithValue("Isdeleted", 0);
                            cmd.ExecuteNonQuery();

                            // Set once ExecuteNonQuery returns, with no file check.
                            msg = "Updated";
                        }
                    }
                }
            }

           

            // The JSON reply is "Updated", an upload status or the extension message.
            return Json(msg);
        }


        //Sub Sub Category Mapping


        public IActionResult SubSubCategoryMapping()
        {
            // The mapping screen's GET: after the session check it loads the non-deleted
            // categories as id/name pairs into ViewData["CategoryId"].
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
                // Only id and name are selected, so the rest of each Category stays at its
                // defaults.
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

            // The mapping POST receives the chosen category as categoryid, which it writes to the
            // selected subcategories.
            ViewData["CategoryId"] = lstcategory;
            return View();
        }


        /// <summary>
        /// Applies typeid to each posted id. Type "1" updates subcategory.Type directly, any other
        /// type calls Usp_AddUpdateSubSubCategory, and a non-null list is then bulk-updated with
        /// Type and Categoryid. A null list makes a single procedure call with no subcategory, and
        /// every path that completes returns "Updated".
        /// </summary>
        [HttpPost]
        public IActionResult SubSubCategoryMapping(long UserId, long typeid,long categoryid,List<string> SubSubCategory)
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            // Starts empty, but each branch below sets it to "Updated", so an empty reply appears
            // only if the code throws before any statement runs.
            string returnvt = string.Empty;
            if (SubSubCategory != null)
            {
                using (MySqlConnection conn = new MySqlConnection(Opendb))
                {
                    // This connection serves the stored-procedure calls in the loop; the Type "1"
                    // updates open their own connection.
                    conn.Open();
                    using (DataSet ds = new DataSet())
                    {
                        {
                            // Each entry of SubSubCategory is expected to be a subcategory id,
                            // since split[0] is converted with Convert.ToInt64.
                            for (int i = 0; i < SubSubCategory.Count; i++)
                            {
                                // Appending typeid and splitting on commas puts the id in split[0]
                                // and the type in split[1] when the entry has no comma. For
                                // example, "12" with typeid 1 gives ["12","1"], while an entry
                                // "12,3" gives split[1] "3" regardless of typeid.
                                string splitval = SubSubCategory[i] + "," + typeid;

                                string[] split = splitval.Split(',');
                                // The comparison is on text, so only a split[1] exactly equal to
                                // "1" takes the direct update; any other value, such as "2", goes
                                // to the stored procedure.
                                if (split[1] == "1")
                                {
                                    // A second connection opened while conn is still open; each
                                    // update uses it and it is disposed at the end of its using
                                    // block.
                                    using (MySqlConnection conn2 = new MySqlConnection(Opendb))
                                    {
                                        conn2.Open();
                                        // Writes typeid into subcategory.Type for the single id in
                                        // split[0]; the category is not changed here.
                                        using (MySqlCommand cmd = new MySqlCommand("Update subcategory SET Type =@Type  where subcategoryid=@SubCategoryId", conn2))
                                        {
                                            cmd.CommandType = CommandType.Text;
                                            cmd.Parameters.AddWithValue("@Type", typeid);
                                            // Convert.ToInt64 throws on a non-numeric entry, which
                                            // ends the request before later entries are handled.
                                            cmd.Parameters.AddWithValue("@SubCategoryId", Convert.ToInt64(split[0]));
                                            cmd.ExecuteNonQuery();
                                            returnvt = "Updated";
                                        }
                                    }
                                }
                                else
                                {
                                    // For a type other than "1", the procedure receives only the
                                    // subcategory id, user and type, with null id, name and icon.
                                    using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateSubSubCategory", conn))
                                    {
                                        cmd.CommandType = CommandType.StoredProcedure;
                                        cmd.Parameters.AddWithValue("_SubSubCategoryId", null);
                                        cmd.Parameters.AddWithValue("_SubSubCategoryName", null);
                                        cmd.Parameters.AddWithValue("_SubCategoryId", Convert.ToInt64(split[0]));
                                        cmd.Parameters.AddWithValue("_UserId", UserId);
                                        cmd.Parameters.AddWithValue("_SubSubCategoryIconUrl", null);
                                        // The type sent is split[1], which equals typeid unless
                                        // the entry carried its own comma-separated value.
                                        cmd.Parameters.AddWithValue("_Type", Convert.ToInt64(split[1]));
                                        cmd.Parameters.AddWithValue("IsActive", 1);
                                        cmd.Parameters.AddWithValue("Isdeleted", 0);
                                        cmd.ExecuteNonQuery();
                                        returnvt = "Updated";
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Runs after the loop: a null list sends one procedure call with only the user and
            // typeid, and a non-null list goes to the bulk update in the else branch.
            if (SubSubCategory == null)
            {
                using (MySqlConnection conn = new MySqlConnection(Opendb))
                {
                    conn.Open();
                    using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateSubSubCategory", conn))
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                        // All three identifiers are null here, so the procedure gets the user,
                        // typeid and the active flags only.
                        cmd.Parameters.AddWithValue("_SubSubCategoryId", null);
                        cmd.Parameters.AddWithValue("_SubSubCategoryName", null);
                        cmd.Parameters.AddWithValue("_SubCategoryId", null);
                        cmd.Parameters.AddWithValue("_UserId", UserId);
                        cmd.Parameters.AddWithValue("_SubSubCategoryIconUrl", null);
                        cmd.Parameters.AddWithValue("_Type", typeid);
                        cmd.Parameters.AddWithValue("IsActive", 1);
                        cmd.Parameters.AddWithValue("Isdeleted", 0);
                        cmd.ExecuteNonQuery();
                        returnvt = "Updated";

                    }
                }
            }
            else
            {
                // Every posted id also gets Type and Categoryid in a single statement, so with
                // typeid 1 the Type set in the loop is written again together with the category.
                using (MySqlConnection conn3 = new MySqlConnection(Opendb))
                {
                    conn3.Open();
                    // One placeholder per entry keeps the IN list parameterised, e.g. three
                    // entries give "@SubCategoryId0,@SubCategoryId1,@SubCategoryId2".
                    List<string> idParams = new List<string>();
                    for (int j = 0; j < SubSubCategory.Count; j++)
                    {
                        idParams.Add("@SubCategoryId" + j);
                    }
                    // An empty but non-null list gives IN(''), which the statement still executes.
                    string inList = idParams.Count > 0 ? string.Join(",", idParams) : "''";
                    using (MySqlCommand cmd = new MySqlCommand("Update subcategory SET Type =@Type,Categoryid=@CategoryId where subcategoryid in(" + inList + ")", conn3))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Parameters.AddWithValue("@Type", typeid);
                        cmd.Parameters.AddWithValue("@CategoryId", categoryid);
                        for (int j = 0; j < SubSubCategory.Count; j++)
                        {
                            // Each placeholder is bound to the posted string at the same index, so
                            // idParams and SubSubCategory must stay the same length and order.
                            cmd.Parameters.AddWithValue(idParams[j], SubSubCategory[j]);
                        }
                        cmd.ExecuteNonQuery();
                        returnvt = "Updated";
                    }
                }
            }
            // Replies with "Updated" as JSON once every statement has run.
            return Json(returnvt);
        }

    }
}
