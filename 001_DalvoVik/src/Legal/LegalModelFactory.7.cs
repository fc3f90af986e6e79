using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalvoNor.DatabaseModels;
using static TalvoNor.DatabaseModels.DbEnums;
using APUtility.Enum;
using APUtility.Extensions;
using APUtility.StaticMessages;
using Microsoft.EntityFrameworkCore;

namespace DalvoVik.Legal
{
    public partial class LegalModelFactory
    {
        /// <summary>
        /// One page of cases with the given status, title-filtered and sorted. Admins see every
        /// case; any other role sees only the cases it created.
        /// </summary>
        public async Task<Tuple<string, int>> GetCaseLawDataForPortal(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId,int Status)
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
                int TotalCount = 0;
                List<CasesManagement> cases = new List<CasesManagement>();
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                if (Role == Constants.RegistrationType.Admin.ToString())
                {
                    TotalCount = await _context.CasesManagement
                      .Where(p => p.CaseStatus == Status
                      && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                      .CountAsync();

                    cases = await _context.CasesManagement
                      .Include(p => p.Registration)
                      .Include(p => p.Category)
                      .Include(p => p.Industries)
                      .Where(p => p.CaseStatus == Status
                      && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).AsQueryable()
                      .OrderBy(OrderBy, OrderDir)
                      .Skip((PageNumber - 1) * PageSize)
                      .Take(PageSize)
                      .ToListAsync();
                }
                else
                {
                    TotalCount = await _context.CasesManagement
                      .Where(p => p.CaseStatus == Status
                      && p.CreatedBy == RegistrationId
                      && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                      .CountAsync();

                    cases = await _context.CasesManagement
                      .Include(p => p.Registration)
                      .Include(p => p.Category)
                      .Include(p => p.Industries)
                      .Where(p => p.CaseStatus == Status
                      && p.CreatedBy == RegistrationId
                      && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).AsQueryable()
                      .OrderBy(OrderBy, OrderDir)
                      .Skip((PageNumber - 1) * PageSize)
                      .Take(PageSize)
                      .ToListAsync();
                }
                return new Tuple<string, int>(cases.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// One page of the cases the public may see: active and accepted.
        /// </summary>
        public async Task<Tuple<string, int>> GetCaseLawDataForFrontend(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir)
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
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                int TotalCount = await _context.CasesManagement
                  .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted
                  && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                  .CountAsync();

                var cases = await _context.CasesManagement
                  .Include(p => p.Registration)
                  .Include(p => p.Category)
                  .Include(p => p.Industries)
                  .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted
                  && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).AsQueryable()
                  .OrderBy(OrderBy, OrderDir)
                  .Skip((PageNumber - 1) * PageSize)
                  .Take(PageSize)
                  .ToListAsync();
                return new Tuple<string, int>(cases.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Active, accepted cases whose title contains the text; a blank text matches all.
        /// </summary>
        public async Task<string> GetCaseLawDataListBySearch(string SearchText)
        {
            try
            {
                SearchText = string.IsNullOrWhiteSpace(SearchText) ? string.Empty : SearchText.ToLower();
                var cases = await _context.CasesManagement
                  .Include(p => p.Category)
                  .Include(p => p.Industries)
                  .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted && p.Title.ToLower().Contains(SearchText))
                  .ToListAsync();
                if (cases.Any())
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = cases.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Case Law");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// Valid notifications whose title contains the text; a blank text matches all.
        /// </summary>
        public async Task<string> GetNotificationDataListBySearch(string SearchText)
        {
            try
            {
                SearchText = string.IsNullOrWhiteSpace(SearchText) ? string.Empty : SearchText.ToLower();
                var notification = await _context.Notification
                  .Include(p => p.Category)
                  .Include(p => p.SubCategory)
                  .Where(p => p.IsValid == true && p.Title.ToLower().Contains(SearchText))
                  .ToListAsync();
                if (notification.Any())
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = notification.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Notification");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// One page of valid news, as the news service lists it for a visitor with no registration.
        /// </summary>
        public async Task<Tuple<string, int>> GetNewsFeedsForFrontend(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = nameof(NewsFeeds.ModifiedDate);
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                int TotalCount = await _context.NewsFeeds
                  .Where(p => p.IsValid == true && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                  .CountAsync();

                var news = await _context.NewsFeeds
                  .Include(p => p.NewsTags).ThenInclude(p => p.NewsFeedsTag)
                  .Where(p => p.IsValid == true && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).AsQueryable()
                  .OrderBy(OrderBy, OrderDir)
                  .Skip((PageNumber - 1) * PageSize)
                  .Take(PageSize)
                  .ToListAsync();
                return new Tuple<string, int>(news.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// One page of valid legal categories, filtered and sorted by name unless another column
        /// is named.
        /// </summary>
        public async Task<Tuple<string, int>> GetAllLegalCategoryList(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = nameof(LegalCategory.CategoryName);
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                int TotalCount = await _context.LegalCategory
                  .Where(p => p.IsValid == true && p.CategoryName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.CategoryName.ToLower()))
                  .CountAsync();

                var categories = await _context.LegalCategory
                  .Where(p => p.IsValid == true && p.CategoryName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.CategoryName.ToLower())).AsQueryable()
                  .OrderBy(OrderBy, OrderDir)
                  .Skip((PageNumber - 1) * PageSize)
                  .Take(PageSize)
                  .ToListAsync();
                return new Tuple<string, int>(categories.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// One page of valid notifications with the given status, for every visitor alike.
        /// </summary>
        public async Task<Tuple<string, int>> GetNotificationForFrontend(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, int Status)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = nameof(Notification.ModifiedAt);
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                int TotalCount = await _context.Notification
                  .Where(p => p.IsValid == true && p.Status == Status
                  && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                  .CountAsync();

                var notification = await _context.Notification
                  .Include(p => p.Category)
                  .Include(p => p.SubCategory)
                  .Where(p => p.IsValid == true && p.Status == Status
                  && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).AsQueryable()
                  .OrderBy(OrderBy, OrderDir)
                  .Skip((PageNumber - 1) * PageSize)
                  .Take(PageSize)
                  .ToListAsync();
                return new Tuple<string, int>(notification.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// An active, accepted case by its URL, with its parties, judges and counsels, and whether
        /// the given registration has bookmarked it.
        /// </summary>
        public async Task<string> GetDetailByUrl(string Url, long RegistrationId)
        {
            try
            {
                var _CasesManagement = await _context.CasesManagement
                  .Include(p => p.Category)
                  .Include(p => p.Industries)
                  .AsNoTracking()
                  .FirstOrDefaultAsync(p => p.Url == Url && p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted);
                if (_CasesManagement != null)
                {
                    _CasesManagement.party = await _context.Party.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                    _CasesManagement.Judge = await _context.Judge.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                    _CasesManagement.Counsel = await _context.Counsel.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                    _CasesManagement.RespondentCounsel = await _context.RespondentCounsel.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                    _CasesManagement.IsBookmarked = await _context.Bookmarks.AnyAsync(p => p.IsValid == true && p.CaseID == _CasesManagement.CaseID && p.RegistrationID == RegistrationId);
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = _CasesManagement.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Case Law");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        public async Task<string> GetNotificationDetailByUrl(string Url)
        {
            try
            {
                var notification = await _context.Notification
                  .Include(p => p.Category)
                  .Include(p => p.SubCategory)
                  .AsNoTracking()
                  .FirstOrDefaultAsync(p => p.Url == Url && p.IsValid == true);
                if (notification != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = notification.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Notification");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        public async Task<string> GetNewsFeedsByUrl(string Url)
        {
            try
            {
                var news = await _context.NewsFeeds
                  .Include(p => p.NewsFeedsCategory)
                  .Include(p => p.NewsTags).ThenInclude(p => p.NewsFeedsTag)
                  .AsNoTracking()
                  .FirstOrDefaultAsync(p => p.Url == Url && p.IsValid == true);
                if (news != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = news.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "NewsFeed");
                }
            }
            catch (Exception)
            {
                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// All active, accepted cases; none gives a failure with DataNotFound, as the services'
        /// List methods do.
        /// </summary>
        public string ListOfCaseLaw()
        {
            var cases = _context.CasesManagement.Include(p => p.Category).Include(p => p.Industries)
                .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted).ToList();
            return CaseLawListResponse(cases);
        }

        /// <summary>
        /// A case by id whatever its state, as the services' GetById methods read it.
        /// </summary>
        public string CaseLawDetailById(long CaseID)
        {
            var _CasesManagement = _context.CasesManagement.Include(p => p.Category).Include(p => p.Industries)
                .AsNoTracking().FirstOrDefault(p => p.CaseID == CaseID);
            if (_CasesManagement != null)
            {
                _CasesManagement.party = _context.Party.Where(p => p.CaseID == CaseID).ToList();
                _CasesManagement.Judge = _context.Judge.Where(p => p.CaseID == CaseID).ToList();
                _CasesManagement.Counsel = _context.Counsel.Where(p => p.CaseID == CaseID).ToList();
                _CasesManagement.RespondentCounsel = _context.RespondentCounsel.Where(p => p.CaseID == CaseID).ToList();
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = _CasesManagement.SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Case Law");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        public string CaseLawListByIndustryId(long IndustryId)
        {
            var cases = _context.CasesManagement.Include(p => p.Category).Include(p => p.Industries)
                .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted && p.IndustryId == IndustryId).ToList();
            return CaseLawListResponse(cases);
        }

        public string CaseLawListByCategoryId(long CategoryId)
        {
            var cases = _context.CasesManagement.Include(p => p.Category).Include(p => p.Industries)
                .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted && p.CategoryId == CategoryId).ToList();
            return CaseLawListResponse(cases);
        }

        private string CaseLawListResponse(List<CasesManagement> cases)
        {
            if (cases.Any())
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = cases.SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Case Law");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
    }
}
