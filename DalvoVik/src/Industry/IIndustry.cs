/*
 * Declares industry and category operations: add, update and delete carrying the acting user's id,
 * lookups by id or parent id, synchronous listings beside asynchronous ones, and per-user
 * industry, category and profile queries.
 */
namespace DalvoVik.Industry
{
    using TalvoNor;
    using TalvoNor.DatabaseModels;
    using System.Threading.Tasks;

    public interface IIndustry
    {
        string AddIndustry(TalvoNor.DatabaseModels.Industry Industry, long LoginUserID);
        string UpdateIndustry(TalvoNor.DatabaseModels.Industry Industry, long LoginUserID);
        string GetIndustryById(long IndustryId);
        string GetAllIndustryformultiselect();
        string GetIndustryByParentId(long ParentId);
        string GetAllIndustryId(long Id);
        string DeleteIndustry(long LoginUserID, long IndustryId);
        string ListOfIndustry();
        Task<string> IndustriesList();
        /// <summary>
        /// Per-user selections are keyed by a long user id.
        /// </summary>
        Task<string> selectIndustriesByUser(long userID);
        Task<string> CategoriesList();
        Task<string> selectCategoryByUser(long userID);
        string ProfileTypeByEnum();
        string UserProfileById(long userId);
    }
}
