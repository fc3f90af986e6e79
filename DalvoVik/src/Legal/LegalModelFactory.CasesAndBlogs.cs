/*
 * Saves, deletes and counts legal cases, and saves, counts, pages and looks up blogs, all through
 * the shared EF Core `_context`. A case save runs in one explicit transaction with two
 * `SaveChangesAsync` calls. The first writes the case row. The second writes an audit log row
 * copied from it, plus its link rows to other cases, news and notifications, and the parties,
 * judges and counsel parsed from JSON. A case delete writes a "Remove Case" log row in the same
 * save as the delete. Blog reads branch on the caller's role. The Creator role sees only its own
 * valid blogs. Other roles filter by blog type.
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using APUtility.Enum;
using APUtility.Extensions;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace DalvoVik.Legal
{
    public partial class LegalModelFactory : ILegalModelFactory
    {
        #region Case Managemnt
        /// <summary>
        /// Add Legal Cases.
        /// </summary>
        public async Task<bool> SaveCasesManagementAsync(CasesManagement _CasesManagement, String PartyData, String JudgeData, String CounselData, string RespondentData, string LinkedCases, string LinkedNotification, string LinkedNews, long registrationID)
        {
            // Only a committed final save sets this to true; the duplicate exits and both
            // rollbacks leave it false.
            bool isSuccess = false;
            try
            {

                // Both saves run inside this transaction. Leaving the using block without
                // `Commit`, whether by an early return, a rollback branch or an exception,
                // disposes the transaction, and EF Core then rolls back anything it wrote.
                using (var Transaction = _context.Database.BeginTransaction())
                {
                    // All four lists are parsed before the duplicate checks, so malformed JSON
                    // makes Newtonsoft.Json throw before any row is added.
                    var party = JsonConvert.DeserializeObject<List<Party>>(PartyData);
                    var Judge = JsonConvert.DeserializeObject<List<Judge>>(JudgeData);
                    var counsel = JsonConvert.DeserializeObject<List<Counsel>>(CounselData);
                    var respondentcounsel = JsonConvert.DeserializeObject<List<RespondentCounsel>>(RespondentData);
                    //CheckDuplicat
                    if (_context.CasesManagement.Any(p => p.Title == _CasesManagement.Title))
                    {
                        // Returns false with nothing written, so callers get the same false for a
                        // title clash, a Url clash or a save that wrote no rows.
                        isSuccess = false;
                        return isSuccess;
                    }
                    // The Url is only checked once the title is known to be unused.
                    if (_context.CasesManagement.Any(p => p.Url == _CasesManagement.Url))
                    {
                        isSuccess = false;
                        return isSuccess;
                    }
                    //END
                    _context.CasesManagement.Add(_CasesManagement);
                    // This first save writes only the case row. Any key the database assigns to
                    // `CaseID` is therefore in place before the log and link rows below copy it. A
                    // zero result rolls back at the outer else.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        // The mapper is built on every call. It copies the properties that
                        // `CasesManagement` and `CasesManagementLog` share by name, and the audit
                        // fields are then overwritten by hand.
                        var config = new MapperConfiguration(cfg =>
                        {
                            cfg.CreateMap<CasesManagement, CasesManagementLog>();
                        });
                        IMapper mapper = config.CreateMapper();

                        // This finds the case just saved above, so the log row starts as a
                        // snapshot of the stored case.
                        var existingCase = _context.CasesManagement.Where(p => p.CaseID == _CasesManagement.CaseID).FirstOrDefault();
                        if (existingCase != null)
                        {
                            // `CaseID` and the audit stamps are set after mapping. The log row's
                            // created and modified values are therefore both the current local
                            // time and the given `registrationID`, not values copied from the
                            // case.
                            var data = mapper.Map<CasesManagementLog>(existingCase);
                            data.CaseID = _CasesManagement.CaseID;
                            data.ModifiedAt = DateTime.Now;
                            data.CreatedAt = DateTime.Now;
                            data.CreatedBy = registrationID;
                            data.ModifiedBy = registrationID;
                            data.Remark = "Add new Case";
                            _context.CasesManagementLog.Add(data);
                        }

                        //Linked Cases
                        if (!String.IsNullOrEmpty(LinkedCases))
                        {
                            // The comma list becomes one row per id. For example, "12,40" yields
                            // two `CaseMapping` rows with `MultiCaseId` 12 and 40, and an empty or
                            // non-numeric segment makes `Convert.ToInt64` throw `FormatException`.
                            List<CaseMapping> caseMappingList = new List<CaseMapping>();
                            foreach (var c in LinkedCases.Split(","))
                            {
                                CaseMapping caseMapping = new CaseMapping()
                                {
                                    CaseID = _CasesManagement.CaseID,
                                    MultiCaseId = Convert.ToInt64(c)
                                };
                                caseMappingList.Add(caseMapping);
                            }

                            // Any mapping rows already stored for this `CaseID` are removed before
                            // the new list is added, so the given list replaces the stored set
                            // instead of adding to it.
                            var caseMap = await _context.CaseMapping.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                            _context.RemoveRange(caseMap);

                            await _context.AddRangeAsync(caseMappingList);
                        }

                        //Linked News
                        if (!String.IsNullOrEmpty(LinkedNews))
                        {
                            List<NewsCaseMapping> newsMappingList = new List<NewsCaseMapping>();
                            // News links follow the same pattern as the linked cases: one
                            // `NewsCaseMapping` row per comma-separated id, replacing the stored
                            // ones for this case.
                            foreach (var c in LinkedNews.Split(","))
                            {
                                NewsCaseMapping newsMapping = new NewsCaseMapping()
                                {
                                    CaseID = _CasesManagement.CaseID,
                                    MultiNewsId = Convert.ToInt64(c)
                                };
                                newsMappingList.Add(newsMapping);
                            }

                            var newsMap = await _context.NewsCaseMapping.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                            _context.RemoveRange(newsMap);

                            await _context.AddRangeAsync(newsMappingList);
                        }

                        //Notification
                        if (!String.IsNullOrEmpty(LinkedNotification))
                        {
                            List<NotificationCaseMapping> notificationMappingList = new List<NotificationCaseMapping>();
                            // Notification links follow the same pattern and replace any stored
                            // `NotificationCaseMapping` rows for this case.
                            foreach (var c in LinkedNotification.Split(","))
                            {
                                NotificationCaseMapping newsMapping = new NotificationCaseMapping()
                                {
                                    CaseID = _CasesManagement.CaseID,
                                    MultiNotificationId = Convert.ToInt64(c)
                                };
                                notificationMappingList.Add(newsMapping);
                            }

                            var notificationMap = await _context.NotificationCaseMapping.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                            _context.RemoveRange(notificationMap);

                            await _context.AddRangeAsync(notificationMappingList);
                        }

                        //Party
                        if (party.Count > 0)
                        {
                            // Each parsed party is given the new case's id before being added. The
                            // judge and counsel lists below are handled the same way.
                            party.ForEach(p => p.CaseID = _CasesManagement.CaseID);
                            await _context.AddRangeAsync(party);
                        }

                        //Judge
                        if (Judge.Count > 0)
                        {
                            Judge.ForEach(p => p.CaseID = _CasesManagement.CaseID);
                            await _context.AddRangeAsync(Judge);
                        }
                        //Counsel
                        if (counsel.Count > 0)
                        {
                            counsel.ForEach(p => p.CaseID = _CasesManagement.CaseID);
                            await _context.AddRangeAsync(counsel);
                        }
                        //Respondent Counsel
                        if (respondentcounsel.Count > 0)
                        {
                            respondentcounsel.ForEach(p => p.CaseID = _CasesManagement.CaseID);
                            await _context.AddRangeAsync(respondentcounsel);
                        }
                        // A single save writes the "Add new Case" log row, all link rows, parties,
                        // judges and counsel together. The log row makes it write at least one
                        // row, so a case with no links and empty lists is committed too.
                        if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                        {
                            // Commit happens only after the second save, so the case row and
                            // everything tied to it become visible together.
                            Transaction.Commit();
                            isSuccess = true;
                        }
                        else
                        {
                            // Rolling back here also undoes the case row written by the first
                            // save.
                            Transaction.Rollback();
                        }
                    }
                    else
                    {
                        Transaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception leaves the using block first, so the transaction has already been
                // disposed and rolled back when it reaches the caller.
                throw ex;
            }
            return isSuccess;
        }

        /// <summary>
        /// Delete Legal Cases.
        /// </summary>
        public async Task<bool> DeleteCasesManagementAsync(CasesManagement _CasesManagement, long registrationID)
        {
            // Remove only marks the entity as deleted. Nothing is written until the save below,
            // which EF Core runs as a single unit.
            _context.CasesManagement.Remove(_CasesManagement);

            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<CasesManagement, CasesManagementLog>();
            });
            IMapper mapper = config.CreateMapper();

            // The pending delete isn't saved yet, so this query still returns the stored case, and
            // the log row keeps its last values. When nothing is found, no log row is added.
            var existingCase = _context.CasesManagement.Where(p => p.CaseID == _CasesManagement.CaseID).FirstOrDefault();
            if (existingCase != null)
            {
                var data = mapper.Map<CasesManagementLog>(existingCase);
                data.CaseID = _CasesManagement.CaseID;
                data.ModifiedAt = DateTime.Now;
                data.CreatedAt = DateTime.Now;
                data.CreatedBy = registrationID;
                data.ModifiedBy = registrationID;
                data.Remark = "Remove Case";
                _context.CasesManagementLog.Add(data);
            }


            // This save writes the "Remove Case" log row together with the pending delete, and
            // the result is true when at least one row was written.
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        /// <summary>
        /// Count Legal Cases.
        /// </summary>
        public async Task<int> CountCasesManagementAsync()
        {
            // Counts every stored case, with no filter.
            return await _context.CasesManagement.CountAsync();
        }
        #endregion

        #region Blogs
        public async Task<bool> SaveBlogAsync(Blog _blog)
        {
            bool Result = false;
            // Rolls back when the save writes no rows or throws, and the exception is rethrown to
            // the caller.
            using (var transaction = _context.Database.BeginTransaction())
            {
                try
                {
                    _context.Blogs.Add(_blog);
                    Result = Convert.ToBoolean(await _context.SaveChangesAsync());
                    if (Result)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    throw ex;
                }
            }
            return Result;
        }

        /// <summary>
        /// `_Roles` must not be null, because `ToLower` is called on it.
        /// </summary>
        public async Task<int> CountBlogAsync(int BlogType, int Status, string _Roles, long registrationID)
        {
            int Count = 0;
            // Role names are matched case-insensitively against the name of the Creator enum
            // value.
            if (_Roles.ToLower() == Constants.RegistrationType.Creator.ToString().ToLower())
            {
                // For creators, `BlogType` is ignored. Only valid blogs with the given status that
                // this registration created are counted.
                Count = await _context.Blogs.Include(p => p.Registration).Where(p => p.IsValid == true && p.Status == Status && p.CreatedBy == registrationID).OrderByDescending(p => p.ModifiedDate).CountAsync();
            }
            else
            {
                // For other roles, the count uses type and status only, so blogs with `IsValid`
                // false are included.
                Count = await _context.Blogs.Where(a => a.BlogType == BlogType && a.Status == Status).CountAsync();
            }
            return Count;
        }

        public async Task<BlogsDetailsFactory> GetBlogListAsync(int BlogType, int Status, string _Roles, long registrationID)
        {
            List<Blog> BlogsList = new List<Blog>();
            if (_Roles.ToLower() == Constants.RegistrationType.Creator.ToString().ToLower())
            {
                // Creators get their own valid blogs, newest `ModifiedDate` first. The other
                // branch applies no ordering.
                BlogsList = await _context.Blogs.Include(p => p.Registration).Where(p => p.IsValid == true && p.Status == Status && p.CreatedBy == registrationID).OrderByDescending(p => p.ModifiedDate).ToListAsync();
            }
            else
            {
                BlogsList = await _context.Blogs.Include(p => p.Registration).Where(a => a.BlogType == BlogType && a.Status == Status).ToListAsync();
            }

            return new BlogsDetailsFactory
            {
                BlogsList = BlogsList
            };
        }

        public async Task<Tuple<string, int>> GetBlogData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, int BlogType, int Status, string roles, long registrationID)
        {
            try
            {
                // Without a requested column, pages sort by `ModifiedDate`.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = String.Empty;
                }
                int TotalCount = 0;
                List<Blog> blogsList = new List<Blog>();
                // This is true for an empty search and for any text except the literal "null".
                // When false, each name is tested against itself, which matches every blog, so
                // "null" behaves like no search. An empty search matches every name as well, since
                // every string contains "".
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                if (roles.ToLower() == Constants.RegistrationType.Creator.ToString().ToLower())
                {

                    // The total is counted with the same filters as the page query but before
                    // paging, so it is the full match count for the pager. The creator count
                    // ignores `BlogType`.
                    TotalCount = await _context.Blogs.Include(o => o.Category).Include(p => p.Registration).Where(p => (p.BlogName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.BlogName.ToLower()))
                  && p.IsValid == true && p.Status == Status && p.CreatedBy == registrationID).CountAsync();

                    // Pages are 1-based: `PageNumber` 3 with `PageSize` 10 skips 20 rows and takes
                    // 10. Sorting goes through the string-based `OrderBy` extension, using
                    // `OrderBy` and `OrderDir`.
                    blogsList = await _context.Blogs.Include(o => o.Category).Include(p => p.Registration).Where(p => p.IsValid == true && p.Status == Status && p.CreatedBy == registrationID
                   && (p.BlogName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.BlogName.ToLower()))
                     ).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();

                }
                else
                {
                    // Unlike `CountBlogAsync`, this non-creator count also requires `IsValid`.
                    TotalCount = await _context.Blogs.Include(p => p.Category).Where(p => (p.BlogName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.BlogName.ToLower()))
                 && p.IsValid == true && p.BlogType == BlogType && p.Status == Status).CountAsync();

                    blogsList = await _context.Blogs.Include(p => p.Category).Include(p => p.Registration).Where(p => p.IsValid == true && p.BlogType == BlogType && p.Status == Status
                   && (p.BlogName.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.BlogName.ToLower()))
                     ).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                }

                // Returns the page as a JSON string from `SerializeObjectWithLoopHandling`, paired
                // with the unpaged total.
                return new Tuple<string, int>(blogsList.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// `FindAsync` returns an already tracked blog with this key without querying, and returns
        /// null when there is no match.
        /// </summary>
        public async Task<Blog> FindBlogByIDAsync(long Id)
        {
            return await _context.Blogs.FindAsync(Id);
        }

        public async Task<Blog> GetBlogWithRegistartion(long Id)
        {
            // Loads the blog together with its `Registration`. The result is null when no blog has
            // this id.
            return await _context.Blogs.Include(p => p.Registration).FirstOrDefaultAsync(p => p.BlogId == Id);
        }

        public async Task<bool> UpdateBlogsAsync(Blog _Blog)
        {
            // `Update` marks the blog and the entities reachable from it as modified. Their
            // properties are written as given, and the result is true when any row was written.
            _context.Update(_Blog);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        public async Task<bool> SaveBlockRejectHistoryAsync(BlogRejectHistories _BlogRejectHistories)
        {
            // Adds one reject-history row, and returns true when the save wrote at least one row.
            _context.Add(_BlogRejectHistories);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        public async Task<Registration> FindRegistrationByIDAsync(long Id)
        {
            return await _context.Registrations.FindAsync(Id);
        }

        public async Task<List<DiscountCoupons>> GetAllDiscountCouponsListAsync(int skip, int pagesize)
        {
            // `skip` is a row offset, not a page number: skip 20 with pagesize 10 returns the 21st
            // to 30th rows the query yields.
            return await _context.DiscountCoupons.Skip(skip).Take(pagesize).ToListAsync();
        }
        #endregion
    }
}
