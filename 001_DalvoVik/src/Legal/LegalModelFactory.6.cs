using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalvoNor.DatabaseModels;
using TalvoNor.ViewModels;

namespace DalvoVik.Legal
{
    public partial class LegalModelFactory
    {
        public Task<int> CountDiscountCouponsAsync() => throw new NotImplementedException();
        public Task<bool> SaveDiscountCouponsAsync(DiscountCoupons _DiscountCoupons) => throw new NotImplementedException();
        public Task<DiscountCoupons> FindDiscountCouponsByIDAsync(long id) => throw new NotImplementedException();
        public Task<bool> UpdateDiscountCouponsAsync(DiscountCoupons _DiscountCoupons) => throw new NotImplementedException();
        public Task<bool> DeleteDiscountCouponsAsync(DiscountCoupons _DiscountCoupons) => throw new NotImplementedException();
        public Task<List<AddBanner>> GetAllAddBannerListAsync(int skip, int pagesize) => throw new NotImplementedException();
        public Task<int> CountBannerAsync() => throw new NotImplementedException();
        public Task<bool> SaveBannerAsync(AddBanner _AddBanner) => throw new NotImplementedException();
        public Task<AddBanner> FindAddBannerByIDAsync(long id) => throw new NotImplementedException();
        public Task<bool> UpdateAddBannerAsync(AddBanner _AddBanner) => throw new NotImplementedException();
        public Task<bool> DeleteAddBannerAsync(AddBanner _AddBanner) => throw new NotImplementedException();
        public Task<bool> SaveGuideAsync(Guides _guide) => throw new NotImplementedException();
        public Task<List<Guides>> GetAllGuideListAsync(int skip, int pagesize) => throw new NotImplementedException();
        public Task<int> CountGuideAsync() => throw new NotImplementedException();
        public Task<Guides> FindGuideByIDAsync(long id) => throw new NotImplementedException();
        public Task<bool> UpdateGuideAsync(Guides _guide) => throw new NotImplementedException();
        public Task<bool> DeleteGuideAsync(Guides _guide) => throw new NotImplementedException();
        public Task<List<Designation>> GetDesignationAsync() => throw new NotImplementedException();
        public Task<string> GetUniqueNumber() => throw new NotImplementedException();
        public Task<Tuple<bool, RegistrationEmailSendModel>> SaveAdminAsync(LorvaDor.Models.SubAdmin subAdmin) => throw new NotImplementedException();
        public Task<List<Registration>> GetRegistrationsSubAdminListAsync() => throw new NotImplementedException();
        public Task<SubAdminProfile> GetSubAdminProfileAsync(long id) => throw new NotImplementedException();
        public Task<bool> UpdateSubAdminAsync(SubAdminProfile subadminProfile, Registration registration) => throw new NotImplementedException();
        public Task<bool> SubAdminExists(long id) => throw new NotImplementedException();
        public string ListOfIndustryByParentId(long IndustryId) => throw new NotImplementedException();
        public string IndustryDetailById(long IndustryId) => throw new NotImplementedException();
        public string ListOfCaseCategory() => throw new NotImplementedException();
        public string ListOfCaseCategoryParentId(long CategoryId) => throw new NotImplementedException();
        public string CaseCategoryDetailById(long CategoryId) => throw new NotImplementedException();
        public List<TalvoNor.DatabaseModels.Industry> ProcessIndustryData(List<TalvoNor.DatabaseModels.Industry> industries) => throw new NotImplementedException();
        public string IndustryData(List<TalvoNor.DatabaseModels.Industry> industries, long userId) => throw new NotImplementedException();
        public Task<List<Judge>> JudgeDropDown(long CaseID) => throw new NotImplementedException();
        public Task<List<Party>> PartyDropDown(long CaseID) => throw new NotImplementedException();
        public Task<List<Counsel>> CounselNameDropDown(long CaseID) => throw new NotImplementedException();
        public Task<List<States>> StateDropDown() => throw new NotImplementedException();
        public Task<List<LegalCourt>> CourtNameDropDown() => throw new NotImplementedException();
        public Task<List<Judge>> JudgelistDropDown(long CaseID) => throw new NotImplementedException();
        public Task<List<Party>> PartylistDropDown(long CaseID) => throw new NotImplementedException();
        public Task<List<Counsel>> CounselNamelistDropDown(long CaseID) => throw new NotImplementedException();
        public Task<List<States>> StatelistDropDown() => throw new NotImplementedException();
        public Task<List<LegalCourt>> CourtNamelistDropDown() => throw new NotImplementedException();
        public string ListOfIndustry() => throw new NotImplementedException();
        public string ListOfIndustryandSubIndusty() => throw new NotImplementedException();
    }
}
