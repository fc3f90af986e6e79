/*
 * Declares news-feed category upkeep through synchronous string-returning members. Add, update and
 * delete take LoginUserID. Only the paged query GetCategroryData is asynchronous.
 */
using System;
using System.Threading.Tasks;
using TalvoNor.ViewModels;
using static TalvoNor.DatabaseModels.DbEnums;

namespace DalvoVik.NewsCategory
{
    public interface INewsCategory
    {
        string ListOfCategory();
        string AddCategory(TalvoNor.DatabaseModels.NewsFeedsCategory category, long LoginUserID);
        string GetCategoryById(long CategoryId);
        Task<Tuple<string, int>> GetCategroryData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        string UpdateCategory(TalvoNor.DatabaseModels.NewsFeedsCategory category, long LoginUserID);
        /// <summary>
        /// LoginUserID comes before CategoryId, and both are long, so swapped arguments still
        /// compile.
        /// </summary>
        string DeleteCategory(long LoginUserID, long CategoryId);
        string GetCategoryByParentId(long ParentId);
    }
}
