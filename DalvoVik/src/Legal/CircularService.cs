/*
 * Reads and writes legal circulars and their lookup data through an Entity Framework context.
 * Category lookups walk a tree one level at a time: callers pass an id returned by the level above
 * and get back its direct children, starting from roots whose parent id is 0. Adding or updating a
 * single circular saves it, reads it back by id and then writes a CircularLog copy with a remark,
 * in that order, so the log reflects the stored row. Listing and counting filter by status and,
 * for the Agency role, by creator; listing also searches titles and pages the result.
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using APUtility.EncryptDecrypt;
using APUtility.Extensions;
using APUtility.Enum;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;

namespace DalvoVik.Legal
{
    public class CircularService : ICircular
    {
        private readonly DatabaseContext _context;        
        private readonly IEncrypDecrypt _Encrypt;
        readonly ResponseModel ResponseMessage = new ResponseModel();

        public CircularService(DatabaseContext context, IEncrypDecrypt Encrypt)
        {
            _context = context;
            _Encrypt = Encrypt;
        }
        /// <summary>
        /// Returns the direct children of the given category, projected to id and name only; each
        /// lookup level runs this same query, so the methods differ only in which level's id the
        /// caller passes.
        /// </summary>
        public async Task<List<LegalCategory>> GetAllSubSubSubCategoryForCircularAsync(long subsubCategoryId)
        {
            return await _context.LegalCategory.Where(x => x.ParentCategoryId == subsubCategoryId).Select(x => new LegalCategory
            {
                CategoryId = x.CategoryId,
                CategoryName = x.CategoryName
            }).ToListAsync();
        }
        public async Task<List<LegalCategory>> GetAllSubSubCategoryForCircularAsync(long SubcategoryId)
        {
            return await _context.LegalCategory.Where(x => x.ParentCategoryId == SubcategoryId).Select(x => new LegalCategory
            {
                CategoryId = x.CategoryId,
                CategoryName = x.CategoryName
            }).ToListAsync();
        }
        public async Task<List<LegalCategory>> GetAllSubCategoryForCircularAsync(long CategoryId)
        {
            return await _context.LegalCategory.Where(x => x.ParentCategoryId == CategoryId).Select(x => new LegalCategory
            {
                CategoryId = x.CategoryId,
                CategoryName = x.CategoryName
            }).ToListAsync();
        }
        public async Task<List<LegalCategory>> GetAllLegalCategoryForCircularAsync()
        {
            
            // Root categories are stored with ParentCategoryId 0, so this returns the top level
            // that the child lookups start from.
            return await _context.LegalCategory.Where (a => a.ParentCategoryId == 0).Select(a => new LegalCategory
            {
                CategoryId = a.CategoryId,
                CategoryName = a.CategoryName
            }).ToListAsync();
        }
        public async Task<List<LegalCourt>> GetListOfAllLegalCourtAsync()
        {
            return await _context.LegalCourt.ToListAsync();
        }

        public async Task<Circular> FindCircularByIDAsync(long id)
        {
            // FindAsync looks up by primary key and yields null when no circular has that id.
            return await _context.Circular.FindAsync(id);
        }

        public async Task<Circular> GetCircularWithRegistartion(long Id)
        {
            // Loads the circular with its Registration; the result is null when no CircularID
            // matches.
            return await _context.Circular.Include(p => p.Registration).FirstOrDefaultAsync(p => p.CircularID == Id);
        }
        public async Task<bool> DeleteCircularAsync(Circular _Circular)
        {
            _context.Circular.Remove(_Circular);
            // SaveChangesAsync returns the number of affected rows, and the conversion gives true
            // for any nonzero count, so 1 deleted row gives true and 0 gives false.
            return Convert.ToBoolean(await _context.SaveChangesAsync());
        }
        public async Task<bool> SaveCircularAsync(Circular _Circular)
        {
            bool isSuccess = false;
            try
            {

                // If any stored circular already has the same Title or the same Url, the method
                // returns false and writes nothing; the two checks run as separate queries.
                bool circularExists = _context.Circular.Any(p => p.Title == _Circular.Title);
                bool urlExists = _context.Circular.Any(p => p.Url == _Circular.Url);

                if (circularExists || urlExists)
                {
                    isSuccess = false;
                }
                else
                {
                    _context.Circular.Add(_Circular);
                    // After this save, EF Core has filled the generated CircularID on _Circular,
                    // which the read-back and the log row below depend on.
                    isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());

                    // The map copies matching properties of Circular into a new CircularLog, then
                    // the dates and Remarks are overwritten so each log row records when it was
                    // written and whether it came from an add or an update.
                    var config = new MapperConfiguration(cfg =>
                    {
                        cfg.CreateMap<Circular, CircularLog>();
                    });
                    IMapper Cmapper = config.CreateMapper();

                    var circular = _context.Circular.Where(p => p.CircularID == _Circular.CircularID).FirstOrDefault();
                    if (circular != null)
                    {
                        var logCircular = Cmapper.Map<CircularLog>(circular);

                        logCircular.CircularID = _Circular.CircularID;
                        logCircular.ModifiedDate = DateTime.Now;
                        logCircular.CreatedDate = DateTime.Now;
                        logCircular.Remarks = "Add Circular";

                        _context.CircularLog.Add(logCircular);
                        // The log uses a second SaveChangesAsync, so if it throws, the circular is
                        // already stored while the exception still reaches the caller.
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

        public async Task<bool> SaveCircularListAsync(List<Circular> _Circular)
        {
            bool isSuccess = false;
            try
            {
                 // All items are added first and stored in one SaveChangesAsync, with no Title or
                 // Url check and no log rows; an empty list stores nothing and returns false.
                 foreach(var circular in _Circular)
                {
                    _context.Circular.Add(circular);
                }

                isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return isSuccess;
        }

        public async Task<bool> UpdateCircularAsync(Circular _Circular)
        {           
            // Update marks the whole entity as modified, so the passed object's values replace the
            // stored row with the same CircularID.
            _context.Circular.Update(_Circular);
            bool isSuccess = Convert.ToBoolean(await _context.SaveChangesAsync());

            var config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Circular, CircularLog>();
            });
            IMapper Cmapper = config.CreateMapper();

            // The log row is written whether or not the save above changed anything, as long as
            // the circular can be read back.
            var circular = _context.Circular.Where(p => p.CircularID == _Circular.CircularID).FirstOrDefault();
            if (circular != null)
            {
                var logCircular = Cmapper.Map<CircularLog>(circular);

                logCircular.CircularID = _Circular.CircularID;
                logCircular.ModifiedDate = DateTime.Now;
                logCircular.CreatedDate = DateTime.Now;
                logCircular.Remarks = "Update Circular";

                _context.CircularLog.Add(logCircular);
                await _context.SaveChangesAsync();
            }
            return isSuccess;
        }

        public async Task<int> CountCircularAsync(int Status, string _Roles, long registrationID)
        {
            int circulars = 0;

            // Agency users count only their own circulars with the given status; every other role
            // counts all circulars with that status. Valid or not, as GetCircularForAdmin lists them.
            if (_Roles.ToLower() == Constants.RegistrationType.Agency.ToString().ToLower())
            {
                circulars = await _context.Circular.Where(p => p.Status == Status && p.CreatedBy == registrationID).CountAsync();
            }
            else
            {
                circulars = await _context.Circular.Where(x => x.Status == Status).CountAsync();
            }
            return circulars;
        }

        //Find All circular
        public async Task<Tuple<string, int>> GetCircularForAdmin(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId, int Status)
        {
            try
            {
                // A blank sort column falls back to ModifiedDate, and a null or blank search
                // becomes an empty string.
                if (string.IsNullOrWhiteSpace(OrderBy))
                    OrderBy = nameof(Circular.ModifiedDate);
                if (string.IsNullOrWhiteSpace(SearchText))
                    SearchText = string.Empty;

                int TotalCount = 0;               
                var circulars = new List<Circular>();
                // hasSearchText is true for every value except the literal text "null". For "" the
                // filter's Contains("") matches every title, for "tax" it matches titles
                // containing tax in any case, and for "null" each title is compared with itself,
                // so every row matches.
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
            
                // Role must equal the Agency name exactly here, unlike the case-insensitive check
                // in CountCircularAsync; an agency sees only the circulars it created.
                if (Role == Constants.RegistrationType.Agency.ToString())
                {
                    // The count uses the same filter as the page query but no paging, so
                    // TotalCount is the size of the whole result for the caller's pager.
                    TotalCount = await _context.Circular.Include(p=>p.Registration)
                    .Include(p => p.Category).Include(p => p.SubCategory)
                    .Where(p =>p.Status==Status && p.CreatedBy == RegistrationId && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                    .CountAsync();

                    // Sorting comes before Skip and Take, so each page is cut from the ordered
                    // result. Pages are 1-based: PageNumber 3 with PageSize 10 skips 20 rows and
                    // takes the next 10.
                    circulars = await _context.Circular.Include(p => p.Registration)
                    .Include(p => p.Category).Include(p => p.SubCategory)
                   .Where(p => p.Status == Status && p.CreatedBy == RegistrationId && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                   .AsQueryable()
                    .OrderBy(OrderBy, OrderDir)
                    .Skip((PageNumber - 1) * PageSize)
                    .Take(PageSize)
                    .ToListAsync();
                }
                else
                {
                    TotalCount = await _context.Circular.Include(p => p.Registration)
                   .Include(p => p.Category).Include(p => p.SubCategory)
                    .Where(p => p.Status==Status && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                    .CountAsync();

                    // Same filter, count, sort and paging as the Agency branch, but without the
                    // creator restriction, so these roles see circulars from every creator.
                    circulars = await _context.Circular.Include(p => p.Registration)
                     .Include(p => p.Category).Include(p => p.SubCategory)
                    .Where(p => p.Status == Status && p.Title.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Title.ToLower()))
                   .AsQueryable()
                    .OrderBy(OrderBy, OrderDir)
                    .Skip((PageNumber - 1) * PageSize)
                    .Take(PageSize)
                    .ToListAsync();
                }

                // Returns the page as JSON, built with the loop-handling serializer and including
                // the Registration, Category and SubCategory loaded above, together with the
                // unpaged total.
                return new Tuple<string, int>(SerializeObjectExtensions.SerializeObjectWithLoopHandling(circulars), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
