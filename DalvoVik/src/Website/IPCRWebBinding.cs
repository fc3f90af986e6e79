/*
 * Declares website calls for a registration: bookmarks, paged case and item queries, a contact
 * submission, file URL mapping and feed listings. Every member except MapFileUrl is asynchronous
 * and returns a string or a Tuple of string and int.
 */
using System.Threading.Tasks;
using TalvoNor.DatabaseModels;
using System;
using System.Collections.Generic;
using static TalvoNor.DatabaseModels.DbEnums;

namespace DalvoVik.Website
{
    public interface IPCRWebBinding
    {
        Task<string> SaveBookmark(long ReportId, long RegID);
        /// <summary>
        /// Adds an int type to the plain SaveBookmark inputs. GetBookmarkForApplication reads back
        /// with a type as well.
        /// </summary>
        Task<string> SaveBookmarkForApplication(long FeedId, long RegID, int type);
        Task<string> GetMyBookmarkData(long RegistrationId);
        Task<Tuple<string, int>> GetcaseData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        Task<Tuple<string, int>> GetItemData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        Task<string> contactdata(Contactus data);
        void MapFileUrl(long UserId, List<Tuple<string, string>> FileUrlData);
        Task<string> GetBookmarkDataByUserId(long RegistrationId);
        Task<string> GetBookmarkForApplication(long RegistrationId,int type);
        Task<string> GetBookmarkListByUserId(long RegistrationId);
        /// <summary>
        /// The feed lists take PageNumber, PageSize and SearchText with search last, unlike the
        /// grid queries, which lead with SearchText.
        /// </summary>
        Task<string> HomePageItemList(long registrationId, int PageNumber, int PageSize, string SearchText);
        Task<string> MyFeedItemList(long registrationId, int PageNumber, int PageSize, string SearchText);
        Task<string> IndustryWiseItemList(long RegistrationId, long IndustryId, int PageNumber, int PageSize, string SearchText);
    }
}
