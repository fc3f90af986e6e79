/*
 * Declares news-feed tag upkeep plus per-registration interest links. All members return strings
 * except the asynchronous paged query, which returns a string paired with an int.
 */
using TalvoNor.DatabaseModels;
using TalvoNor.ViewModels;
using System;
using System.Threading.Tasks;
using static TalvoNor.DatabaseModels.DbEnums;

namespace DalvoVik.NewsTags
{
    public interface INewsTags
    {
        string ListOfTags();
        /// <summary>
        /// Overload that narrows the list to a RegistrationId.
        /// </summary>
        string ListOfTags(long RegistrationId);
        string AddTag(TalvoNor.DatabaseModels.NewsFeedsTag tags, long LoginUserID);
        Task<Tuple<string, int>> GetTagsData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        string GetTagById(long TagId);
        string UpdateTag(TalvoNor.DatabaseModels.NewsFeedsTag tags, long LoginUserID);
        string DeleteTag(long LoginUserID, long TagId);
        /// <summary>
        /// Links a registration to a tag by the two long ids.
        /// </summary>
        string ManageInterest(long RegistrationId, long TagId);
    }
}
