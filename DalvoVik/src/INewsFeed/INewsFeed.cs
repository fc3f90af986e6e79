/*
 * Declares the news feed contract: listings, paged searches filtered by role, registration and
 * status, creation and updates carrying the acting user's id, status changes, and lookup and
 * deletion by a long id.
 */
namespace DalvoVik.INewsFeed
{
    using TalvoNor;
    using TalvoNor.DatabaseModels;
    using System;
    using System.Threading.Tasks;

    public interface INewsFeed
    {
        string ListOfNewsFeeds();
        string ListOfNewsFeeds(long RegistrationId);
        Task<Tuple<string, int>> GetNewsData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId, int Status);
        Task<Tuple<string, int>> GetNewsDataByUserId(long RegistrationId, string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        string AddNewsFeed(NewsFeeds news, string TagIdMapping, long LoginUserID);
        Task<string> GetNewsDataListBySearch(string SearchText);

        /// <summary>
        /// Unlike UpdateNewsFeedData, this update also receives the tag mapping string.
        /// </summary>
        Task<string> UpdateNewsFeed(NewsFeeds news, string TagIdMapping, long LoginUserID);

        Task<string> UpdateNewsFeedData(NewsFeeds news, long LoginUserID);

        /// <summary>
        /// Receives only the entity, with no acting user id.
        /// </summary>
        Task<string> UpdateNewsStatus(NewsFeeds news);
        string GetNewsFeedById(long NewsId);
        string DeleteNewsFeed(long LoginUserID, long NewsId);
    }
}
