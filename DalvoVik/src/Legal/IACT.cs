/*
 * Declares operations for acts: walking legal categories down four levels, where each level below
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
    public interface IACT
    {
        Task<List<LegalCategory>> GetAllSubSubSubCategoryForACTAsync(long subsubCategoryId);
        Task<List<LegalCategory>> GetAllSubSubCategoryForACTAsync(long SubcategoryId);
        Task<List<LegalCategory>> GetAllSubCategoryForACTAsync(long CategoryId);
        Task<List<LegalCategory>> GetAllLegalCategoryForACTAsync();
        Task<List<LegalCourt>> GetListOfAllLegalCourtAsync();
        Task<ACT> FindACTByIDAsync(long id);
        Task<ACT> GetACTWithRegistartion(long Id);
        Task<bool> DeleteACTAsync(ACT _ACT);
        Task<bool> SaveACTAsync(ACT _ACT);
        /// <summary>
        /// Batch counterpart of SaveACTAsync, taking a whole list in one call.
        /// </summary>
        Task<bool> SaveACTListAsync(List<ACT> _ACT);
        Task<bool> UpdateACTAsync(ACT _ACT);
        Task<int> CountACTAsync(int Status, string _Roles, long registrationID);
        Task<Tuple<string, int>> GetACTForAdmin(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId, int Status);
        string ListOfChapterHeadingId(int ChapterNumberId);
    }
}
