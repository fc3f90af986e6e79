/*
 * Serves news feed records from the database context as JSON strings: plain lists, search, paged
 * reads, insert, update, status change and soft delete. Every write follows one pattern: save the
 * feed row, then copy the saved row into a NewsFeedsLog entry through an AutoMapper map with a
 * remark. Insert and full update also replace the feed's NewsTagsMapping rows from a
 * comma-separated tag id string, all inside one database transaction. Most methods fill the shared
 * ResponseModel field and return it serialized, while the paged reads return the serialized rows
 * paired with the unpaged total. Rows with IsValid false count as deleted and are left out of
 * lists and duplicate checks.
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using APUtility.Enum;
using APUtility.Extensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using APUtility.StaticMessages;
using Microsoft.EntityFrameworkCore.Storage;
using AutoMapper;
using TalvoNor;

namespace DalvoVik.INewsFeed
{
    /// <summary>
    /// Implements INewsFeed over a single DatabaseContext; every method works through that one
    /// context, so calls on one instance share its change tracker.
    /// </summary>
    public class NewsFeedService : INewsFeed
    {
        private readonly DatabaseContext _context;

        /// <summary>
        /// One response object per service instance, shared by all methods; each method sets
        /// IsSuccess and then either Data or a message on it before serializing the whole object.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        public NewsFeedService(DatabaseContext DatabaseContext)
        {
            _context = DatabaseContext;
        }


        /// <summary>
        /// To get list of NewsFeeds
        /// </summary>
        /// <returns> list of NewsFeeds </returns>
        public string ListOfNewsFeeds()
        {
            // Counts active rows first and queries them again only when there is at least one, so
            // an empty table yields IsSuccess false with the DataNotFound text instead of an empty
            // list.
            if (_context.NewsFeeds.Count(p => p.IsValid == true) > 0)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(_context.NewsFeeds.Where(p => p.IsValid == true).ToList());
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                // The @Type placeholder in the shared message text is replaced with the entity
                // name shown to the caller.
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "NewsFeeds");
            }

            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Same flow as the parameterless overload, but limited to active feeds whose CreatedBy
        /// equals the given registration id.
        /// </summary>
        public string ListOfNewsFeeds(long RegistrationId)
        {
            if (_context.NewsFeeds.Count(p => p.CreatedBy == RegistrationId && p.IsValid == true) > 0)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(_context.NewsFeeds.Where(p => p.CreatedBy == RegistrationId && p.IsValid == true).ToList());
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "NewsFeeds");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Inserts into NewsFeeds table
        /// </summary>
        /// <returns>ResponseMessage</returns>
        public string AddNewsFeed(NewsFeeds news, string TagIdMapping, long LoginUserID)
        {
            try
            {
                // Feed row, log row and tag mappings are all written in one transaction; an
                // exception leaves the using block without Commit, and disposing the transaction
                // then rolls the work back.
                using (IDbContextTransaction transaction = _context.Database.BeginTransaction())
                {
                    // Title is checked before Url, so a record that clashes on both reports Title.
                    // Only active rows count, so the title or URL of a soft-deleted feed can be
                    // used again.
                    if (_context.NewsFeeds.Any(p => p.Title == news.Title && p.IsValid == true))
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Title");
                    }
                    else if (_context.NewsFeeds.Any(p => p.Url == news.Url && p.IsValid == true))
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Url");
                    }
                    else
                    {

                        // Creator and creation time come from the caller's id and UTC now,
                        // whatever the incoming object held.
                        news.CreatedBy = LoginUserID;
                        news.CreatedDate = DateTime.UtcNow;
                        _context.Add(news);
                        // SaveChanges returns the number of rows written; Convert.ToBoolean turns
                        // any nonzero count into true, so zero means the insert wrote nothing and
                        // the transaction is rolled back.
                        if (Convert.ToBoolean(_context.SaveChanges()))
                        {
                            // The map copies the feed's matching properties into a NewsFeedsLog;
                            // it is built anew on every call.
                            var config = new MapperConfiguration(cfg => { cfg.CreateMap<NewsFeeds, NewsFeedsLog>(); });
                            IMapper iMapper = config.CreateMapper();

                            // Reads the saved row back by the key the insert filled in on news, so
                            // the log entry is a snapshot of the row as stored.
                            var newsFeedNow = _context.NewsFeeds.Where(p => p.NewsFeedId == news.NewsFeedId).FirstOrDefault();
                            if (newsFeedNow != null)
                            {
                                var newsLog = iMapper.Map<NewsFeedsLog>(newsFeedNow);
                                newsLog.NewsFeedId = news.NewsFeedId;
                                // Log dates use local time, while the feed's own CreatedDate and
                                // ModifiedDate use UTC.
                                newsLog.ModifiedDate = DateTime.Now;
                                newsLog.CreatedDate = DateTime.Now;
                                newsLog.Remarks = "Add News";

                                _context.NewsFeedsLog.Add(newsLog);
                                _context.SaveChanges();
                            }


                            // Inserting in NewsTagsMapping table
                            var NewsTagsMappingList = new List<NewsTagsMapping>();
                            // TagIdMapping is a comma-separated list of tag ids with empty entries
                            // dropped, so "3,,7" gives tags 3 and 7 and "" gives none. A
                            // non-numeric entry makes Convert.ToInt64 throw, which leaves the
                            // method with the transaction uncommitted; a null string throws on
                            // Split.
                            var mappingTags = TagIdMapping.Split(",", StringSplitOptions.RemoveEmptyEntries);
                            foreach (var mappingTag in mappingTags)
                            {
                                var newsTagsMapping = new NewsTagsMapping
                                {
                                    NewsFeedId = news.NewsFeedId,
                                    NewsFeedTagId = Convert.ToInt64(mappingTag),
                                };
                                NewsTagsMappingList.Add(newsTagsMapping);
                            }
                            // Existing mappings for the feed are removed before the new set is
                            // added, so the stored tags end up exactly equal to the list given.
                            var NewsTags = _context.NewsTagsMapping.Where(p => p.NewsFeedId == news.NewsFeedId).ToList();

                            _context.RemoveRange(NewsTags);
                            _context.AddRange(NewsTagsMappingList);

                            // When no tags were given and no old mappings existed, this save
                            // writes nothing and returns 0; the Length check lets that case commit
                            // instead of rolling back the new feed.
                            if (Convert.ToBoolean(_context.SaveChanges()) || mappingTags.Length == 0)
                            {
                                transaction.Commit();
                                ResponseMessage.IsSuccess = true;
                                // ReferenceLoopHandling.Ignore skips navigation properties that
                                // point back to an object already being written, so related
                                // entities do not send the serializer into a loop.
                                ResponseMessage.Data = JsonConvert.SerializeObject(news, Formatting.None, new JsonSerializerSettings
                                {
                                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                                });
                                ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "News");
                            }
                            else
                            {
                                transaction.Rollback();
                                ResponseMessage.IsSuccess = false;
                                ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "News");
                            }
                        }
                        else
                        {
                            transaction.Rollback();
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "News");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack; on any exception the caller gets the
                // exception, not a ResponseModel.
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Get News Data By Search
        /// </summary>
        /// <param name="SearchText"></param>
        /// <returns>ResponseMessage</returns>
        public async Task<string> GetNewsDataListBySearch(string SearchText)
        {
            try
            {
                // The literal text "null" is treated like no search text. Without text, each title
                // is tested against itself, so every active feed matches; with text, matching is a
                // case-insensitive substring test, e.g. "vote" matches "Voters Turn Out".
                var hasSearchText = !string.IsNullOrWhiteSpace(SearchText) && SearchText != "null";
                var NewsData = new List<NewsFeeds>();
                // Include loads each feed's NewsFeedsCategory in the same query, so the serialized
                // data carries the category with each feed.
                NewsData = await _context.NewsFeeds.Include(p => p.NewsFeedsCategory).Where(p => p.IsValid == true && p.Title.ToLower().
                                    Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).ToListAsync();

                if (NewsData != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(NewsData, new JsonSerializerSettings
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                    });
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "News");
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Update News Feed Data
        /// </summary>
        /// <returns>ResponseMessage</returns>
        public async Task<string> UpdateNewsFeed(NewsFeeds news, string TagIdMapping, long LoginUserId)
        {
            try
            {
                // Existence is checked by id alone, so an update can also target a soft-deleted
                // feed.
                if (await _context.NewsFeeds.AnyAsync(p => p.NewsFeedId == news.NewsFeedId))
                {
                    using (IDbContextTransaction Transaction = await _context.Database.BeginTransactionAsync())
                    {
                        // Only ModifiedBy and ModifiedDate are set here; every other column takes
                        // the value the caller sent.
                        news.ModifiedBy = LoginUserId;
                        news.ModifiedDate = DateTime.UtcNow;

                        // Detaching and then calling Update attaches news as Modified with all its
                        // properties marked changed, so the save overwrites the whole row; fields
                        // the caller left unset are written as their default values.
                        _context.Entry(news).State = EntityState.Detached;
                        _context.Update(news);

                        if (Convert.ToBoolean(_context.SaveChanges()))
                        {
                            // The log entry is built as in AddNewsFeed, from the row read back
                            // after the save, with the remark "Update News".
                            var config = new MapperConfiguration(cfg => { cfg.CreateMap<NewsFeeds, NewsFeedsLog>(); });
                            IMapper iMapper = config.CreateMapper();

                            var newsFeedNow = _context.NewsFeeds.Where(p => p.NewsFeedId == news.NewsFeedId).FirstOrDefault();
                            if (newsFeedNow != null)
                            {
                                var newsLog = iMapper.Map<NewsFeedsLog>(newsFeedNow);
                                newsLog.NewsFeedId = news.NewsFeedId;
                                newsLog.ModifiedDate = DateTime.Now;
                                newsLog.CreatedDate = DateTime.Now;
                                newsLog.Remarks = "Update News";

                                _context.NewsFeedsLog.Add(newsLog);
                                await _context.SaveChangesAsync();
                            }

                            // Inserting in NewsTagsMapping table
                            var newsTagsMappingList = new List<NewsTagsMapping>();
                            // Tags are replaced as in AddNewsFeed. For example, a feed tagged 2
                            // and 5 updated with "5,9" loses both old rows and gains rows for 5
                            // and 9; an empty string removes every tag of the feed.
                            var mappingTags = TagIdMapping.Split(",", StringSplitOptions.RemoveEmptyEntries);
                            foreach (var mappingTag in mappingTags)
                            {
                                var newsTagsMapping = new NewsTagsMapping
                                {
                                    NewsFeedId = news.NewsFeedId,
                                    NewsFeedTagId = Convert.ToInt64(mappingTag),
                                };
                                newsTagsMappingList.Add(newsTagsMapping);
                            }
                            var NewsTags = await _context.NewsTagsMapping.Where(p => p.NewsFeedId == news.NewsFeedId).ToListAsync();

                            _context.RemoveRange(NewsTags);
                            await _context.AddRangeAsync(newsTagsMappingList);

                            // If the feed had no mappings and none were given, nothing is written
                            // here and the Length check keeps the update from rolling back. If old
                            // mappings existed and the new list is empty, the removals alone make
                            // the count nonzero.
                            if (Convert.ToBoolean(await _context.SaveChangesAsync()) || mappingTags.Length == 0)
                            {
                                await Transaction.CommitAsync();
                                ResponseMessage.IsSuccess = true;
                                ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "NewsFeed");
                                ResponseMessage.Data = JsonConvert.SerializeObject(news, new JsonSerializerSettings
                                {
                                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                                });
                            }
                            else
                            {
                                await Transaction.RollbackAsync();
                                ResponseMessage.IsSuccess = false;
                                ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "NewsFeed");
                            }
                        }
                        else
                        {
                            await Transaction.RollbackAsync();
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "NewsFeed");
                        }
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "NewsFeed");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method is used to Edit NewsFeed details.
        /// </summary>
        public async Task<string> UpdateNewsFeedData(NewsFeeds news, long LoginUserId)
        {
            try
            {
                // Same row overwrite and logging as UpdateNewsFeed, but the tag mappings are not
                // touched, so existing NewsTagsMapping rows stay as they are.
                if (await _context.NewsFeeds.AnyAsync(p => p.NewsFeedId == news.NewsFeedId))
                {
                    using (IDbContextTransaction Transaction = await _context.Database.BeginTransactionAsync())
                    {
                        news.ModifiedBy = LoginUserId;
                        news.ModifiedDate = DateTime.UtcNow;

                        // As in UpdateNewsFeed, all columns are written from news, so the caller
                        // must send the complete record.
                        _context.Entry(news).State = EntityState.Detached;
                        _context.Update(news);

                        if (Convert.ToBoolean(_context.SaveChanges()))
                        {
                            var config = new MapperConfiguration(cfg => { cfg.CreateMap<NewsFeeds, NewsFeedsLog>(); });
                            IMapper iMapper = config.CreateMapper();

                            var newsFeedNow = _context.NewsFeeds.Where(p => p.NewsFeedId == news.NewsFeedId).FirstOrDefault();
                            if (newsFeedNow != null)
                            {
                                var newsLog = iMapper.Map<NewsFeedsLog>(newsFeedNow);
                                newsLog.NewsFeedId = news.NewsFeedId;
                                newsLog.ModifiedDate = DateTime.Now;
                                newsLog.CreatedDate = DateTime.Now;
                                newsLog.Remarks = "Update News";

                                _context.NewsFeedsLog.Add(newsLog);
                                await _context.SaveChangesAsync();
                            }

                            // Commit happens whether or not a log row was written; the log is
                            // skipped only when the row cannot be read back.
                            await Transaction.CommitAsync();
                            ResponseMessage.IsSuccess = true;
                            ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "NewsFeed");
                            ResponseMessage.Data = JsonConvert.SerializeObject(news, new JsonSerializerSettings
                            {
                                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                            });
                        }
                        else
                        {
                            await Transaction.RollbackAsync();
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "NewsFeed");
                        }
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "NewsFeed");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Update News Feed Status
        /// </summary>
        /// <returns>ResponseMessage</returns>
        public async Task<string> UpdateNewsStatus(NewsFeeds news)
        {
            try
            {
                // Writes the whole entity as sent, not just Status; unlike the other updates it
                // sets no ModifiedBy, so that column keeps whatever value news carries.
                if (await _context.NewsFeeds.AnyAsync(p => p.NewsFeedId == news.NewsFeedId))
                {
                    using (IDbContextTransaction Transaction = await _context.Database.BeginTransactionAsync())
                    {
                        news.ModifiedDate = DateTime.UtcNow;

                        // Detach then Update marks every property modified, so this save
                        // overwrites the entire row with the incoming values.
                        _context.Entry(news).State = EntityState.Detached;
                        _context.Update(news);

                        if (Convert.ToBoolean(_context.SaveChanges()))
                        {
                            var config = new MapperConfiguration(cfg => { cfg.CreateMap<NewsFeeds, NewsFeedsLog>(); });
                            IMapper iMapper = config.CreateMapper();

                            var newsFeedNow = _context.NewsFeeds.Where(p => p.NewsFeedId == news.NewsFeedId).FirstOrDefault();
                            if (newsFeedNow != null)
                            {
                                var newsLog = iMapper.Map<NewsFeedsLog>(newsFeedNow);
                                newsLog.NewsFeedId = news.NewsFeedId;
                                newsLog.ModifiedDate = DateTime.Now;
                                newsLog.CreatedDate = DateTime.Now;
                                // The log remark is the same "Update News" text used by the other
                                // update methods.
                                newsLog.Remarks = "Update News";

                                _context.NewsFeedsLog.Add(newsLog);
                                await _context.SaveChangesAsync();
                            }

                            await Transaction.CommitAsync();
                            ResponseMessage.IsSuccess = true;
                            ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "NewsFeed");
                            ResponseMessage.Data = JsonConvert.SerializeObject(news, new JsonSerializerSettings
                            {
                                ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                            });
                        }
                        else
                        {
                            await Transaction.RollbackAsync();
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "NewsFeed");
                        }
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "NewsFeed");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Get News Data By Id
        /// </summary>
        /// <param name="NewsId"></param>
        /// <returns>ResponseMessage</returns>
        public string GetNewsFeedById(long NewsId)
        {
            // Found regardless of IsValid, so soft-deleted feeds are returned too. AsNoTracking
            // gives a copy the context does not watch, so setting NewsTagsMapping below changes
            // only the returned object and a later SaveChanges will not write it.
            var newsFeed = _context.NewsFeeds.Where(p => p.NewsFeedId == NewsId).AsNoTracking().FirstOrDefault();
            if (newsFeed != null)
            {
                // Tag ids are joined into the comma-separated form that AddNewsFeed and
                // UpdateNewsFeed accept, e.g. ids 3 and 7 give "3,7"; a feed with no tags gives an
                // empty string.
                var NewsTags = _context.NewsTagsMapping.Where(p => p.NewsFeedId == NewsId).Select(p => p.NewsFeedTagId).ToList();

                newsFeed.NewsTagsMapping = string.Join(",", NewsTags);
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(newsFeed, Formatting.None,
                    new JsonSerializerSettings()
                    {
                        ReferenceLoopHandling = ReferenceLoopHandling.Ignore
                    });
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Returns one page of active feeds as JSON together with the count of all matching feeds,
        /// so the caller can work out the number of pages.
        /// </summary>
        public async Task<Tuple<string, int>> GetNewsDataByUserId(long RegistrationId, string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir)
        {
            try
            {
                // With no OrderBy given, sorting falls back to ModifiedDate; OrderDir is passed on
                // unchanged.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }

                int TotalCount = 0;
                var NewsData = new List<NewsFeeds>();
                // After the step above, SearchText is never null. Empty text makes hasSearchText
                // true and Contains("") matches every title; the literal "null" makes it false, so
                // each title is compared with itself and also matches; any other text filters by
                // case-insensitive substring.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // RegistrationId 0 reads all active feeds with no interest filter.
                if (RegistrationId == 0)
                {
                    // The count uses the same filters as the page query but no Skip or Take, so
                    // TotalCount is the size of the whole result, not of the page.
                    TotalCount = await _context.NewsFeeds.Include(p => p.NewsTags).ThenInclude(p => p.NewsFeedsTag).Where(p => p.Title.ToLower().
                            Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()) && p.IsValid == true).CountAsync();
                    // PageNumber is 1-based: page 3 with PageSize 10 skips 20 rows and takes rows
                    // 21 to 30 in the chosen order.
                    NewsData = await _context.NewsFeeds.
                        Include(p => p.NewsTags).ThenInclude(p => p.NewsFeedsTag).Where(p => p.IsValid == true && p.Title.ToLower().
                                    Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).
                                    AsQueryable().OrderBy(OrderBy, OrderDir).
                                    Skip((PageNumber - 1) * PageSize).
                                    Take(PageSize).
                                    ToListAsync();
                }
                else
                {

                    // The user's interests are the tag ids in UserInterests; a user with none sees
                    // every active feed, the same as RegistrationId 0.
                    List<long> Interest = _context.UserInterests.Where(p => p.RegistrationId == RegistrationId).Select(p => p.NewsFeedTagId).ToList();
                    if (!Interest.Any())
                    {
                        TotalCount = await _context.NewsFeeds.Include(p => p.NewsTags).ThenInclude(p => p.NewsFeedsTag).Where(p => p.Title.ToLower().
                            Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()) && p.IsValid == true).CountAsync();
                        NewsData = await _context.NewsFeeds.
                            Include(p => p.NewsTags).
                            ThenInclude(p => p.NewsFeedsTag).Where(p => p.IsValid == true && p.Title.ToLower().
                                        Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).
                                        AsQueryable().OrderBy(OrderBy, OrderDir).
                                        Skip((PageNumber - 1) * PageSize).
                                        Take(PageSize).
                                        ToListAsync();
                    }
                    else
                    {
                        // FeedIds holds every feed mapped to at least one interest tag; a feed
                        // with two matching tags appears twice in the list, but the Contains
                        // filter still returns that feed once.
                        List<long> FeedIds = _context.NewsTagsMapping.Where(p => Interest.Contains(p.NewsFeedTagId)).Select(p => p.NewsFeedId).ToList();


                        TotalCount = await _context.NewsFeeds.Include(p => p.NewsTags).ThenInclude(p => p.NewsFeedsTag).Where(p => p.Title.ToLower().
                            Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()) && p.IsValid == true && FeedIds.Contains(p.NewsFeedId)).CountAsync();
                        NewsData = await _context.NewsFeeds.
                            Include(p => p.NewsTags).
                            ThenInclude(p => p.NewsFeedsTag).Where(p => p.IsValid == true && FeedIds.Contains(p.NewsFeedId) && p.Title.ToLower().
                                        Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).
                                        AsQueryable().OrderBy(OrderBy, OrderDir).
                                        Skip((PageNumber - 1) * PageSize).
                                        Take(PageSize).
                                        ToListAsync();
                    }
                }

                // The page itself is serialized, not wrapped in a ResponseModel, and paired with
                // the total count.
                return new Tuple<string, int>(NewsData.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Get News Data
        /// </summary>
        /// <returns>ResponseMessage</returns>
        public async Task<Tuple<string, int>> GetNewsData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId, int Status)
        {
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(OrderBy))
                    {
                        OrderBy = "ModifiedDate";
                    }
                    if (string.IsNullOrWhiteSpace(SearchText))
                    {
                        SearchText = string.Empty;
                    }

                    int TotalCount = 0;
                    var NewsData = new List<NewsFeeds>();
                    // Same search rule as GetNewsDataByUserId: empty text and the literal "null"
                    // both match every title.
                    var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                    // Role is compared with the name of the User registration type. Users see only
                    // feeds they created, and any other role sees feeds from every creator. Both
                    // branches keep only active rows whose Status equals the given value exactly.
                    if (Role == Constants.RegistrationType.User.ToString())
                    {
                        // Include loads each feed's Registration. As in GetNewsDataByUserId, the
                        // count and the page share their filters, so the count covers all pages.
                        TotalCount = await _context.NewsFeeds.Include(p => p.Registration).Where(p => p.Status == Status && p.CreatedBy == RegistrationId &&
                        p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()) && p.IsValid == true).CountAsync();
                        NewsData = await _context.NewsFeeds.
                            Include(p => p.Registration).Where(p => p.Status == Status && p.CreatedBy == RegistrationId && p.IsValid == true && p.Title.ToLower().
                                        Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).
                                        AsQueryable().OrderBy(OrderBy, OrderDir).
                                        Skip((PageNumber - 1) * PageSize).
                                        Take(PageSize).
                                        ToListAsync();
                    }
                    else
                    {
                        TotalCount = await _context.NewsFeeds.Include(p => p.Registration).Where(p => p.Status == Status &&
                        p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()) && p.IsValid == true).CountAsync();
                        NewsData = await _context.NewsFeeds.
                            Include(p => p.Registration).Where(p => p.Status == Status && p.IsValid == true && p.Title.ToLower().
                                        Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower())).
                                        AsQueryable().OrderBy(OrderBy, OrderDir).
                                        Skip((PageNumber - 1) * PageSize).
                                        Take(PageSize).
                                        ToListAsync();
                    }

                    return new Tuple<string, int>(NewsData.SerializeObjectWithLoopHandling(), TotalCount);
                }
                catch (Exception ex)
                {
                    throw;
                }
            }

        }

        /// <summary>
        /// Delete News Data
        /// </summary>
        /// <param name="NewsId"></param>
        /// <returns>ResponseMessage</returns>
        public string DeleteNewsFeed(long LoginUserID, long NewsId)
        {
            // Deletion is soft: the row stays and IsValid becomes false, which hides it from the
            // lists and from the duplicate checks in AddNewsFeed.
            if (!_context.NewsFeeds.Any(p => p.NewsFeedId == NewsId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "News");
            }
            else
            {
                // Find returns the instance the context already tracks, if any, and otherwise
                // loads it, so the changes below apply to the object the context watches.
                var news = _context.NewsFeeds.Find(NewsId);
                if (news != null)
                {
                    news.IsValid = false;
                    news.ModifiedBy = LoginUserID;
                    news.ModifiedDate = DateTime.UtcNow;
                    _context.Update(news);

                    // No transaction wraps this method, so the feed change is committed by this
                    // save before the log row is added.
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {

                        var config = new MapperConfiguration(cfg => { cfg.CreateMap<NewsFeeds, NewsFeedsLog>(); });
                        IMapper iMapper = config.CreateMapper();

                        var newsFeedNow = _context.NewsFeeds.Where(p => p.NewsFeedId == news.NewsFeedId).FirstOrDefault();
                        if (newsFeedNow != null)
                        {
                            var newsLog = iMapper.Map<NewsFeedsLog>(newsFeedNow);
                            newsLog.NewsFeedId = news.NewsFeedId;
                            newsLog.ModifiedDate = DateTime.Now;
                            newsLog.CreatedDate = DateTime.Now;
                            // The log row keeps a snapshot of the row after deletion, so its
                            // copied IsValid is already false.
                            newsLog.Remarks = "Delete News";

                            _context.NewsFeedsLog.Add(newsLog);
                            _context.SaveChanges();
                        }


                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "News");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "News");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "News");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
    }
}
