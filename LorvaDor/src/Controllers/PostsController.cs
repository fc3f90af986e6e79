/*
 * Admin-area pages for reviewing posts. Index renders an empty post list, and ViewPostDetails
 * loads one post through the stored procedure Usp_GetAllUserPostDetails into a PostsModel. Both
 * actions check the "admin" session first, and they log any exception through
 * ExceptionLogging.SendErrorToText before falling back to a view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using LorvaDor.Models;
using MySql.Data.MySqlClient;
using System.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;

namespace LorvaDor.Controllers
{
    [Area("Admin")]
    public class PostsController : Controller
    {
        /// <summary>
        /// Hosting environment supplied by dependency injection through the constructor and kept
        /// for the controller's lifetime.
        /// </summary>
        private IHostingEnvironment _env;
        public PostsController(IHostingEnvironment env)
        {
            _env = env;
        }
        /// <summary>
        /// Connection string for the MySqlConnection that ViewPostDetails opens.
        /// </summary>
        readonly string Opendb = VariableConstant.Opendb;
        readonly string closedb = VariableConstant.Closedb;
        public IActionResult Index()
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            try
            {

                // Index always gives the view a PostsModel with an empty Lstposts; if an exception
                // is logged instead, the view is rendered with no model.
                LorvaDor.Models.PostsModel lstposts = new LorvaDor.Models.PostsModel();
                lstposts.Lstposts = new List<Post>();
                    return View(lstposts);
                
               
            }
            catch (Exception Ex)
            {
                ExceptionLogging.SendErrorToText(Ex);
               
            }
            return View();

        }

        /// <summary>
        /// Fetches the rows for PostId, maps each row into a Post and then keeps only those whose
        /// PostId equals the requested id.
        /// </summary>
        [HttpGet]
        public IActionResult ViewPostDetails(long PostId)
        {
            CheckSessionExpired ck = new CheckSessionExpired();
            string session = ck.CheckAccess(HttpContext.Session.GetString("admin"));
            if (session == "SessionExpired" || session == null)
            {
                return RedirectToAction("Login", "Home");
            }
            try
            {

                LorvaDor.Models.PostsModel lstposts = new LorvaDor.Models.PostsModel();
                lstposts.Lstposts = new List<Post>();
                using (MySqlConnection conn = new MySqlConnection(Opendb))
                {
                    conn.Open();
                    DataSet ds = new DataSet();
                    using (MySqlDataAdapter adpt = new MySqlDataAdapter("Usp_GetAllUserPostDetails", conn))
                    {
                        adpt.SelectCommand.CommandType = CommandType.StoredProcedure;
                        adpt.SelectCommand.Parameters.AddWithValue("_PostId", PostId);
                        // Adding an empty table and filling it makes dt the DataSet's first table,
                        // which the ds.Tables[0] reads below depend on.
                        DataTable dt = ds.Tables.Add();
                        adpt.Fill(dt);
                        // With no rows returned, Lstposts stays empty and the view shows nothing
                        // rather than failing.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                            {
                                // Columns are converted directly, so a DBNull in an id or date
                                // column makes Convert throw, and the catch below logs that
                                // exception.
                                lstposts.Lstposts.Add(new Post()
                                {
                                    PostId = Convert.ToInt32(ds.Tables[0].Rows[i]["PostId"]),
                                    UserId = Convert.ToInt32(ds.Tables[0].Rows[i]["UserId"]),
                                    PostTitle = Convert.ToString(ds.Tables[0].Rows[i]["PostTitle"]),
                                    CategoryId = Convert.ToInt64(ds.Tables[0].Rows[i]["CategoryId"]),
                                    SubCategoryId = Convert.ToInt64(ds.Tables[0].Rows[i]["SubCategoryId"]),
                                    SubSubCategoryId = Convert.ToInt64(ds.Tables[0].Rows[i]["SubSubCategoryId"]),
                                    PostStatus = Convert.ToString(ds.Tables[0].Rows[i]["PostStatus"]),
                                    PostBannerImageUrl = Convert.ToString(ds.Tables[0].Rows[i]["PostBannerImageUrl"]),
                                    PostThumbnailImageUrl = Convert.ToString(ds.Tables[0].Rows[i]["PostThumbnailImageUrl"]),
                                    PostStateId = Convert.ToInt32(ds.Tables[0].Rows[i]["PostStateId"]),
                                    InsertedOn = Convert.ToDateTime(ds.Tables[0].Rows[i]["InsertedOn"]),
                                    UpdatedOn = Convert.ToDateTime(ds.Tables[0].Rows[i]["UpdatedOn"]),
                                    IsActive = Convert.ToBoolean(ds.Tables[0].Rows[i]["IsActive"])
                                });

                            }
                        }

                    }
                }
                // For example, if the procedure returns posts 7 and 9 for PostId 7, only post 7
                // reaches the view.
                lstposts.Lstposts = lstposts.Lstposts.Where(x => x.PostId == PostId).ToList();
                return View(lstposts);


            }
            catch (Exception Ex)
            {
                ExceptionLogging.SendErrorToText(Ex);

            }
            // After a logged exception the view still receives a model with an empty list rather
            // than null.
            return View(new LorvaDor.Models.PostsModel { Lstposts = new List<Post>() });

        }        
    }
}
