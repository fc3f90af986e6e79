/*
 * Declares the case-type contract: add and update take the entity plus the acting user's id,
 * lookup and deletion use an int id, and the paged search returns a string with an int.
 */
using TalvoNor;
using TalvoNor.DatabaseModels;
using System;
using System.Threading.Tasks;

namespace DalvoVik.CaseTypes
{
    public interface ICaseTypes
    {
        Task<string> AddCaseTypes(TalvoNor.DatabaseModels.CaseTypes CaseTypes, long LoginUserId);
        Task<string> UpdateCaseTypes(TalvoNor.DatabaseModels.CaseTypes CaseTypes, long LoginUserId);
        Task<string> GetDataById(int CaseTypesId);
        Task<string> GetCaseTypesById(int CaseTypesId);
        string DeleteCaseTypes(long LoginUserID, int CaseTypesId);
        string ListOfCaseTypes();
        Task<Tuple<string, int>> GetCaseTypesData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);

    }
}
