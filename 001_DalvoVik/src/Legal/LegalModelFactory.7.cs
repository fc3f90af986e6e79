using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalvoNor.DatabaseModels;
using TalvoNor.ViewModels;

namespace DalvoVik.Legal
{
    public partial class LegalModelFactory
    {
        public Task<Tuple<string, int>> GetCaseLawDataForPortal(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId,int Status) => throw new NotImplementedException();
        public Task<Tuple<string, int>> GetCaseLawDataForFrontend(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir) => throw new NotImplementedException();
        public Task<string> GetCaseLawDataListBySearch(string SearchText) => throw new NotImplementedException();
        public Task<string> GetNotificationDataListBySearch(string SearchText) => throw new NotImplementedException();
        public Task<Tuple<string, int>> GetNewsFeedsForFrontend(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir) => throw new NotImplementedException();
        public Task<Tuple<string, int>> GetAllLegalCategoryList(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir) => throw new NotImplementedException();
        public Task<Tuple<string, int>> GetNotificationForFrontend(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, int Status) => throw new NotImplementedException();
        public Task<string> GetDetailByUrl(string Url, long RegistrationId) => throw new NotImplementedException();
        public Task<string> GetNotificationDetailByUrl(string Url) => throw new NotImplementedException();
        public Task<string> GetNewsFeedsByUrl(string Url) => throw new NotImplementedException();
        public string ListOfCaseLaw() => throw new NotImplementedException();
        public string CaseLawDetailById(long CaseID) => throw new NotImplementedException();
        public string CaseLawListByIndustryId(long IndustryId) => throw new NotImplementedException();
        public string CaseLawListByCategoryId(long CategoryId) => throw new NotImplementedException();
    }
}
