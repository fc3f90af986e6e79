/*
 * Provides create, read, update, soft-delete and paged search operations over the Testimonials
 * table through the Entity Framework Core DatabaseContext passed to the constructor. Most methods
 * fill one shared ResponseModel with a success flag, a message from Messages with its @Type
 * placeholder replaced, and sometimes the entity serialized into Data, then return that model
 * serialized to JSON. Deletion keeps the row and sets IsValid to false; the name-uniqueness
 * checks, the list and the paged search only consider rows whose IsValid is true. MapFileUrl
 * returns nothing and leaves its outcome only in the shared response model, while
 * GetTestimonialData returns a JSON page together with the total match count.
 */
using JalveZo;
using TalvoNor.DatabaseModels;
using TalvoNor.ResponseModel;
using APUtility;
using APUtility.Extensions;
using APUtility.StaticMessages;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DalvoVik.Testimonial
{
    public class TestimonialService : ITestimonial
    {
        private readonly DatabaseContext _context;
        /// <summary>
        /// One instance is reused by every method of this service object, and each method sets only
        /// some of its fields before serializing it, so values written by an earlier call on the
        /// same object stay in the output unless overwritten.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        public TestimonialService(DatabaseContext DatabaseContext)
        {
            _context = DatabaseContext;

        }
        /// <summary>
        /// Rejects the new testimonial when a valid row already has the same Name, otherwise stamps
        /// the modifier and a UTC time and inserts it.
        /// </summary>
        public async Task<string> AddTestimonial(Testimonials testimonial, long LoginUserId)
        {
            if (await _context.Testimonials.AnyAsync(p => p.Name == testimonial.Name && p.IsValid == true))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", " Name");
            }
            else
            {
                try
                {
                    testimonial.ModifiedBy = LoginUserId;
                    testimonial.ModifiedDate = DateTime.UtcNow;
                    _context.Add<Testimonials>(testimonial);

                    // SaveChangesAsync returns the number of affected rows, so any non-zero count
                    // converts to true and zero to false.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        // Serialized after saving, so any values the store generated on insert,
                        // such as the key, are included in Data.
                        ResponseMessage.Data = JsonConvert.SerializeObject(testimonial);
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Testimonial");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "Testimonial");

                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Soft delete: the row stays in the table with IsValid set to false plus the modifier and
        /// time, and it drops out of the list and search results.
        /// </summary>
        public string DeleteTestimonial(long LoginUserID, long TestimonialId)
        {
            // This check ignores IsValid, so a testimonial that was already deleted passes and is
            // marked deleted again.
            if (!_context.Testimonials.Any(p => p.TestimonialId == TestimonialId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Testimonial");
            }
            else
            {
                // Find looks up by primary key and returns null if nothing matches, which leads to
                // the same not-found message as the check above.
                var result = _context.Testimonials.Find(TestimonialId);
                if (result != null)
                {
                    result.IsValid = false;
                    result.ModifiedBy = LoginUserID;
                    result.ModifiedDate = DateTime.UtcNow;
                    _context.Update<Testimonials>(result);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Testimonial");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Testimonial");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Testimonial");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);

        }

        public async Task<string> GetTestimonialById(long TestimonialId)
        {
            // Loads without change tracking and without filtering on IsValid, so soft-deleted
            // testimonials are still returned here.
            var result = await _context.Testimonials.Where(p => p.TestimonialId == TestimonialId).AsNoTracking().FirstOrDefaultAsync();
            if (result != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(result);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Testimonial");
            }
            return JsonConvert.SerializeObject(ResponseMessage);

        }

        public string ListOfTestimonial()
        {
            try
            {
                // Runs one existence query and then a second query for the rows; with no valid
                // rows the response is a failure with a not-found message rather than an empty
                // list.
                if (_context.Testimonials.Any(p => p.IsValid == true))
                {
                    var result = _context.Testimonials.Where(p => p.IsValid == true).ToList();
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(result);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Testimonial");
                }
                return JsonConvert.SerializeObject(ResponseMessage);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Stores FileUrl as the testimonial's ImageUrl and refreshes ModifiedDate but not
        /// ModifiedBy; the success or failure is written only to the shared response model because
        /// the method returns void.
        /// </summary>
        public void MapFileUrl(long TestimonialId, string FileUrl)
        {
            try
            {
                var result = _context.Testimonials.Find(TestimonialId);
                if (result != null)
                {
                    result.ImageUrl = FileUrl;
                    result.ModifiedDate = DateTime.UtcNow;
                    _context.Update<Testimonials>(result);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Testimonial");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Testimonial");
                    }

                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Testimonial");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public async Task<string> UpdateTestimonial(Testimonials testimonial, long LoginUserId)
        {
            // The name must be unique among valid rows other than this one, so keeping a
            // testimonial's own name is allowed.
            if (_context.Testimonials.Any(p => p.Name == testimonial.Name && p.TestimonialId != testimonial.TestimonialId && p.IsValid == true))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Testimonial Name");
            }
            else
            {

                // This existence check does not filter on IsValid, so a soft-deleted testimonial
                // can still be updated.
                if (await _context.Testimonials.AnyAsync(p => p.TestimonialId == testimonial.TestimonialId))
                {
                    testimonial.ModifiedBy = LoginUserId;
                    testimonial.ModifiedDate = DateTime.UtcNow;
                    // Detaching first drops any tracking of this instance, and Update then
                    // attaches it with every property marked modified, so all columns, including
                    // IsValid and ImageUrl, are written from the passed object.
                    _context.Entry<Testimonials>(testimonial).State = EntityState.Detached;
                    _context.Update<Testimonials>(testimonial);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Testimonial");
                        // The reload matches the instance the context now tracks, so Data reflects
                        // the values just saved.
                        ResponseMessage.Data = JsonConvert.SerializeObject(_context.Testimonials.Where(p => p.TestimonialId == testimonial.TestimonialId).FirstOrDefault());
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Testimonial");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Testimonial");
                }

            }
            return JsonConvert.SerializeObject(ResponseMessage);


        }

        /// <summary>
        /// Returns one page of valid testimonials whose Name contains the search text, serialized
        /// with loop handling, plus the count of all matches before paging.
        /// </summary>
        public async Task<Tuple<string, int>> GetTestimonialData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                // An empty or whitespace OrderBy falls back to ModifiedDate, sorted by OrderDir,
                // which defaults to descending.
                if (string.IsNullOrWhiteSpace(OrderBy))
                {
                    OrderBy = "ModifiedDate";
                }

                if (string.IsNullOrWhiteSpace(SearchText))
                {
                    SearchText = string.Empty;
                }
                int TotalCount = 0;

                // After the step above this is true unless SearchText is the literal text "null";
                // in that case each name is compared with itself, so every valid row matches, just
                // as an empty search text matches every row.
                var hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // The count uses the same filter as the page query below, so TotalCount is the
                // number of matches across all pages.
                TotalCount = await _context.Testimonials.Where(p => p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower()) && p.IsValid == true).CountAsync();


                // OrderBy here takes the property name and direction as strings; Skip uses
                // (PageNumber - 1) * PageSize, so PageNumber 3 with PageSize 10 skips 20 rows and
                // takes the next 10.
                var testimonials = await _context.Testimonials.Where(p => p.IsValid == true && p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower())).AsQueryable().OrderBy(OrderBy, OrderDir).Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync();
                return new Tuple<string, int>(APUtility.Extensions.SerializeObjectExtensions.SerializeObjectWithLoopHandling(testimonials), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Like GetTestimonialById but with a tracking query, and its not-found message names the
        /// type as Client Testimonial; it also does not filter on IsValid.
        /// </summary>
        public async Task<string> GetDataById(long TestimonialId)
        {
            try
            {
                var result = await _context.Testimonials.Where(p => p.TestimonialId == TestimonialId).FirstOrDefaultAsync();
                if (result != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(result);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Client Testimonial");
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception er)
            {
                throw er;
            }
        }
    }
}
