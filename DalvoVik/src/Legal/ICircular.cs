/*
 * Declares operations for circulars: walking legal categories down four levels, where each level
 * below the top is queried by its parent's id, listing courts, find, save, update and delete with
 * success flags, a count scoped by status, role and registration, and a paged admin search
 * returning a string with an int.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using TalvoNor.DatabaseModels;

namespace DalvoVik.Legal
{
    public interface ICircular
    {
        Task<List<LegalCategory>> GetAllSubSubSubCategoryForCircularAsync(long subsubCategoryId);
        Task<List<LegalCategory>> GetAllSubSubCategoryForCircularAsync(long SubcategoryId);
        Task<List<LegalCategory>> GetAllSubCategoryForCircularAsync(long CategoryId);
        Task<List<LegalCategory>> GetAllLegalCategoryForCircularAsync();
        Task<List<LegalCourt>> GetListOfAllLegalCourtAsync();
        Task<Circular> FindCircularByIDAsync(long id);
        Task<Circular> GetCircularWithRegistartion(long Id);
        Task<bool> DeleteCircularAsync(Circular _Circular);
        Task<bool> SaveCircularAsync(Circular _Circular);
        /// <summary>
        /// Batch counterpart of SaveCircularAsync, taking a whole list in one call.
        /// </summary>
        Task<bool> SaveCircularListAsync(List<Circular> _Circular);
        Task<bool> UpdateCircularAsync(Circular _Circular);
        Task<int> CountCircularAsync(int Status, string _Roles, long registrationID);
        Task<Tuple<string, int>> GetCircularForAdmin(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId, int Status);
    }
}
