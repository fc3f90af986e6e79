/*
 * Manages news feed categories for callers that expect JSON strings: listing, paged search, lookup
 * by key, adding with duplicate checks, updating and soft deleting through the IsValid flag, plus
 * a lookup of legal categories by parent. Every method but GetCategroryData fills the one shared
 * ResponseModel with a success flag and data or a templated message and returns it serialized.
 * GetCategroryData instead returns the serialized page together with the total match count for
 * paging. Rows are never removed, so the valid-only filters in listing, search and duplicate
 * checks are what hide deleted categories.
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using APUtility.Enum;
using APUtility.Extensions;
using APUtility.StaticMessages;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DalvoVik.NewsCategory
{
    public class NewsCategoryService : INewsCategory
    {
        private readonly DatabaseContext _context;
        /// <summary>
        /// Shared by all calls on this service instance; fields from a previous call stay set
        /// unless the current call overwrites them.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();

        public NewsCategoryService(DatabaseContext DatabaseContext)
        {
            _context = DatabaseContext;
        }

        /// <summary>
        /// This method will give you the list of all news category
        /// </summary>
        /// <returns></returns>
        public string ListOfCategory()
        {

            // The gate and the list below both keep only rows that are valid and active.
            if (_context.NewsFeedsCategory.Count(p => p.IsValid == true && p.IsActive == true) > 0)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(_context.NewsFeedsCategory.Where(p => p.IsValid == true && p.IsActive == true).ToList());
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Category");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method will add category
        /// </summary>
        /// <param name="category"></param>
        /// <param name="LoginUserID"></param>
        /// <returns></returns>
        public string AddCategory(NewsFeedsCategory category, long LoginUserID)
        {
            try
            {

                // Name is checked before URL, so a request clashing on both reports only the name;
                // only valid rows count, so a name or URL held by a soft-deleted category can be
                // added again.
                if (_context.NewsFeedsCategory.Any(p => p.NewsFeedCategoryName == category.NewsFeedCategoryName && p.IsValid == true))
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Category Name");
                }
                else if (_context.NewsFeedsCategory.Any(p => p.NewsFeedCategoryUrl == category.NewsFeedCategoryUrl && p.IsValid == true))
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Category Url");
                }
                else
                {
                    category.CreatedBy = LoginUserID;
                    // Creation time is stamped in UTC, as DeleteCategory does for its modification
                    // time.
                    category.CreatedDate = DateTime.UtcNow;
                    _context.Add(category);

                    // Any nonzero count of saved entries converts to true; zero means nothing was
                    // written.
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.Data = JsonConvert.SerializeObject(category);
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Category");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Category");
                    }
                }

            }
            catch (Exception)
            {

                throw;
            }

            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method will give you the data of the category on the basis of the category id
        /// </summary>
        /// <param name="CategoryId"></param>
        /// <returns></returns>
        public string GetCategoryById(long CategoryId)
        {
            // No IsValid filter here, so a soft-deleted category is still returned by its key.
            var CategoryDetails = _context.NewsFeedsCategory.Where(p => p.NewsFeedCategoryId == CategoryId).AsNoTracking().FirstOrDefault();
            if (CategoryDetails != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(CategoryDetails);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method will return the data of the category in the category and the 
        /// count of the category basid on the input recieved
        /// </summary>
        /// <param name="SearchText"></param>
        /// <param name="PageNumber"></param>
        /// <param name="PageSize"></param>
        /// <param name="OrderBy"></param>
        /// <param name="OrderDir"></param>
        /// <returns></returns>
        public async Task<Tuple<string, int>> GetCategroryData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir)
        {
            try
            {
                // A blank OrderBy falls back to ModifiedDate; OrderDir is passed on unchanged to
                // the string-based OrderBy extension.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                var TotalCount = default(int);
                List<NewsFeedsCategory> CategoryData = new List<NewsFeedsCategory>();
                // hasSearchText is false only when the text is the literal string "null"; then
                // each name is compared with itself and every valid row matches. Otherwise an
                // empty text also matches every row, because any string contains the empty string,
                // and a text such as "Sport" keeps names containing "sport" regardless of letter
                // case.
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // The total is counted with the same filter as the page query below but without
                // skipping or taking, so callers can work out the number of pages.
                TotalCount = await _context.NewsFeedsCategory
            .Where(p => p.NewsFeedCategoryName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.NewsFeedCategoryName.ToLower())
                   && p.IsValid == true).CountAsync();

                // PageNumber is one-based: page 3 with PageSize 10 skips 20 rows and takes the
                // next 10, and page 1 skips none. Ordering is applied before skipping so pages
                // follow the requested sort.
                CategoryData = await _context.NewsFeedsCategory.Where(p => p.IsValid == true
                && p.NewsFeedCategoryName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.NewsFeedCategoryName.ToLower()))
                    .AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();


                // The page is serialized through the loop-handling extension, and the count comes
                // back as the tuple's second item.
                return new Tuple<string, int>(CategoryData.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {

                throw;
            }


        }

        /// <summary>
        /// Writes the incoming category over the stored row with the same key after checking that
        /// key exists; LoginCategoryID is stored as ModifiedBy.
        /// </summary>
        public string UpdateCategory(NewsFeedsCategory category, long LoginCategoryID)
        {
            if (_context.NewsFeedsCategory.Any(p => p.NewsFeedCategoryId == category.NewsFeedCategoryId))
            {
                category.ModifiedBy = LoginCategoryID;
                // Modification time here is local time, while add and delete stamp UTC.
                category.ModifiedDate = System.DateTime.Now;
                // Detaching first clears any tracking of this instance before Update attaches it
                // again as modified, so every mapped column is written from the incoming object,
                // including fields the caller left at their defaults.
                _context.Entry(category).State = EntityState.Detached;
                _context.Update(category);
                if (Convert.ToBoolean(_context.SaveChanges()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(category);
                    ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Category");
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Category");
                }
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// This method will delete the category on the basis of the category id
        /// </summary>
        /// <param name="LoginCategoryId">Loged in User ID</param>
        /// <param name="CategoryId">Category Id to delete</param>
        /// <returns></returns>
        public string DeleteCategory(long LoginCategoryId, long CategoryId)
        {
            // The existence check and Find both go by the key; the null branch after Find only
            // returns the same not-found message.
            if (!_context.NewsFeedsCategory.Any(p => p.NewsFeedCategoryId == CategoryId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
            }
            else
            {
                var category = _context.NewsFeedsCategory.Find(CategoryId);
                if (category != null)
                {
                    // Deletion is soft: the row stays and only IsValid turns false, which removes
                    // it from listings, searches and duplicate checks but not from
                    // GetCategoryById.
                    category.IsValid = false;
                    category.ModifiedBy = LoginCategoryId;
                    category.ModifiedDate = DateTime.UtcNow;
                    _context.Update(category);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Category");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Category");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Reads from the LegalCategory set rather than news categories, returning valid children
        /// of the given parent; an empty result is reported as not found rather than as an empty
        /// list.
        /// </summary>
        public string GetCategoryByParentId(long ParentId)
        {
            List<LegalCategory> CategoryDetails = _context.LegalCategory.Where(p => p.IsValid == true && p.ParentCategoryId == ParentId).ToList();
            if (CategoryDetails.Count() > 0)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(CategoryDetails);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
    }
}
