/*
 * Reads and writes setup and page data through the class's _context: create, read, update and
 * delete for coupons, banners and guides, sub-admin creation, industry and category trees,
 * dropdown lookups, and searched, paged listings and detail reads of cases, news and
 * notifications. Saves report Convert.ToBoolean of SaveChangesAsync's row count, so zero rows is
 * false. String-returning reads set IsSuccess and Data or ErrorMessage on the class's
 * ResponseMessage and return it serialised; a field set by one call stays there until another call
 * sets it. Paged reads return the serialised page and a total counted with the same filter before
 * paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using APUtility.Enum;
using APUtility.Extensions;
using APUtility.StaticMessages;
using Microsoft.EntityFrameworkCore;
using TalvoNor.DatabaseModels;
using static TalvoNor.DatabaseModels.DbEnums;
using TalvoNor.ViewModels;

namespace DalvoVik.Legal
{
    public partial class LegalModelFactory
    {
        #region DiscountCoupons
        /// <summary>
        /// Counts every coupon row, with no filter, for use as a paging total.
        /// </summary>
        public async Task<int> CountDiscountCouponsAsync()
        {
            return await _context.DiscountCoupons.CountAsync();
        }

        public async Task<bool> SaveDiscountCouponsAsync(DiscountCoupons _DiscountCoupons)
        {
            // Add only marks the coupon for insertion; nothing reaches the database until
            // SaveChangesAsync runs on the next line.
            _context.Add(_DiscountCoupons);
            // SaveChangesAsync returns the number of rows written, so inserting one coupon gives 1
            // and the result true, while 0 would give false.
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        public async Task<DiscountCoupons> FindDiscountCouponsByIDAsync(long id)
        {
            // FindAsync looks first among entities the context already tracks and then in the
            // database, and gives null when no coupon has this key.
            return await _context.DiscountCoupons.FindAsync(id);
        }

        public async Task<bool> UpdateDiscountCouponsAsync(DiscountCoupons _DiscountCoupons)
        {
            // Update marks every property of the coupon as modified, so all its columns are
            // written, including any the caller left at default values.
            _context.Update(_DiscountCoupons);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        public async Task<bool> DeleteDiscountCouponsAsync(DiscountCoupons _DiscountCoupons)
        {
            // The row is deleted only when the save below runs; a save that deletes nothing
            // returns false.
            _context.DiscountCoupons.Remove(_DiscountCoupons);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        #endregion

        #region AddBanner
        /// <summary>
        /// Example: skip 20 and pagesize 10 give rows 21 to 30. No ordering is applied before Skip,
        /// so which rows land on a page is the order the database returns them in.
        /// </summary>
        public async Task<List<AddBanner>> GetAllAddBannerListAsync(int skip, int pagesize)
        {
            // Skip is a row offset, as for the discount coupons list.
            return await _context.AddBanners.Skip(skip).Take(pagesize).ToListAsync();
        }

        public async Task<int> CountBannerAsync()
        {
            // Counts every banner row with no filter, the same rows the paged list draws from.
            return await _context.AddBanners.CountAsync();
        }

        public async Task<bool> SaveBannerAsync(AddBanner _AddBanner)
        {
            // Same insert pattern as the coupons: the banner is written at the save, and the count
            // of rows written becomes the result.
            _context.Add(_AddBanner);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        public async Task<AddBanner> FindAddBannerByIDAsync(long id)
        {
            // Gives null when no banner has this key.
            return await _context.AddBanners.FindAsync(id);
        }

        public async Task<bool> UpdateAddBannerAsync(AddBanner _AddBanner)
        {
            // Every column of the banner is written, because Update marks the whole entity
            // modified.
            _context.Update(_AddBanner);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        public async Task<bool> DeleteAddBannerAsync(AddBanner _AddBanner)
        {
            // The banner row is deleted at the save; false means no row was removed.
            _context.AddBanners.Remove(_AddBanner);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        #endregion

        #region Guides
        public async Task<bool> SaveGuideAsync(Guides _guide)
        {
            // The guide is inserted at the save; one row written gives true.
            _context.Add(_guide);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        /// <summary>
        /// Every status is listed, trashed ones included; the guide list view reads each guide's
        /// registration, so it is loaded with the page.
        /// </summary>
        public async Task<List<Guides>> GetAllGuideListAsync(int skip, int pagesize)
        {
            // Include adds the registration to the same query, so each guide arrives with it
            // filled. Without an ordering, the rows on a page follow the database's order.
            return await _context.Guides.Include(p => p.registration).Skip(skip).Take(pagesize).ToListAsync();
        }

        public async Task<int> CountGuideAsync()
        {
            // Counts guides of every status, matching the unfiltered list above.
            return await _context.Guides.CountAsync();
        }

        public async Task<Guides> FindGuideByIDAsync(long id)
        {
            // Gives null when no guide has this key.
            return await _context.Guides.FindAsync(id);
        }

        public async Task<bool> UpdateGuideAsync(Guides _guide)
        {
            // All columns of the guide are written, since Update marks the whole entity modified.
            _context.Update(_guide);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        public async Task<bool> DeleteGuideAsync(Guides _guide)
        {
            // The guide row is deleted at the save; false means nothing was removed.
            _context.Guides.Remove(_guide);
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        #endregion

        #region Designation and SubAdmin
        /// <summary>
        /// Returns every designation row, unfiltered and in database order.
        /// </summary>
        public async Task<List<Designation>> GetDesignationAsync() => await _context.Designations.ToListAsync();

        /// <summary>
        /// Draws numbers until one is found that no registration holds yet.
        /// </summary>
        public async Task<string> GetUniqueNumber()
        {
            string number;
            // Each pass costs one database query, and the loop ends at the first number that no
            // saved registration holds.
            do
            {
                // Next excludes its upper bound, so the draw runs from 10000000 to 99999999 and
                // the string always has exactly eight digits with no leading zero.
                number = Random.Shared.Next(10000000, 100000000).ToString();
            }
            while (await _context.Registrations.AnyAsync(p => p.UniqueNumber == number));
            return number;
        }

        /// <summary>
        /// Saves the sub-admin's registration and its profile in one transaction, so a
        /// registration is never committed without its profile. The e-mail model carries the name,
        /// address and unique number of the new registration.
        /// </summary>
        public async Task<Tuple<bool, RegistrationEmailSendModel>> SaveAdminAsync(LorvaDor.Models.SubAdmin subAdmin)
        {
            // The using block disposes the transaction on every exit. If a save throws, the
            // transaction ends without being committed, so nothing from this method stays saved.
            using (var transaction = _context.Database.BeginTransaction())
            {
                // FullName joins the two names with one space: FirstName "A" and LastName "B" give
                // "A B". A null LastName gives "A ", because C# concatenation treats null as
                // empty.
                var registration = new Registration
                {
                    RegistrationType = (int)Constants.RegistrationType.Admin,
                    FirstName = subAdmin.FirstName,
                    LastName = subAdmin.LastName,
                    FullName = subAdmin.FirstName + " " + subAdmin.LastName,
                    Email = subAdmin.Email,
                    UniqueNumber = await GetUniqueNumber()
                };
                // The registration is saved first so the database assigns RegistrationId, which
                // the profile references.
                _context.Add(registration);
                // If the registration insert writes no row, no profile is added and control falls
                // through to the rollback.
                if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                {
                    // Links the new registration to the designation chosen for the sub-admin.
                    _context.Add(new SubAdminProfile { RegistrationId = registration.RegistrationId, DesignationId = subAdmin.DesignationId });
                    // Two successful saves are needed to commit: one for the registration and one
                    // for the profile.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        // Commit happens only here, after both rows are written. Every other path
                        // leaves the transaction uncommitted.
                        transaction.Commit();
                        // The e-mail model is filled from the saved registration, so it carries
                        // the unique number drawn above.
                        return new Tuple<bool, RegistrationEmailSendModel>(true, new RegistrationEmailSendModel
                        {
                            FullName = registration.FullName,
                            Email = registration.Email,
                            UniqueNumber = registration.UniqueNumber
                        });
                    }
                }
                // Reached when either save wrote no row. Rolling back also removes the
                // registration, so a registration never stays without its profile.
                transaction.Rollback();
                // On failure the model is null, so callers must check the flag before reading the
                // second item.
                return new Tuple<bool, RegistrationEmailSendModel>(false, null);
            }
        }

        /// <summary>
        /// A sub-admin is a registration that has a SubAdminProfile.
        /// </summary>
        public async Task<List<Registration>> GetRegistrationsSubAdminListAsync() => await _context.Registrations.Where(p => _context.SubAdminProfiles.Any(s => s.RegistrationId == p.RegistrationId)).ToListAsync();

        /// <summary>
        /// The id is the sub-admin's RegistrationId, as listed by GetRegistrationsSubAdminListAsync;
        /// the registration is loaded with the profile.
        /// </summary>
        public async Task<SubAdminProfile> GetSubAdminProfileAsync(long id) => await _context.SubAdminProfiles.Include(p => p.Registration).FirstOrDefaultAsync(p => p.RegistrationId == id);

        /// <summary>
        /// Both entities are marked wholly modified, so every column of the profile and of the
        /// registration is written, not only the changed ones.
        /// </summary>
        public async Task<bool> UpdateSubAdminAsync(SubAdminProfile subadminProfile, Registration registration)
        {
            // One save writes both rows, so either both are updated or neither is.
            _context.Update(subadminProfile);
            _context.Update(registration);
            // With both rows changed the save returns 2 and the result is true. False means
            // neither row was written.
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        /// <summary>
        /// The id is matched against RegistrationId, the same key GetSubAdminProfileAsync takes,
        /// not the profile's own key.
        /// </summary>
        public async Task<bool> SubAdminExists(long id) => await _context.SubAdminProfiles.AnyAsync(e => e.RegistrationId == id);
        #endregion

        #region Industry and Case Category
        /// <summary>
        /// The industry lists hold only valid industries; a ParentId of 0 marks a top-level
        /// industry. An empty list is a failure with DataNotFound.
        /// </summary>
        public string ListOfIndustry()
        {
            // The existence check and the row read are two separate queries with the same filter.
            if (_context.Industry.Any(p => p.IsValid == true && p.ParentId == 0))
            {
                ResponseMessage.IsSuccess = true;
                // AsNoTracking leaves the rows untracked. Data receives already serialised text,
                // so the outer serialisation at the end carries it as a string inside the
                // response.
                ResponseMessage.Data = _context.Industry.Where(p => p.IsValid == true && p.ParentId == 0).AsNoTracking().ToList().SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                // The "@Type" placeholder in the shared not-found message is replaced with
                // "Industry".
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Industry");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// The top-level industries, each with its sub-industries under it.
        /// </summary>
        public string ListOfIndustryandSubIndusty()
        {
            // All valid industries are loaded in one untracked query and arranged into a tree in
            // memory.
            var industries = ProcessIndustryData(_context.Industry.Where(p => p.IsValid == true).AsNoTracking().ToList());
            // The count is of top-level industries only. Valid children whose parent is invalid or
            // missing are dropped, so the result can be empty even when valid rows exist.
            if (industries.Count > 0)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = industries.SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Industry");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        public string ListOfIndustryByParentId(long IndustryId)
        {
            // Passing 0 lists the top-level industries, exactly as ListOfIndustry does.
            if (_context.Industry.Any(p => p.IsValid == true && p.ParentId == IndustryId))
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = _context.Industry.Where(p => p.IsValid == true && p.ParentId == IndustryId).AsNoTracking().ToList().SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Industry");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// Returns the industry whatever its IsValid value.
        /// </summary>
        public string IndustryDetailById(long IndustryId)
        {
            // Matches on IndustryId alone, so an invalid industry is still returned.
            var industry = _context.Industry.AsNoTracking().FirstOrDefault(p => p.IndustryId == IndustryId);
            if (industry != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = industry.SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Industry");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// The case category lists hold only valid categories; a ParentCategoryId of 0 marks a
        /// top-level category. An empty list is a failure with DataNotFound.
        /// </summary>
        public string ListOfCaseCategory()
        {
            // The existence check and the row read are two queries; the not-found message names
            // "Category".
            if (_context.LegalCategory.Any(p => p.IsValid == true && p.ParentCategoryId == 0))
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = _context.LegalCategory.Where(p => p.IsValid == true && p.ParentCategoryId == 0).AsNoTracking().ToList().SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        public string ListOfCaseCategoryParentId(long CategoryId)
        {
            // Passing 0 lists the top-level categories, the same rows as ListOfCaseCategory.
            if (_context.LegalCategory.Any(p => p.IsValid == true && p.ParentCategoryId == CategoryId))
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = _context.LegalCategory.Where(p => p.IsValid == true && p.ParentCategoryId == CategoryId).AsNoTracking().ToList().SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// Returns the category whatever its IsValid value.
        /// </summary>
        public string CaseCategoryDetailById(long CategoryId)
        {
            // Matches on CategoryId alone, so an invalid category is still returned.
            var category = _context.LegalCategory.AsNoTracking().FirstOrDefault(p => p.CategoryId == CategoryId);
            if (category != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = category.SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Category");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// Puts under each industry the industries of the list whose ParentId is its id, and
        /// returns the top-level ones (ParentId 0), so the result is the tree of the list.
        /// </summary>
        public List<TalvoNor.DatabaseModels.Industry> ProcessIndustryData(List<TalvoNor.DatabaseModels.Industry> industries)
        {
            // Every industry in the list has SubIndustries replaced, with an empty list when it
            // has no children. The input objects are changed in place. The cost grows with the
            // square of the list's length.
            foreach (var industry in industries)
            {
                industry.SubIndustries = industries.Where(p => p.ParentId == industry.IndustryId).ToList();
            }
            // Example: A (id 1, parent 0), B (id 2, parent 1) and C (id 3, parent 2) give
            // A.SubIndustries = [B] and B.SubIndustries = [C], and the result is [A]. A row whose
            // parent is not in the list is neither returned nor attached.
            return industries.Where(p => p.ParentId == 0).ToList();
        }

        /// <summary>
        /// Marks the industries the user has chosen (UserIndustryMapping), at every level of the
        /// tree, and returns them serialised.
        /// </summary>
        public string IndustryData(List<TalvoNor.DatabaseModels.Industry> industries, long userId)
        {
            // The user's chosen industry ids are read once, and each node is checked against this
            // list in memory.
            var chosen = _context.UserIndustryMapping.Where(p => p.RegistrationId == userId).Select(p => p.IndustryId).ToList();
            // Walks the tree depth first, setting IsSelected on every node to true or false, so
            // flags left over from an earlier call are overwritten.
            void Mark(List<TalvoNor.DatabaseModels.Industry> list)
            {
                foreach (var industry in list)
                {
                    industry.IsSelected = chosen.Contains(industry.IndustryId);
                    // SubIndustries stays null on industries that ProcessIndustryData has not
                    // arranged, so a flat list is marked one level deep.
                    if (industry.SubIndustries != null)
                    {
                        Mark(industry.SubIndustries);
                    }
                }
            }
            // An empty input list is reported as a failure, whatever the user has chosen.
            if (industries.Count > 0)
            {
                Mark(industries);
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = industries.SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Industry");
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
        #endregion

        #region DropDowns
        /// <summary>
        /// The dropdown forms fill in only id and name, as the category lookups for notifications
        /// do, so the objects are not tracked; the list forms return the whole rows.
        /// </summary>
        public async Task<List<Judge>> JudgeDropDown(long CaseID) => await _context.Judge.Where(p => p.CaseID == CaseID).Select(p => new Judge { JudgeId = p.JudgeId, JudgeName = p.JudgeName }).ToListAsync();
        /// <summary>
        /// Only PartyId and PartyName are set; every other property keeps its default, so passing
        /// one of these objects to an update would write those defaults.
        /// </summary>
        public async Task<List<Party>> PartyDropDown(long CaseID) => await _context.Party.Where(p => p.CaseID == CaseID).Select(p => new Party { PartyId = p.PartyId, PartyName = p.PartyName }).ToListAsync();
        /// <summary>
        /// Lists counsels only. Respondent counsels are a separate set, which the detail reads load
        /// on their own.
        /// </summary>
        public async Task<List<Counsel>> CounselNameDropDown(long CaseID) => await _context.Counsel.Where(p => p.CaseID == CaseID).Select(p => new Counsel { CounselId = p.CounselId, CounselName = p.CounselName }).ToListAsync();
        /// <summary>
        /// Only valid states are offered, in both forms.
        /// </summary>
        public async Task<List<States>> StateDropDown() => await _context.States.Where(p => p.IsValid == true).Select(p => new States { StateId = p.StateId, StateName = p.StateName }).ToListAsync();
        /// <summary>
        /// Every court is listed, with no validity filter, unlike the states.
        /// </summary>
        public async Task<List<LegalCourt>> CourtNameDropDown() => await _context.LegalCourt.Select(p => new LegalCourt { CourtId = p.CourtId, CourtName = p.CourtName }).ToListAsync();
        /// <summary>
        /// Returns full judge rows for the case, every column included.
        /// </summary>
        public async Task<List<Judge>> JudgelistDropDown(long CaseID) => await _context.Judge.Where(p => p.CaseID == CaseID).ToListAsync();
        public async Task<List<Party>> PartylistDropDown(long CaseID) => await _context.Party.Where(p => p.CaseID == CaseID).ToListAsync();
        /// <summary>
        /// Respondent counsels are not part of this list.
        /// </summary>
        public async Task<List<Counsel>> CounselNamelistDropDown(long CaseID) => await _context.Counsel.Where(p => p.CaseID == CaseID).ToListAsync();
        public async Task<List<States>> StatelistDropDown() => await _context.States.Where(p => p.IsValid == true).ToListAsync();
        /// <summary>
        /// All courts with every column, with no validity filter.
        /// </summary>
        public async Task<List<LegalCourt>> CourtNamelistDropDown() => await _context.LegalCourt.ToListAsync();
        #endregion

        /// <summary>
        /// One page of cases with the given status, title-filtered and sorted. Admins see every
        /// case; any other role sees only the cases it created.
        /// </summary>
        public async Task<Tuple<string, int>> GetCaseLawDataForPortal(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId,int Status)
        {
            try
            {
                // With no column named, the page is sorted by ModifiedAt. The column name and
                // direction go as strings to the OrderBy extension from APUtility.Extensions.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = nameof(CasesManagement.ModifiedAt);
                }
                // A null or blank search becomes the empty string, which Contains matches against
                // every title.
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                int TotalCount = 0;
                List<CasesManagement> cases = new List<CasesManagement>();
                // This is false only when SearchText is exactly "null". In that case the filter
                // becomes Title contains Title, which holds for every row. For "" or any other
                // text it is true: "" matches all, and "abc" keeps titles containing "abc",
                // case-insensitively.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // Role must equal the enum member's name exactly, since string equality is
                // case-sensitive; every other value takes the own-cases branch.
                if (Role == Constants.RegistrationType.Admin.ToString())
                {
                    // The total uses the same filter as the page but no paging, so it counts every
                    // matching case for the pager.
                    TotalCount = await _context.CasesManagement
                      .Where(p => p.CaseStatus == Status
                      && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                      .CountAsync();

                    // PageNumber is 1-based: page 3 with PageSize 10 skips 20 rows and returns
                    // rows 21 to 30 of the sorted result.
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
                    // Non-admins are limited to cases whose CreatedBy equals their RegistrationId,
                    // in both the count and the page.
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
                // Item1 is the serialised page and Item2 is the total number of matching cases.
                return new Tuple<string, int>(cases.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack unchanged, so
                // callers see the same error as without the catch.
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
                // The status is fixed to Accepted and only active cases count, so the caller
                // cannot widen what the public sees.
                int TotalCount = await _context.CasesManagement
                  .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted
                  && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                  .CountAsync();

                // Paging here follows the same 1-based arithmetic and the same "null" search rule
                // as the portal listing.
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
                // The text is lowered once here. Unlike the paged reads, the literal "null" is
                // searched as ordinary text.
                SearchText = string.IsNullOrWhiteSpace(SearchText) ? string.Empty : SearchText.ToLower();
                var cases = await _context.CasesManagement
                  .Include(p => p.Category)
                  .Include(p => p.Industries)
                  .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted && p.Title.ToLower().Contains(SearchText))
                  .ToListAsync();
                // An empty result is reported as a failure, with the not-found message naming
                // "Case Law".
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
                // A blank text becomes "", which every title contains, so all valid notifications
                // are returned.
                SearchText = string.IsNullOrWhiteSpace(SearchText) ? string.Empty : SearchText.ToLower();
                var notification = await _context.Notification
                  .Include(p => p.Category)
                  .Include(p => p.SubCategory)
                  .Where(p => p.IsValid == true && p.Title.ToLower().Contains(SearchText))
                  .ToListAsync();
                // No matches gives a failure, with the message naming "Notification".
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
                    // News is sorted by ModifiedDate unless another column is named.
                    OrderBy = nameof(NewsFeeds.ModifiedDate);
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                // As in the case listings, a search text of exactly "null" disables the title
                // filter.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                int TotalCount = await _context.NewsFeeds
                  .Where(p => p.IsValid == true && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                  .CountAsync();

                // ThenInclude loads each news item's tag links together with the tag each link
                // points to.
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
                    // Categories are sorted by name by default, and the search runs on
                    // CategoryName, not a title.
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

                // No related rows are included, so each category arrives with only its own
                // columns.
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
                    // Notifications are sorted by ModifiedAt unless another column is named.
                    OrderBy = nameof(Notification.ModifiedAt);
                }
                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // Status is compared as a plain integer, so a value with no notifications gives a
                // zero total and an empty page.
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
                // The URL must match exactly, and the case must also be active and accepted.
                // Otherwise the not-found branch is taken even when a case with that URL exists.
                var _CasesManagement = await _context.CasesManagement
                  .Include(p => p.Category)
                  .Include(p => p.Industries)
                  .AsNoTracking()
                  .FirstOrDefaultAsync(p => p.Url == Url && p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted);
                if (_CasesManagement != null)
                {
                    // Parties, judges, counsels and respondent counsels are each loaded by their
                    // own query, keyed on the case's CaseID.
                    _CasesManagement.party = await _context.Party.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                    _CasesManagement.Judge = await _context.Judge.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                    _CasesManagement.Counsel = await _context.Counsel.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                    _CasesManagement.RespondentCounsel = await _context.RespondentCounsel.Where(p => p.CaseID == _CasesManagement.CaseID).ToListAsync();
                    // Only valid bookmarks held by this registration count. Any other registration
                    // gets false.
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
                // Only the URL and IsValid are checked here; the notification's Status is not,
                // unlike the paged frontend list.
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
                // The news item comes with its category and its tag links, each with its tag.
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
            // Reads synchronously; every active, accepted case is returned, with no paging.
            var cases = _context.CasesManagement.Include(p => p.Category).Include(p => p.Industries)
                .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted).ToList();
            return CaseLawListResponse(cases);
        }

        /// <summary>
        /// A case by id whatever its state, as the services' GetById methods read it.
        /// </summary>
        public string CaseLawDetailById(long CaseID)
        {
            // No IsActive or status filter, so an inactive or unaccepted case is returned too.
            var _CasesManagement = _context.CasesManagement.Include(p => p.Category).Include(p => p.Industries)
                .AsNoTracking().FirstOrDefault(p => p.CaseID == CaseID);
            if (_CasesManagement != null)
            {
                // The same four related lists as GetDetailByUrl, read synchronously, with no
                // bookmark flag set.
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
            // Only active, accepted cases whose IndustryId equals the given id.
            var cases = _context.CasesManagement.Include(p => p.Category).Include(p => p.Industries)
                .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted && p.IndustryId == IndustryId).ToList();
            return CaseLawListResponse(cases);
        }

        public string CaseLawListByCategoryId(long CategoryId)
        {
            // Only active, accepted cases whose CategoryId equals the given id.
            var cases = _context.CasesManagement.Include(p => p.Category).Include(p => p.Industries)
                .Where(p => p.IsActive == true && p.CaseStatus == (int)CaseStatus.Accepted && p.CategoryId == CategoryId).ToList();
            return CaseLawListResponse(cases);
        }

        /// <summary>
        /// Shared by the three case list reads: a non-empty list is success with the serialised
        /// cases, and an empty one is failure naming "Case Law".
        /// </summary>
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
