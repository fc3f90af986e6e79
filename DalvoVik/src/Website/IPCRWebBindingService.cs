/*
 * Handles website bookmarks, feed listings, case and feed-card grids, and contact-us records
 * through Entity Framework Core, and returns most results as JSON strings. Each string-returning
 * method fills the one ResponseModel held in a field and serializes it, so properties a call does
 * not set keep whatever an earlier call on the same instance put there. The two bookmark save
 * methods are toggles: if a matching row exists it is deleted, otherwise a new one is added, and
 * the row count from SaveChangesAsync decides success. The grid methods run one query for the
 * total count and a second for one sorted page, and return both as a tuple. MapFileUrl works on a
 * Contactus row that already exists, such as one stored by contactdata, and attaches a file URL to
 * it by its ID.
 */
using DalvoVik.Legal;
using JalveZo;
using TalvoNor.DatabaseModels;
using static TalvoNor.DatabaseModels.DbEnums;
using TalvoNor.ResponseModel;
using TalvoNor.UtilityModel;
using APUtility.DbQueryModels;
using APUtility.Extensions;
using APUtility.StaticMessages;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalvoVik.Website
{
    /// <summary>
    /// Implements IPCRWebBinding, and every query and save here goes through the single
    /// DatabaseContext given to the constructor.
    /// </summary>
    public class IPCRWebBindingService : DalvoVik.Website.IPCRWebBinding
    {
        #region Declaration

        private readonly DatabaseContext _context;
        private readonly IEmailService _EmailService;
        private readonly SmtpOptions _SmtpOptions;

        /// <summary>
        /// Shared by every method that builds a reply. Each one sets IsSuccess and some of the
        /// message and Data properties, then serializes the whole object. A success reply can
        /// therefore still carry an ErrorMessage left by an earlier failing call on this instance,
        /// and the reverse can also happen.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        #endregion

        #region CTOR
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DatabaseContext"></param>
        /// <param name="EmailService"></param>
        /// <param name="smtpOptions"></param>
        public IPCRWebBindingService(DatabaseContext DatabaseContext, IEmailService EmailService, IOptions<SmtpOptions> smtpOptions)
        {
            _context = DatabaseContext;
            _EmailService = EmailService;
            // IOptions.Value is read once, when the service is constructed.
            _SmtpOptions = smtpOptions.Value;
        }
        #endregion

        public async Task<string> SaveBookmark(long ReportId, long RegID)
        {
            try
            {

                // This is a toggle. If the user already has this case bookmarked, every matching
                // row is removed; otherwise one row is added. Any and the Where below run as two
                // separate queries.
                if (_context.Bookmarks.Any(p => p.CaseID == ReportId && p.RegistrationID == RegID))
                {
                    var QueryBookmarked = _context.Bookmarks.Where(p => p.CaseID == ReportId && p.RegistrationID == RegID).ToList();
                    _context.RemoveRange(QueryBookmarked);
                    // SaveChangesAsync returns the number of rows written, and Convert.ToBoolean
                    // treats any non-zero count as true. Removing two duplicate rows gives 2,
                    // which still counts as one successful delete.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "BookMark");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "BookMark");
                    }
                }
                else
                {
                    CaselawBookmark bookmark = new CaselawBookmark
                    {
                        CaseID = ReportId,
                        RegistrationID = RegID,
                    };
                    _context.Add(bookmark);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "BookMark");
                        // Only the add path fills Data. On the delete path, Data keeps whatever
                        // the shared ResponseMessage already held.
                        ResponseMessage.Data = JsonConvert.SerializeObject(bookmark);
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "BookMark");
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        // To save bookmark for article and judgment functionality
        public async Task<string> SaveBookmarkForApplication(long FeedId, long RegID, int type)
        {
            try
            {
                // Works the same way as SaveBookmark, but on the Bookmark set keyed by feed, user
                // and type. The same FeedId can therefore be bookmarked separately under each type
                // value.
                if (_context.Bookmark.Any(p => p.FeedId == FeedId && p.RegistrationID == RegID && p.Type == type))
                {
                    var QueryBookmarked = _context.Bookmark.Where(p => p.FeedId == FeedId && p.RegistrationID == RegID && p.Type == type).ToList();
                    _context.RemoveRange(QueryBookmarked);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "BookMark");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "BookMark");
                    }
                }
                else
                {
                    Bookmark bookmark = new Bookmark
                    {
                        FeedId = FeedId,
                        Type = type,
                        RegistrationID = RegID,
                    };

                    _context.Add(bookmark);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "BookMark");
                        ResponseMessage.Data = JsonConvert.SerializeObject(bookmark);
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "BookMark");
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// For Feed Card Notification
        /// </summary>
        /// <param name="RegistrationId"></param>
        /// <returns></returns>
        public async Task<string> GetMyBookmarkData(long RegistrationId)
        {
            try
            {
                var MyBookMark = new MyBookmarks();
                // Only rows with IsValid true count. Each bookmark is projected to its
                // CasesManagement, so the bookmark rows themselves are not returned.
                MyBookMark.CasesManagement = await _context.Bookmarks.Where(p => p.IsValid == true && p.RegistrationID == RegistrationId).Select(p => p.CasesManagement).ToListAsync();

                ResponseMessage.IsSuccess = true;
                // The payload is serialized on its own and then serialized again inside
                // ResponseMessage, so callers receive it as a JSON string nested in the outer
                // JSON. ReferenceLoopHandling.Ignore skips any property whose value leads back to
                // an object already being written, which navigation properties between entities
                // can cause.
                ResponseMessage.Data = JsonConvert.SerializeObject(MyBookMark, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        /// <summary>
        /// For Home Page
        /// </summary>
        /// <param name="RegistrationId"></param>
        /// <returns></returns>
        public async Task<string> GetBookmarkDataByUserId(long RegistrationId)
        {
            try
            {
                // Unlike GetMyBookmarkData, this returns the bookmark rows themselves, with their
                // CasesManagement loaded through Include.
                var Data = await _context.Bookmarks.Include(p => p.CasesManagement).Where(p => p.IsValid == true && p.RegistrationID == RegistrationId).ToListAsync();

                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(Data, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        // For Feed Article and Judgment bookmark
        public async Task<string> GetBookmarkForApplication(long RegistrationId, int type)
        {
            try
            {
                // Filters on IsValid, user and type only, and loads no related entities with the
                // rows.
                var Data = await _context.Bookmark.Where(p => p.IsValid == true && p.RegistrationID == RegistrationId && p.Type == type).ToListAsync();

                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(Data, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

        }

        /// <summary>
        /// For Feed Card Notification
        /// </summary>
        /// <param name="RegistrationId"></param>
        /// <returns></returns>
        public async Task<string> GetBookmarkListByUserId(long RegistrationId)
        {
            try
            {
                // The stored procedure selects this user's bookmarks, and its result is serialized
                // as returned.
                var BookMark = _context.CallBookMarkStoredProcedure(RegistrationId);
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(BookMark, new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        public async Task<string> HomePageItemList(long registrationId, int PageNumber, int PageSize, string SearchText)
        {
            try
            {
                // The paging and search values go to the stored procedure exactly as given; this
                // method adds no defaults or checks of its own.
                var res = _context.CallAllFeedStoredProcedure(registrationId, PageNumber, PageSize, SearchText);
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(res, new JsonSerializerSettings()
                {
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                });
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        public async Task<string> MyFeedItemList(long registrationId, int PageNumber, int PageSize, string SearchText)
        {
            try
            {
                // Same flow as HomePageItemList, but it calls a different stored procedure.
                var res = _context.CallMyFeedStoredProcedure(registrationId, PageNumber, PageSize, SearchText);
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(res, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        public async Task<string> IndustryWiseItemList(long RegistrationId, long IndustryId, int PageNumber, int PageSize, string SearchText)
        {

            try
            {
                // IndustryId is passed to the procedure along with the same paging and search
                // values as the other feed lists.
                var res = _context.CallFeedByIndustryStoredProcedure(RegistrationId, IndustryId, PageNumber, PageSize, SearchText);

                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(res, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage, new JsonSerializerSettings() { ReferenceLoopHandling = ReferenceLoopHandling.Ignore });
        }

        /// <summary>
        /// Returns one page of active, accepted cases as a JSON string, together with the count of
        /// all matching cases. The sort column defaults to ModifiedAt and the direction defaults to
        /// desc.
        /// </summary>
        public async Task<System.Tuple<string, int>> GetcaseData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = nameof(CasesManagement.ModifiedAt);
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                var TotalCount = 0;
                var Data = new List<CasesManagement>();

                // After the step above, SearchText is either empty or contains non-space text.
                // Empty text gives true, and Contains("") matches every title. The literal text
                // "null" gives false, so each title is tested against itself and again every title
                // matches. Any other text, for example "Tax", gives true and keeps only titles
                // that contain "tax" in any letter case.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // Uses the same filter as the page query but without Skip and Take, so TotalCount
                // is the size of the whole result set.
                TotalCount = await _context.CasesManagement
               .Include(p => p.Registration)
               .Include(p => p.Category)
               .Include(p => p.Industries)
                   .Where(p => p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()) && p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted)
                    .CountAsync();

                Data = await _context.CasesManagement
           .Include(p => p.Registration)
              .Include(p => p.Category)
              .Include(p => p.Industries)
                   .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted &&
                   p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())
                   ).AsQueryable()
                   .OrderBy(OrderBy, OrderDir)
                    .Skip((PageNumber - 1) * PageSize)
                    .Take(PageSize)
                   .ToListAsync();
                // Only the page is serialized; the count goes back as a plain integer in Item2.
                return new Tuple<string, int>(Data.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the same count-then-page pattern as GetcaseData, but on ViewAppFeedCards. It
        /// filters only by title, with no active or status condition, and sorts by Title by
        /// default.
        /// </summary>
        public async Task<System.Tuple<string, int>> GetItemData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = nameof(ViewAppFeedCards.Title);
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                var TotalCount = 0;
                var Data = new List<ViewAppFeedCards>();

                // Follows the same rule as in GetcaseData: empty text or the literal "null"
                // matches every title.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                TotalCount = await _context.ViewAppFeedCards
               .Where(p => p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                    .CountAsync();

                Data = await _context.ViewAppFeedCards
                   .Where(p => p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())
                   ).AsQueryable()
                   .OrderBy(OrderBy, OrderDir)
                    .Skip((PageNumber - 1) * PageSize)
                    .Take(PageSize)
                   .ToListAsync();
                return new Tuple<string, int>(Data.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Stores the submitted Contactus as a new row. On success, the entity is serialized into
        /// Data.
        /// </summary>
        public async Task<string> contactdata(Contactus data)
        {

            try
            {
                _context.Contacts.Add(data);
                if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Contact-Us");
                    ResponseMessage.Data = Newtonsoft.Json.JsonConvert.SerializeObject(data);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Contact-Us");

                }
            }
            catch (Exception ex2)
            {

                throw;
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(ResponseMessage);

        }




        /// <summary>
        /// Sets Filedata on a stored contact from a list of key/value pairs. Keys are compared
        /// after ToLower, so "File" and "FILE" both match, and any other key is skipped. The method
        /// returns nothing; its outcome is written only to ResponseMessage.
        /// </summary>
        public void MapFileUrl(long ID, List<Tuple<string, string>> FileUrlData)
        {
            try
            {
                // Find looks the contact up by primary key and can return an entity the context
                // already tracks without querying. A null result means no contact has that ID.
                var contact = _context.Contacts.Find(ID);
                if (contact != null)
                {
                    // A null list throws when the loop starts, and a pair whose Item1 is null
                    // throws at ToLower. Either exception reaches the catch below and is thrown
                    // again.
                    foreach (var item in FileUrlData)
                    {

                        switch (item.Item1.ToLower())
                        {
                            case "file":

                                // If several "file" entries are given, the last one wins. The
                                // URL is stored as given.
                                contact.Filedata = item.Item2;
                                break;


                        }
                    }
                    // Update marks the contact as modified. The save below therefore writes it
                    // even when no "file" key was found and Filedata is unchanged.
                    _context.Update(contact);
                    // Uses the synchronous SaveChanges, which fits the void signature. A non-zero
                    // row count counts as success.
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", " image");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "File");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "File");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
