/*
 * Declares operations for forms: walking legal categories down four levels, where each level below
 * the top is queried by its parent's id, listing courts, find, save, update and delete with
 * success flags, a count scoped by status, role and registration, and a paged admin search
 * returning a string with an int.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using TalvoNor.DatabaseModels;
using TalvoNor;

namespace DalvoVik.Legal
{
    public interface IForms
    {
        Task<List<LegalCategory>> GetAllSubSubSubCategoryForFormsAsync(long subsubCategoryId);
        Task<List<LegalCategory>> GetAllSubSubCategoryForFormsAsync(long SubcategoryId);
        Task<List<LegalCategory>> GetAllSubCategoryForFormsAsync(long CategoryId);
        Task<List<LegalCategory>> GetAllLegalCategoryForFormsAsync();
        Task<List<LegalCourt>> GetListOfAllLegalCourtAsync();
        Task<Forms> FindFormsByIDAsync(long id);
        Task<Forms> GetFormsWithRegistartion(long Id);
        Task<bool> DeleteFormsAsync(Forms _Forms);
        Task<bool> SaveFormsAsync(Forms _Forms);
        /// <summary>
        /// Batch counterpart of SaveFormsAsync, taking a whole list in one call.
        /// </summary>
        Task<bool> SaveFormsListAsync(List<Forms> _Forms);
        Task<bool> UpdateFormsAsync(Forms _Forms);
        Task<int> CountFormsAsync(int Status, string _Roles, long registrationID);
        Task<Tuple<string, int>> GetFormsForAdmin(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId, int Status);
    }
}
