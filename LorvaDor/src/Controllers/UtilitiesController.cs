/*
 * Admin-area file utilities: a list of active uploaded utility files as JSON, uploads of one or
 * more images, uploads tied to a user, and a soft delete. Each upload gets a random name under
 * Assets/FileManager/Utilities and is passed to ResizeImage.CropPhoto. A row is written through
 * Usp_AddUpdateUploadUtilities only if the file exists afterwards. When UploadFiles is given an
 * existing icon path inside that folder, the old file is deleted after each successful
 * replacement. Deletion flags the row inactive and deleted, which removes it from the GetFiles
 * list.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using LorvaDor.Models;
using System.IO;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace LorvaDor.Controllers
{
    [Area("Admin")]
    public class UtilitiesController : Controller
    {
        /// <summary>
        /// welvonexContext created per controller instance; the actions here query through
        /// MySqlConnection instead.
        /// </summary>
        welvonexContext _Context = new welvonexContext();

        /// <summary>
        /// Connection string for every MySqlConnection opened in this controller.
        /// </summary>
        readonly string Opendb = VariableConstant.Opendb;
        readonly string closedb = VariableConstant.Closedb;
        /// <summary>
        /// Renders the upload page only; it performs no session check.
        /// </summary>
        public IActionResult FileUploader()
        {
            return View();
        }

        /// <summary>
        /// Instance field filled by GetFiles; MVC creates controllers per request by default, so
        /// the list starts empty for each call.
        /// </summary>
        List<Utilities> utilities = new List<Utilities>(); 

        /// <summary>
        /// Returns every utility with IsActive=1 and isdeleted=0 as JSON, without checking the
        /// session; rows soft-deleted by DeleteUploadedFiles no longer appear.
        /// </summary>
        public IActionResult GetFiles()
        {

            using (MySqlConnection conn = new MySqlConnection(Opendb))
            {
                conn.Open();
                using (MySqlCommand cmd = new MySqlCommand("SELECT UtilityId,FileName,IconUrl,CategoryType from welvonex.utilities where IsActive=1 and isdeleted=0",conn))
                {
                    cmd.CommandType =  CommandType.Text;
                    using(MySqlDataAdapter da = new MySqlDataAdapter(cmd))
                    {
                        DataSet ds = new DataSet();
                        da.Fill(ds);
                        // With no rows the reply is an empty JSON array.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                // FileName and CategoryType use ToString on the raw value, so a
                                // DBNull becomes an empty string, the same result Convert.ToString
                                // gives for IconUrl.
                                utilities.Add(new Utilities()
                                {
                                    UtilityId = Convert.ToInt64(ds.Tables[0].Rows[i]["UtilityId"]),
                                    FileName = ds.Tables[0].Rows[i]["FileName"].ToString(),  
                                    IconUrl = Convert.ToString(ds.Tables[0].Rows[i]["IconUrl"]),
                                    CategoryType = ds.Tables[0].Rows[i]["CategoryType"].ToString()
                                });
                            }
                        }
                    }
                }
            }
            return Json(utilities);
        }

        /// <summary>
        /// Stores each posted image as a utility of UtilityType. With iConUrl empty every file is a
        /// new upload; otherwise the files are processed only if iConUrl lies inside the Utilities
        /// folder and exists. The reply reflects the last file handled.
        /// </summary>
        [HttpPost]
        public IActionResult UploadFiles(List<IFormFile> myFiles,string UtilityType,string iConUrl)
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            string filefinalname1 = string.Empty;

            string iconurl = string.Empty;
            string msg = string.Empty;
            string ext = string.Empty;

            ResizeImage ri = new ResizeImage();
            decimal Imagequality = 1;

            // An empty or null iConUrl means plain uploads with no previous file to remove.
            if (string.IsNullOrEmpty(iConUrl))
            {
                // msg is overwritten for every file, so for "a.png" then "b.txt" the reply is
                // "please check the extension" even though a.png was stored.
                foreach (var file in myFiles)
                {

                    string filename1 = file.FileName;
                    string[] split = filename1.Split('.');
                    string randname;
                    string unitno;
                    Random ran = new Random();
                    // Two draws from 1 to 99,999,998 are joined, so 44 and 901 give "44901" and a
                    // PNG is saved as "Category_Images44901.png" in the Utilities folder.
                    randname = Convert.ToString(ran.Next(1, 99999999));
                    unitno = Convert.ToString(ran.Next(1, 99999999));
                    string fname = randname + unitno;

                    // The extension is the lower-cased text after the last dot of the posted name.
                    ext = split[split.Length - 1];
                    ext = ext.ToLower();
                    filefinalname1 = "Category_Images" + fname + "." + ext;
                    iconurl = "Assets/FileManager/Utilities/" + filefinalname1;

                    // Path.Combine with a single argument returns it unchanged, so
                    // completefilename equals iconurl, relative to the working directory.
                    string completefilename = (Path.Combine(iconurl));

                    // A file with another extension is skipped, and the loop continues with the
                    // next one.
                    if (ext == "png" || ext == "jpg" || ext == "jpeg")
                    {
                        if (file.Length > 0)
                        {
                            using (var ms = file.OpenReadStream())
                            {
                                //image resize code
                                for (int q = 0; q < 2; q++)
                                {
                                    // CropPhoto is called twice with identical arguments on the
                                    // same stream, targeting iconurl.
                                    ri.CropPhoto("Company/Logo/", 512, 512, Imagequality, iconurl, ms, 512, 512);
                                }
                            }
                        }
                        // Success is judged only by whether a file exists at iconurl after the
                        // crop calls.
                        msg = System.IO.File.Exists(completefilename) ? "File upload success" : "File upload Failed";

                        // A row is inserted only for a non-empty upload whose image file now
                        // exists.
                        if (file.Length > 0 && System.IO.File.Exists(completefilename))
                        {
                            using (MySqlConnection conn = new MySqlConnection(Opendb))
                            {
                                conn.Open();
                                using (DataSet ds = new DataSet())
                                {
                                    using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateUploadUtilities", conn))
                                    {
                                        cmd.CommandType = CommandType.StoredProcedure;
                                        cmd.Parameters.AddWithValue("_UtilityId", null);
                                        // _FileName keeps the name the client sent, while _IconUrl
                                        // holds the generated name without the folder prefix.
                                        cmd.Parameters.AddWithValue("_FileName", filename1);
                                        cmd.Parameters.AddWithValue("_UtilityType", UtilityType);
                                        cmd.Parameters.AddWithValue("_IconUrl", filefinalname1); ;
                                        // No user is recorded for these uploads;
                                        // UploadFilesByUserId supplies one instead.
                                        cmd.Parameters.AddWithValue("_UserId", null);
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
            }
            else
            {
                // Files are processed only when iConUrl resolves inside the Utilities folder and
                // exists; otherwise nothing is stored and the reply is an empty string.
                if (IsInUtilitiesFolder(iConUrl) && System.IO.File.Exists(iConUrl))
                {
                    // Each file goes through the same naming, crop and insert steps as the plain
                    // upload branch above.
                    foreach (var file in myFiles)
                    {

                        string filename1 = file.FileName;
                        string[] split = filename1.Split('.');
                        string randname;
                        string unitno;
                        Random ran = new Random();
                        randname = Convert.ToString(ran.Next(1, 99999999));
                        unitno = Convert.ToString(ran.Next(1, 99999999));
                        string fname = randname + unitno;

                        ext = split[split.Length - 1];
                        ext = ext.ToLower();
                        // Uses the same "Category_Images" prefix and Utilities folder as the plain
                        // upload branch.
                        filefinalname1 = "Category_Images" + fname + "." + ext;
                        iconurl = "Assets/FileManager/Utilities/" + filefinalname1;

                        string completefilename = (Path.Combine(iconurl));

                        if (ext == "png" || ext == "jpg" || ext == "jpeg")
                        {
                            if (file.Length > 0)
                            {
                                using (var ms = file.OpenReadStream())
                                {
                                    //image resize code
                                    for (int q = 0; q < 2; q++)
                                    {
                                        ri.CropPhoto("Company/Logo/", 512, 512, Imagequality, iconurl, ms, 512, 512);
                                    }
                                }
                            }
                            // As above, the reply reflects only whether the new file exists.
                            msg = System.IO.File.Exists(completefilename) ? "File upload success" : "File upload Failed";

                            // The old file is removed only after the new row is written, so a
                            // failed upload keeps it in place.
                            if (file.Length > 0 && System.IO.File.Exists(completefilename))
                            {
                                using (MySqlConnection conn = new MySqlConnection(Opendb))
                                {
                                    conn.Open();
                                    using (DataSet ds = new DataSet())
                                    {
                                        using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateUploadUtilities", conn))
                                        {
                                            cmd.CommandType = CommandType.StoredProcedure;
                                            cmd.Parameters.AddWithValue("_UtilityId", null);
                                            cmd.Parameters.AddWithValue("_FileName", filename1);
                                            cmd.Parameters.AddWithValue("_UtilityType", UtilityType);
                                            cmd.Parameters.AddWithValue("_IconUrl", filefinalname1); ;
                                            cmd.Parameters.AddWithValue("_UserId", null);
                                            cmd.Parameters.AddWithValue("IsActive", 1);
                                            cmd.Parameters.AddWithValue("Isdeleted", 0);
                                            cmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                                // With several files, the first success deletes iConUrl and later
                                // calls find it gone; File.Delete does not throw for a missing
                                // file, so the loop carries on.
                                System.IO.File.Delete(iConUrl);
                            }
                        }
                        else
                        {
                            // A rejected extension leaves iConUrl in place for this file.
                            msg = "please check the extension";

                        }
                    }
                }
            }
            // The reply is the status for the last file, or an empty string if no file was
            // processed.
            return Json(msg);
        }

        /// <summary>
        /// Resolves both the Utilities folder and path against the working directory and compares
        /// prefixes case-insensitively. The base keeps its trailing separator, so
        /// "Assets/FileManager/UtilitiesOld/x.png" does not match, and
        /// "Assets/FileManager/Utilities/../x.png" resolves outside the folder and gives false.
        /// </summary>
        private static bool IsInUtilitiesFolder(string path)
        {
            try
            {
                string baseDir = Path.GetFullPath("Assets/FileManager/Utilities/");
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Any exception from Path.GetFullPath, such as a malformed path, counts as outside
                // the folder.
                return false;
            }
        }

        /// <summary>
        /// Same per-file upload as UploadFiles without a previous file to replace, recording the
        /// posting UserId and a null utility type.
        /// </summary>
        [HttpPost]
        public IActionResult UploadFilesByUserId(List<IFormFile> myFiles, long UserId)
        {
            // A "SessionExpired" or null result from CheckAccess sends the user to Home/Login
            // before any file is read.
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            string filefinalname1 = string.Empty;

            string iconurl = string.Empty;
            string msg = string.Empty;
            string ext = string.Empty;

            ResizeImage ri = new ResizeImage();
            decimal Imagequality = 1;

            // msg is overwritten per file, so only the last file's status is returned, and an
            // empty myFiles gives an empty reply.
            foreach (var file in myFiles)
            {

                string filename1 = file.FileName;
                string[] split = filename1.Split('.');
                string randname;
                string unitno;
                Random ran = new Random();
                randname = Convert.ToString(ran.Next(1, 99999999));
                unitno = Convert.ToString(ran.Next(1, 99999999));
                string fname = randname + unitno;

                ext = split[split.Length - 1];
                ext = ext.ToLower();
                // Shares the "Category_Images" prefix and Utilities folder with UploadFiles, so
                // both kinds of upload sit side by side.
                filefinalname1 = "Category_Images" + fname + "." + ext;
                iconurl = "Assets/FileManager/Utilities/" + filefinalname1;

                string completefilename = (Path.Combine(iconurl));

                if (ext == "png" || ext == "jpg" || ext == "jpeg")
                {
                    if (file.Length > 0)
                    {
                        using (var ms = file.OpenReadStream())
                        {
                            //image resize code
                            for (int q = 0; q < 2; q++)
                            {
                                ri.CropPhoto("Company/Logo/", 512, 512, Imagequality, iconurl, ms, 512, 512);
                            }
                        }
                    }
                    // Success means only that a file exists at iconurl after the crop calls.
                    msg = System.IO.File.Exists(completefilename) ? "File upload success" : "File upload Failed";

                    // The row is written only for a non-empty upload whose image file exists.
                    if (file.Length > 0 && System.IO.File.Exists(completefilename))
                    {
                        using (MySqlConnection conn = new MySqlConnection(Opendb))
                        {
                            conn.Open();
                            using (DataSet ds = new DataSet())
                            {
                                using (MySqlCommand cmd = new MySqlCommand("Usp_AddUpdateUploadUtilities", conn))
                                {
                                    cmd.CommandType = CommandType.StoredProcedure;
                                    cmd.Parameters.AddWithValue("_UtilityId", null);
                                    cmd.Parameters.AddWithValue("_FileName", filename1);
                                    // The utility type is null here; the row is distinguished by
                                    // the UserId sent below.
                                    cmd.Parameters.AddWithValue("_UtilityType", null);
                                    cmd.Parameters.AddWithValue("_IconUrl", filefinalname1); ;
                                    cmd.Parameters.AddWithValue("_UserId", UserId);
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
                    // Files with other extensions are skipped, and the loop moves on to the next
                    // file.
                    msg = "please check the extension";

                }
            }
            // Replies with the last file's status string, or an empty string when no files were
            // posted.
            return Json(msg);
        }


        /// <summary>
        /// Soft-deletes a utility row by setting IsActive=0 and Isdeleted=1, which takes it out of
        /// GetFiles; the image file stays on disk and the reply is an empty JSON string.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult DeleteUploadedFiles(long Id,string iConUrl)
        {
            // A "SessionExpired" or null result from CheckAccess redirects to Home/Login before
            // the update runs.
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            string msg = string.Empty;
            using (MySqlConnection conn =new MySqlConnection(Opendb))
            {
                conn.Open();
                using (DataSet ds = new DataSet())
                {
                    using (MySqlCommand cmd = new MySqlCommand("update utilities set IsActive=0,Isdeleted=1 where UtilityId=@UtilityId", conn))
                    {
                        cmd.CommandType = CommandType.Text;
                        // An Id that matches no row updates nothing, and the same empty reply is
                        // returned.
                        cmd.Parameters.AddWithValue("@UtilityId", Id);
                        ds.Clear();
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            return Json(msg);
        }
    }
}
