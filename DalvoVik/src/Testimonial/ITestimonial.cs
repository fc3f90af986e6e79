/*
 * Declares testimonial upkeep: asynchronous add, update and reads, synchronous delete and list, a
 * paged query returning a string with an int, and MapFileUrl to link a file URL to a testimonial
 * id.
 */
using TalvoNor.ViewModels;
using System;
using System.Threading.Tasks;
using static TalvoNor.DatabaseModels.DbEnums;

namespace DalvoVik.Testimonial
{
    public interface ITestimonial
    {
        Task<string> AddTestimonial(TalvoNor.DatabaseModels.Testimonials testimonial, long LoginUserId);
        Task<string> UpdateTestimonial(TalvoNor.DatabaseModels.Testimonials testimonial, long LoginUserId);
        Task<string> GetDataById(long TestimonialId);
        Task<string> GetTestimonialById(long TestimonialId);
        string DeleteTestimonial(long LoginUserID, long TestimonialId);
        string ListOfTestimonial();
        /// <summary>
        /// Returns void, unlike the string-returning members.
        /// </summary>
        void MapFileUrl(long TestimonialId, string FileUrl);
        Task<Tuple<string, int>> GetTestimonialData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
    }
}
