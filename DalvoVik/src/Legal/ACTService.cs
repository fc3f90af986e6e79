/*
 * Reads and writes legal acts and their lookup data through one EF Core DatabaseContext: category
 * trees, courts, acts and chapter headings. Adding or updating an act saves the act first, then
 * reloads it, copies it into an ACTlog row with AutoMapper and saves again. The boolean results
 * come from whether SaveChangesAsync wrote any rows. The admin listing and the chapter-heading
 * lookup return JSON strings rather than entities.
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using APUtility.Enum;
using APUtility.EncryptDecrypt;
using APUtility.Extensions;
using APUtility.StaticMessages;
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace DalvoVik.Legal
{

    /// <summary>
    /// ACT Service
    /// </summary>
    public class ACTService : IACT
    {
        /// <summary>
        /// Every query and save in this class goes through this one context, so entities added,
        /// updated or removed here stay tracked by it between calls.
        /// </summary>
        private readonly DatabaseContext _context;
        private readonly IEncrypDecrypt _Encrypt;
        /// <summary>
        /// One instance serves every call to ListOfChapterHeadingId on this service, so properties
        /// set by an earlier call are still there when a later call serializes it.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();

        public ACTService(DatabaseContext context, IEncrypDecrypt Encrypt)
        {
            _context = context;
            this._Encrypt = Encrypt;

        }
        #region Act Category
        /// <summary>
        /// GetAllSubSubSubCategoryForACTAsync
        /// </summary>
        /// <param name="subsubCategoryId"></param>
        /// <returns></returns>
        public async Task<List<LegalCategory>> GetAllSubSubSubCategoryForACTAsync(long subsubCategoryId)
        {
            // Returns the direct children of the given category. Only CategoryId and CategoryName
            // are filled in; every other property keeps its default value.
            return await _context.LegalCategory.Where(x => x.ParentCategoryId == subsubCategoryId).Select(x => new LegalCategory
            {
                CategoryId = x.CategoryId,
                CategoryName = x.CategoryName
            }).ToListAsync();
        }

        /// <summary>
        /// GetAllSubSubCategoryForACTAsync
        /// </summary>
        /// <param name="SubcategoryId"></param>
        /// <returns></returns>
        public async Task<List<LegalCategory>> GetAllSubSubCategoryForACTAsync(long SubcategoryId)
        {
            // The query is the same as the one in the method above: children whose
            // ParentCategoryId matches the argument.
            return await _context.LegalCategory.Where(x => x.ParentCategoryId == SubcategoryId).Select(x => new LegalCategory
            {
                CategoryId = x.CategoryId,
                CategoryName = x.CategoryName
            }).ToListAsync();
        }

        /// <summary>
        /// GetAllSubCategoryForACTAsync
        /// </summary>
        /// <param name="CategoryId"></param>
        /// <returns></returns>
        public async Task<List<LegalCategory>> GetAllSubCategoryForACTAsync(long CategoryId)
        {
            return await _context.LegalCategory.Where(x => x.ParentCategoryId == CategoryId).Select(x => new LegalCategory
            {
                CategoryId = x.CategoryId,
                CategoryName = x.CategoryName
            }).ToListAsync();
        }

        /// <summary>
        /// GetAllLegalCategoryForACTAsync
        /// </summary>
        /// <returns></returns>
        public async Task<List<LegalCategory>> GetAllLegalCategoryForACTAsync()
        {
            // Top-level categories are the rows whose ParentCategoryId is 0; the sub-level methods
            // then walk down the tree one parent id at a time.
            return await _context.LegalCategory.Where(a => a.ParentCategoryId == 0).Select(a => new LegalCategory
            {
                CategoryId = a.CategoryId,
                CategoryName = a.CategoryName

            }).ToListAsync();
        }
        /// <summary>
        /// GetListOfAllLegalCourtAsync
        /// </summary>
        /// <returns></returns>
        public async Task<List<LegalCourt>> GetListOfAllLegalCourtAsync()
        {
            // Loads the whole court table with no filter or paging.
            return await _context.LegalCourt.ToListAsync();
        }
        /// <summary>
        /// FindACTByIDAsync
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<ACT> FindACTByIDAsync(long id)
        {
            // FindAsync checks entities the context already tracks before it queries the database,
            // and it yields null when no act has this key.
            return await _context.ACT.FindAsync(id);
        }

        /// <summary>
        /// GetACTWithRegistartion
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        public async Task<ACT> GetACTWithRegistartion(long Id)
        {
            // Loads the act together with its Registration navigation, or null when no act has
            // this ACTID.
            return await _context.ACT.Include(p => p.Registration).FirstOrDefaultAsync(p => p.ACTID == Id);
        }

        /// <summary>
        /// DeleteACTAsync
        /// </summary>
        /// <param name="_ACT"></param>
        /// <returns></returns>
        public async Task<bool> DeleteACTAsync(ACT _ACT)
        {
            _context.ACT.Remove(_ACT);
            // SaveChangesAsync returns the number of rows written, so 1 becomes true and 0 becomes
            // false.
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }

        /// <summary>
        /// SaveACTAsync
        /// </summary>
        /// <param name="_ACT"></param>
        /// <returns></returns>
        public async Task<bool> SaveACTAsync(ACT _ACT)
        {
            bool isSuccess = false;
            try
            {
                // An act is rejected without saving when any existing act has the same Title or
                // the same Url, and the method then returns false.
                if (_context.ACT.Any(p => p.Title == _ACT.Title) || _context.ACT.Any(p => p.Url == _ACT.Url))
                {
                    isSuccess = false;
                }
                else
                {
                    _context.ACT.Add(_ACT);
                    // The return value reflects only this save; the log save further down does not
                    // change it.
                    isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());

                    // A new mapper configuration is built on every call and maps ACT properties
                    // onto ACTlog by matching names.
                    var config = new MapperConfiguration(cfg =>
                    {
                        cfg.CreateMap<ACT, ACTlog>();
                    });
                    var _mapper = config.CreateMapper();

                    // Reloads the act by the ACTID it holds after the save, so the log copies the
                    // row as the context now sees it.
                    var _ActData = _context.ACT.Where(p => p.ACTID == _ACT.ACTID).FirstOrDefault();
                    if (_ActData != null)
                    {
                        var _logDetail = _mapper.Map<ACTlog>(_ActData);
                        // After mapping, the key, both timestamps and the remark are set by hand,
                        // so every log row is stamped with the current local time.
                        _logDetail.ACTID = _ACT.ACTID;
                        _logDetail.ModifiedDate = DateTime.Now;
                        _logDetail.CreatedDate = DateTime.Now;
                        _logDetail.Remarks = "Add ACT";
                        _context.ACTlog.Add(_logDetail);
                        await _context.SaveChangesAsync();
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isSuccess;
        }

        /// <summary>
        /// SaveACTListAsync
        /// </summary>
        /// <param name="_ACT"></param>
        /// <returns></returns>
        public async Task<bool> SaveACTListAsync(List<ACT> _ACT)
        {
            bool isSuccess = false;
            try
            {
                // Unlike SaveACTAsync, this does no Title or Url check and writes no log rows.
                foreach (var item in _ACT)
                {
                    _context.ACT.Add(item);
                }



                // All acts are written in one SaveChangesAsync call. An empty list writes 0 rows
                // and returns false.
                isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return isSuccess;
        }

        /// <summary>
        /// UpdateACTAsync
        /// </summary>
        /// <param name="_ACT"></param>
        public async Task<bool> UpdateACTAsync(ACT _ACT)
        {
            // Update marks the act as modified, so all of its columns are written. No duplicate
            // check is made before the write.
            _context.Update(_ACT);
            bool isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());

            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<ACT, ACTlog>();
            });
            var _mapper = config.CreateMapper();

            // Same logging sequence as in SaveACTAsync, but with the remark "Update ACT"; the log
            // save does not affect the returned flag.
            var _ActData = _context.ACT.Where(p => p.ACTID == _ACT.ACTID).FirstOrDefault();
            if (_ActData != null)
            {
                var _logDetail = _mapper.Map<ACTlog>(_ActData);
                _logDetail.ACTID = _ACT.ACTID;
                _logDetail.ModifiedDate = DateTime.Now;
                _logDetail.CreatedDate = DateTime.Now;
                _logDetail.Remarks = "Update ACT";
                _context.ACTlog.Add(_logDetail);
                await _context.SaveChangesAsync();
            }

            return isSuccess;
        }
        /// <summary>
        /// CountACTAsync
        /// </summary>
        /// <param name="Status"></param>
        /// <param name="_Roles"></param>
        /// <param name="registrationID"></param>
        /// <returns></returns>
        public async Task<int> CountACTAsync(int Status, string _Roles, long registrationID)
        {
            int TotalCount = 0;
            // The role match ignores case, so "associate" and "Associate" both take the filtered
            // branch.
            if (_Roles.ToLower() == Constants.RegistrationType.Associate.ToString().ToLower())
            {
                // For associates, only the acts they created are counted. Every other role counts
                // all acts with the given status. Valid or not, as GetACTForAdmin lists them.
                TotalCount = await _context.ACT.Where(p => p.Status == Status && p.CreatedBy == registrationID).CountAsync();
            }
            else
            {
                TotalCount = await _context.ACT.Where(x => x.Status == Status).CountAsync();
            }
            return TotalCount;
        }

        public async Task<Tuple<string, int>> GetACTForAdmin(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId, int Status)
        {
            try
            {
                // A blank sort column falls back to ModifiedDate, and blank search text becomes an
                // empty string.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }

                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                var TotalCount = 0;

                List<ACT> _ACTSearchlist = new List<ACT>();
                // When the text is not the literal "null", the filter uses it, and an empty string
                // matches every title. When it is "null", the filter compares each title with
                // itself, so every row matches.
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // Here the role must match case exactly, unlike in CountACTAsync.
                if (Role == Constants.RegistrationType.Associate.ToString())
                {
                    // The count applies the same filters as the page query below but skips sorting
                    // and paging, so it gives the total number of matches for the pager.
                    TotalCount = await _context.ACT
                                     .Include(p => p.Registration)
                                     .Include(p => p.Category)
                                     .Include(p => p.SubCategory)
                                     .Where(p => p.Status == Status && p.CreatedBy == RegistrationId &&
                                     p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                                     .CountAsync();

                    // Pages are 1-based. For example, PageNumber 3 with PageSize 10 skips 20 rows
                    // and takes the next 10, after sorting by the column and direction named in
                    // the string arguments.
                    _ACTSearchlist = await _context.ACT
                            .Include(p => p.Registration)
                            .Include(p => p.Category)
                            .Include(p => p.SubCategory)
                            .Where(p => p.Status == Status && p.CreatedBy == RegistrationId &&
                            p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                            .AsQueryable().OrderBy(OrderBy, OrderDir)
                            .Skip((PageNumber - 1) * PageSize)
                            .Take(PageSize)
                            .ToListAsync();
                }
                else
                {
                    TotalCount = await _context.ACT
                                .Include(p => p.Registration)
                                .Include(p => p.Category)
                                .Include(p => p.SubCategory)
                                .Where(p => p.Status == Status &&
                                p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                                .CountAsync();

                    _ACTSearchlist = await _context.ACT
                            .Include(p => p.Registration)
                            .Include(p => p.Category)
                            .Include(p => p.SubCategory)
                            .Where(p => p.Status == Status &&
                            p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                            .AsQueryable().OrderBy(OrderBy, OrderDir)
                            .Skip((PageNumber - 1) * PageSize)
                            .Take(PageSize)
                            .ToListAsync();
                }

                // The page is serialized with loop handling because the included Registration,
                // Category and SubCategory navigations can point back to the act. The tuple pairs
                // that JSON with the total match count.
                return new Tuple<string, int>(_ACTSearchlist.SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {

                throw;
            }
        }

        public string ListOfChapterHeadingId(int ChapterNumberId)
        {
            try
            {

                // A chapter with no valid headings reports not found.
                if (_context.ChapterHeading.Any(p => p.IsValid == true && p.ChapterNumberId == ChapterNumberId))
                {
                    // The same filter is run twice, once to test whether any rows exist and once
                    // to load them.
                    var ListOfChapterHeadingID = _context.ChapterHeading.Where(p => p.IsValid == true && p.ChapterNumberId == ChapterNumberId).ToList();
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(ListOfChapterHeadingID);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    // The "@Type" placeholder in the shared not-found message is replaced with the
                    // entity name.
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "ChapterHeading");
                }

                // The caller receives the whole response wrapper as JSON, and the heading list is
                // stored inside it as an already serialized string.
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion
    }
}
