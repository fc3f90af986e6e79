/*
 * Declares one contract for categories, types, courts, tags, sections, notices, notifications,
 * case records, blogs, coupons, banners, guides, designations and sub-admin profiles. Most members
 * are asynchronous and return entities, lists, bool results or int counts. Several list members
 * have a count partner that takes the same filters without the paging pair: notices,
 * notifications, blogs, case records, coupons, banners and guides. A second family returns a
 * string, or a Tuple of string and int, and leads with a shared SearchText, PageNumber, PageSize,
 * OrderBy and OrderDir set. The Case List and Admin Case Law groups are synchronous.
 */
using TalvoNor.DatabaseModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static TalvoNor.DatabaseModels.DbEnums;
using TalvoNor.ViewModels;

namespace DalvoVik.Legal
{
    /// <summary>
    /// Groups unrelated areas under one interface, so an implementation must supply every member
    /// even if a caller uses one group.
    /// </summary>
    public interface ILegalModelFactory
    {
        Task<List<LegalMenuBindings>> GetLegalMenuBindingsAsync();
        Task<List<LegalType>> GetLegalTypesListAsync();
        Task<List<LegalTag>> GetLegalTagsListAsync();
        Task<LegalMenuBindings> GetLegalMenuBindingsByIDAsync(long? id);
        // Legal Sub Category
        Task<List<LegalMenuBindings>> GetListOfLegalMenuBindingsByIDAsync(long id);
        /// <summary>
        /// The four notification category members form a chain by parameter name: the top level
        /// takes no id and each lower level takes the id from the level above.
        /// </summary>
        Task<List<LegalCategory>> GetAllSubSubSubCategoryForNotificationAsync(long subsubCategoryId);
        Task<List<LegalCategory>> GetAllSubSubCategoryForNotificationAsync(long SubcategoryId);
        Task<List<LegalCategory>> GetAllSubCategoryForNotificationAsync(long CategoryId);
        Task<List<LegalCategory>> GetAllLegalCategoryForNotificationAsync();
        Task<List<LegalCategory>> GetAllLegalCategoryAsync();
        Task<LegalCategory> GetLegalCategoryByIDAsync(long? id);
        Task<LegalCategory> FindCategoryByIDAsync(long? id);
        Task<bool> DeleteLegalCategoryAsync(LegalCategory legalCategory);
        /// <summary>
        /// Returns Task&lt;bool&gt; despite the missing Async suffix, so the result must be awaited
        /// before it is read.
        /// </summary>
        Task<bool> IsLegalCategoryExists(long id);
        /// <summary>
        /// Awaitable like its neighbours, though its name has no Async suffix.
        /// </summary>
        Task<bool> UpdateLegalCategory(LegalCategory legalCategory);
        /// <summary>
        /// Also returns a Task, so an unawaited call gives no bool.
        /// </summary>
        Task<bool> Create(LegalCategory legalCategory);

        // Legal Types
        Task<List<LegalType>> GetAllLegalTypeAsync();
        Task<LegalType> GetLegalTypeByID(long? id);
        Task<LegalType> FindTypeByID(long? id);
        Task<bool> DeleteTypeAsync(LegalType legalType);
        Task<bool> UpdateLegalTypeAsync(LegalType legalType);
        /// <summary>
        /// Returns a list, not a single LegalType, even though it takes one nullable id.
        /// </summary>
        Task<List<LegalType>> GetTypeNameOrIDAsync(long? id);
        /// <summary>
        /// Takes the new type together with an int array of field ids. SaveFieldTypeMappingsAsync
        /// below takes those same two kinds of id one pair at a time.
        /// </summary>
        Task<bool> CreateLegalTypesAsync(LegalType legalType, int[] SelectedFields);
        /// <summary>
        /// Takes typeId first and fieldId second, the reverse of SaveFieldTypeMappingsAsync. An int
        /// type id put in the wrong slot still compiles, because an int converts to long.
        /// </summary>
        Task<FieldTypeMapping> GetMappedFieldsAsync(long typeId, int fieldId);
        Task<bool> SaveFieldTypeMappingsAsync(int fieldId, long typeId);
        Task<bool> RemoveFieldTypeMappingsAsync(FieldTypeMapping mappedFields);
        /// <summary>
        /// Returns bool despite the Get prefix, and takes an int Id where type ids elsewhere are
        /// long.
        /// </summary>
        Task<bool> GetFieldTypeMappingsAsync(int Id, int FieldID);
        Task<bool> IsLegalTypeExistsAsync(long id);

        //Court
        Task<List<LegalCourt>> GetListOfAllLegalCourtAsync();
        Task<LegalCourt> FindLegalCourtByIDAsync(long? Id);
        Task<bool> UpdateLegalCourtsAsync(LegalCourt legalcourt);
        Task<LegalCourt> GetLegalCourtByIDAsync(long? id);
        /// <summary>
        /// Deletes by nullable id, while the category, type and section deletes take the entity and
        /// the tag delete takes a non-nullable id.
        /// </summary>
        Task<bool> DeleteLegalCourt(long? id);
        Task<bool> IsLegalCourtExistsAsync(long? id);
        Task<bool> CreateLegalCourtAsync(LegalCourt legalcourt);

        //Tags
        Task<List<LegalTag>> GetListOfAllLegalTagsAsync();
        Task<LegalTag> FindLegalTagByIDAsync(long? Id);
        Task<bool> UpdateLegalTagAsync(LegalTag tag);
        Task<LegalTag> GetLegalTagByIDAsync(long? Id);
        Task<bool> DeleteLegalTagAsync(long id);
        Task<bool> CreateLegalTagsAsync(LegalTag tag);
        Task<bool> IsLegalTagExists(long id);
        Task<List<LegalTag>> GetLegalTagsByCategoryIDAsync(long CategoryID);

        // Sections
        Task<List<LegalSection>> GetListOfAllLegalSectionAsync();
        Task<LegalSection> FindLegalSectionByIDAsync(long? id);
        Task<bool> UpdateLegalSectionAsync(LegalSection legalSection);
        Task<LegalSection> GetLegalSectionByIDAsync(long? Id);
        Task<bool> DeleteLegalSectionAsync(LegalSection legalSection);
        Task<bool> CreateLegalSectionAsync(LegalSection legalSection);
        Task<bool> IsLegalSectionExists(long id);
        //Sections-Legal Notice Mapping
        Task<List<LegalSection>> GetValidLegalSectionListAsync();
        Task<List<LegalSectionMapping>> GetLegalSectionMappingByNoticeID(long noticeID);
        /// <summary>
        /// The name lists notice before section, but the parameters take sectionId first. Both are
        /// long, so swapped arguments compile without error.
        /// </summary>
        Task<LegalSectionMapping> GetLegalSectionMappingByNoticeIDANDSectionID(long sectionId, long noticeId);
        /// <summary>
        /// Uses the same sectionId-then-noticeId order as the lookup above.
        /// </summary>
        Task<bool> UpdateLegalSectionMappingAsync(long sectionId, long noticeId);
        /// <summary>
        /// Takes the mapping object rather than the two ids, so a caller holding only ids would
        /// first fetch it with GetLegalSectionMappingByNoticeIDANDSectionID.
        /// </summary>
        Task<bool> RemoveLegalSectionMappingAsync(LegalSectionMapping legalSectionMapping);

        // Legal Notice
        Task<bool> SaveLegalNoticeStatusAsync(LegalNotice legalNotice);
        Task<LegalNotice> GetLegalNoticeByIDAsync(long? id);
        Task<List<FieldTypeMapping>> GetFieldTypeMappingListAsync(long typeID);
        /// <summary>
        /// Yields only the tag ids as longs, unlike GetLegalNoticeTagsMappingsListAsync, which
        /// yields full mapping objects.
        /// </summary>
        Task<List<long>> GetLegalNoticeTagsMappingsByNoticeIDAsync(long? id);
        Task<List<LegalNoticeTagsMapping>> GetLegalNoticeTagsMappingsListAsync();
        Task<LegalNotice> FindLegalNoticeByIDAsync(long id);
        Task<bool> UpdateNoticeAsync(LegalNotice legalnotice);
        /// <summary>
        /// Returns a bare Task with no result, and takes both the existing mappings and the
        /// incoming ones.
        /// </summary>
        Task RemoveExistingMappingTags(List<LegalNoticeTagsMapping> existingMappingTags, List<LegalNoticeTagsMapping> legalTags);
        /// <summary>
        /// Takes the Tags type, not the LegalTag type used by the tag group above.
        /// </summary>
        Task<bool> AddTags(Tags tag);
        /// <summary>
        /// Puts registrationID first and the two paging ints last. GetValidLegalNoticeCount below
        /// takes the same six leading filters without those two ints.
        /// </summary>
        Task<List<LegalNotice>> GetValidLegalNoticeListByCreatedBy(long registrationID, int status, string _Roles, int RegistrationType, int LegalCategory, int LegalTypes, int PageNumber, int PageSize);
        Task<int> GetValidLegalNoticeCount(long registrationID, int status, string _Roles, int RegistrationType, int LegalCategory, int LegalTypes);

        // Notification Services
        Task<Notification> FindNotificationByIDAsync(long id);
        Task<Notification> GetNotificationWithRegistartion(long Id);
        Task<bool> DeleteNotificationAsync(Notification _Notification);
        /// <summary>
        /// Takes blogStatus, _Roles and registrationID in the same order as CountNotificationAsync,
        /// and returns a NotificationDetailsFactory instead of a list.
        /// </summary>
        Task<NotificationDetailsFactory> GetAllNotificationAsync(int blogStatus, string _Roles, long registrationID);
        Task<bool> SaveNotificationAsync(Notification _Notification);
        Task<bool> SaveNotificationListAsync(List<Notification> _Notification);
        Task<bool> UpdateNotificationAsync(Notification _Notification);
        Task<int> CountNotificationAsync(int Status, string _Roles, long registrationID);


        // Cases Management
        Task<bool> SaveCasesManagementListAsync(List<CasesManagement> _CasesManagement);
        Task<CasesManagement> FindCasesManagementByIDAsync(long id);
        /// <summary>
        /// Pages with skip and pagesize, not the PageNumber and PageSize pair used by the search
        /// members.
        /// </summary>
        Task<List<CasesManagement>> GetAllCasesManagementListAsync(int skip, int pagesize);
        /// <summary>
        /// Synchronous, unlike the rest of this group.
        /// </summary>
        caselawfrontendbind GetAllCaseManagementList();
        /// <summary>
        /// Takes seven related-data values as plain strings beside the entity; the signature does
        /// not fix their format. UpdateCasesManagement takes the same list.
        /// </summary>
        Task<bool> SaveCasesManagementAsync(CasesManagement _CasesManagement, string PartyData, string JudgeData, string CounselData, string RespondentData, string LinkedCases, string LinkedNotification, string LinkedNews,long registrationID);

        Task<bool> UpdateCasesManagementAsync(CasesManagement _CasesManagement);
        /// <summary>
        /// Returns Task&lt;bool&gt; despite the missing Async suffix. It differs from
        /// UpdateCasesManagementAsync above only by the seven strings and registrationID.
        /// </summary>
        Task<bool> UpdateCasesManagement(CasesManagement _CasesManagement, string PartyData, string JudgeData, string CounselData, string RespondentData, string LinkedCases, string LinkedNotification, string LinkedNews, long registrationID);
        /// <summary>
        /// Takes registrationID along with the record, unlike the other delete members in this
        /// interface.
        /// </summary>
        Task<bool> DeleteCasesManagementAsync(CasesManagement _CasesManagement, long registrationID);
        Task<int> CountCasesManagementAsync();

        // Blog Services
        Task<bool> SaveBlogAsync(Blog _blog);
        /// <summary>
        /// Takes the same four filters in the same order as GetBlogListAsync.
        /// </summary>
        Task<int> CountBlogAsync(int BlogType, int Status, string roles, long registrationID);
        Task<BlogsDetailsFactory> GetBlogListAsync(int BlogType, int Status, string roles, long registrationID);
        /// <summary>
        /// Adds the shared search, page and sort parameters in front of the four blog filters and
        /// returns a string paired with an int.
        /// </summary>
        Task<Tuple<string, int>> GetBlogData(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, int BlogType, int Status, string roles, long registrationID);
        Task<Blog> FindBlogByIDAsync(long Id);
        Task<Blog> GetBlogWithRegistartion(long Id);

        Task<bool> UpdateBlogsAsync(Blog _Blog);
        Task<bool> SaveBlockRejectHistoryAsync(BlogRejectHistories _BlogRejectHistories);
        Task<Registration> FindRegistrationByIDAsync(long Id);

        // DiscountCoupons Services
        Task<List<DiscountCoupons>> GetAllDiscountCouponsListAsync(int skip, int pagesize);
        Task<int> CountDiscountCouponsAsync();
        Task<bool> SaveDiscountCouponsAsync(DiscountCoupons _DiscountCoupons);
        Task<DiscountCoupons> FindDiscountCouponsByIDAsync(long id);
        Task<bool> UpdateDiscountCouponsAsync(DiscountCoupons _DiscountCoupons);
        Task<bool> DeleteDiscountCouponsAsync(DiscountCoupons _DiscountCoupons);

        // AddBanner Services
        Task<List<AddBanner>> GetAllAddBannerListAsync(int skip, int pagesize);
        Task<int> CountBannerAsync();
        Task<bool> SaveBannerAsync(AddBanner _AddBanner);
        Task<AddBanner> FindAddBannerByIDAsync(long id);
        Task<bool> UpdateAddBannerAsync(AddBanner _AddBanner);
        Task<bool> DeleteAddBannerAsync(AddBanner _AddBanner);

        //Guide Services
        Task<bool> SaveGuideAsync(Guides _guide);
        Task<List<Guides>> GetAllGuideListAsync(int skip, int pagesize);
        Task<int> CountGuideAsync();
        Task<Guides> FindGuideByIDAsync(long id);
        Task<bool> UpdateGuideAsync(Guides _guide);
        Task<bool> DeleteGuideAsync(Guides _guide);

        //Designation Services
        Task<List<Designation>> GetDesignationAsync();


        // Subadmin
        Task<string> GetUniqueNumber();
        /// <summary>
        /// Returns a Tuple whose bool comes with a RegistrationEmailSendModel. Its parameter type
        /// comes from the LorvaDor.Models namespace, not TalvoNor.
        /// </summary>
        Task<Tuple<bool, RegistrationEmailSendModel>> SaveAdminAsync(LorvaDor.Models.SubAdmin subAdmin);
        Task<List<Registration>> GetRegistrationsSubAdminListAsync();
        Task<SubAdminProfile> GetSubAdminProfileAsync(long id);
        /// <summary>
        /// Takes both the profile and its Registration, so a caller supplies the two objects
        /// together.
        /// </summary>
        Task<bool> UpdateSubAdminAsync(SubAdminProfile subadminProfile, Registration registration);
        Task<bool> SubAdminExists(long id);

        /// <summary>
        /// Extends the shared five search parameters with Role, RegistrationId and Status.
        /// GetCaseLawDataForFrontend below takes only the five.
        /// </summary>
        Task<Tuple<string, int>> GetCaseLawDataForPortal(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId,int Status);
        Task<Tuple<string, int>> GetCaseLawDataForFrontend(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        Task<string> GetCaseLawDataListBySearch(string SearchText);
        Task<string> GetNotificationDataListBySearch(string SearchText);
        Task<Tuple<string, int>> GetNotificationForAdmin(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, string Role, long RegistrationId, int Status);
        Task<Tuple<string, int>> GetNewsFeedsForFrontend(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        Task<Tuple<string, int>> GetAllLegalCategoryList(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);
        Task<Tuple<string, int>> GetNotificationForFrontend(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir, int Status);
        /// <summary>
        /// The only by-Url lookup here that also takes a RegistrationId.
        /// </summary>
        Task<string> GetDetailByUrl(string Url, long RegistrationId);
        Task<string> GetNotificationDetailByUrl(string Url);
        Task<string> GetNewsFeedsByUrl(string Url);

        //Case List 
        string ListOfCaseLaw();
        string CaseLawDetailById(long CaseID);
        string ListOfIndustry();
        string ListOfIndustryandSubIndusty();
        string CaseLawListByIndustryId(long IndustryId);
        string CaseLawListByCategoryId(long CategoryId);
        string ListOfIndustryByParentId(long IndustryId);
        string IndustryDetailById(long IndustryId);
        //Admin Case Law

        string ListOfCaseCategory();
        string ListOfCaseCategoryParentId(long CategoryId);
        string CaseCategoryDetailById(long CategoryId);
        /// <summary>
        /// Takes and returns lists of the fully qualified TalvoNor.DatabaseModels.Industry type.
        /// </summary>
        List<TalvoNor.DatabaseModels.Industry> ProcessIndustryData(List<TalvoNor.DatabaseModels.Industry> industries);
        /// <summary>
        /// Takes the same list type as ProcessIndustryData plus a userId, and returns a string.
        /// </summary>
        string IndustryData(List<TalvoNor.DatabaseModels.Industry> industries, long userId);

        /// <summary>
        /// The first five drop-down members each have a counterpart below with "list" in its name
        /// and an identical signature; the judge, party and counsel pairs all take a CaseID.
        /// </summary>
        Task<List<Judge>> JudgeDropDown(long CaseID);
        Task<List<Party>> PartyDropDown(long CaseID);
        Task<List<Counsel>> CounselNameDropDown(long CaseID);
        Task<List<States>> StateDropDown();
        Task<List<LegalCourt>> CourtNameDropDown();
        Task<List<Judge>> JudgelistDropDown(long CaseID);
        Task<List<Party>> PartylistDropDown(long CaseID);
        Task<List<Counsel>> CounselNamelistDropDown(long CaseID);
        Task<List<States>> StatelistDropDown();
        Task<List<LegalCourt>> CourtNamelistDropDown();
        


    }
}
