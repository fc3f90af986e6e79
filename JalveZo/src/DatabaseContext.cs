/*
 * Maps the application's entity classes to the database through Entity Framework Core and wraps
 * three feed stored procedures and one bookmark stored procedure. The context is built from
 * injected options, OnModelCreating marks the two feed-card types as keyless so EF can read them
 * from a view or from procedure output, and each Call method builds an interpolated EXEC statement
 * and returns the rows as a list. The three feed methods share one pattern: an empty search
 * becomes a literal NULL argument, otherwise surrounding double quotes are stripped and the text
 * is passed as a parameter.
 */
using TalvoNor;
using TalvoNor.DatabaseModels;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalveZo
{
    public class DatabaseContext : DbContext
    {
        /// <summary>
        /// Options such as the provider and connection string come from the caller, normally the
        /// dependency-injection container, and are handed unchanged to the base DbContext.
        /// </summary>
        public DatabaseContext(DbContextOptions<DatabaseContext> options) : base(options)
        {

        }
        #region DbSet
        public DbSet<Subscription> Subscriptions { get; set; }
        public DbSet<Industry> Industry { get; set; }
        public DbSet<Category> Categories { get; set; }
        public DbSet<SubCategory> SubCategories { get; set; }
        public DbSet<Registration> Registrations { get; set; }
        public DbSet<Userdetail> userdetails { get; set; }
        public DbSet<UserIndustryMapping> UserIndustryMapping { get; set; }
        public DbSet<UserCategoryMapping> UserCategoryMapping { get; set; }
        public DbSet<OfflinePayments> OfflinePayments { get; set; }
        public DbSet<InviteFriend> InviteFriends { get; set; }
        public DbSet<VendorProfile> VendorProfiles { get; set; }
        public DbSet<VendorCategoryMapping> VendorCategoryMappings { get; set; }
        public DbSet<VendorPaymentMapping> VendorPaymentMappings { get; set; }
        public DbSet<VendorSubCategoryMapping> VendorSubCategoryMappings { get; set; }
        public DbSet<VendorSubSubCategoryMapping> VendorSubSubCategoryMappings { get; set; }
        public DbSet<VendorSubSubSubCategoryMapping> VendorSubSubSubCategoryMappings { get; set; }
        public DbSet<VendorTimingMapping> VendorTimingMappings { get; set; }
        public DbSet<SubSubCategory> SubSubCategories { get; set; }
        public DbSet<SubSubSubCategory> SubSubSubCategories { get; set; }
        public DbSet<VendorDocument> VendorDocuments { get; set; }
        public DbSet<Tags> Tags { get; set; }
        public DbSet<VendorTag> VendorTags { get; set; }
        public DbSet<Designation> Designations { get; set; }
        public DbSet<VendorConcernPerson> VendorConcernPersons { get; set; }
        public DbSet<VendorBankDetail> VendorBankDetails { get; set; }
        public DbSet<Districts> Districts { get; set; }
        public DbSet<Pincode> Pincodes { get; set; }
        public DbSet<VendorGalleryImage> VendorGalleryImages { get; set; }
        public DbSet<Blog> Blogs { get; set; }
        public DbSet<Products> Products { get; set; }
        public DbSet<BlogTag> BlogTags { get; set; }
        public DbSet<BlogDescription> BlogDescriptions { get; set; }
        public DbSet<ProductDescriptions> ProductDescriptions { get; set; }
        public DbSet<Statu> Status { get; set; }
        public DbSet<VendorStatusMapping> VendorStatusMapping { get; set; }
        public DbSet<SubscriptionPriceDurationMapping> SubscriptionPriceDurationMappings { get; set; }
        public DbSet<Gallery> Gallery { get; set; }
        public DbSet<States> States { get; set; }
        public DbSet<VendorLocation> VendorLocations { get; set; }
        public DbSet<TopVendors> TopVendors { get; set; }
        public DbSet<CliqTaxTV> CliqTaxTVs { get; set; }
        public DbSet<Guides> Guides { get; set; }
        /// <summary>
        /// The setter is internal here and on the next two sets, so code outside this assembly can
        /// read these sets but not replace them.
        /// </summary>
        public DbSet<GuideTags> GuideTags { get; internal set; }
        public DbSet<BlogPriority> BlogPriorities { get; internal set; }
        public DbSet<ServicesPriority> ServicesPriorities { get; internal set; }
        public DbSet<Qualification> Qualifications { get; set; }
        public DbSet<ManageSEO> ManageSeos { get; set; }
        public DbSet<Inquiry> Inquiries { get; set; }
        public DbSet<AddBanner> AddBanners { get; set; }
        public DbSet<TalvoNor.DatabaseModels.ResetPasswordLink> ResetPasswordLinks { get; set; }
        public DbSet<BlogRejectHistories> BlogRejectHistories { get; set; }
        public DbSet<SubAdminProfile> SubAdminProfiles { get; set; }
        public DbSet<Testimonials> Testimonials { get; set; }
        public DbSet<LegalCategory> LegalCategory { get; set; }
        public DbSet<LegalType> LegalType { get; set; }
        public DbSet<LegalCourt> LegalCourt { get; set; }
        public DbSet<LegalNotice> LegalNotice { get; set; }
        public DbSet<LegalTag> LegalTags { get; set; }
        public DbSet<FieldTypeMapping> FieldTypeMappings { get; set; }
        public DbSet<LegalNoticeTagsMapping> LegalNoticeTagsMappings { get; set; }
        public DbSet<LegalMenuBindings> LegalMenuBindings { get; set; }
        public DbSet<LegalSection> LegalSection { get; set; }
        public DbSet<LegalSectionMapping> LegalSectionMapping { get; set; }
        public DbSet<MasterDocuments> MasterDocuments { get; set; }
        public DbSet<ServiceCategory> ServiceCategory { get; set; }
        public DbSet<ServiceTags> ServiceTags { get; set; }
        public DbSet<ServiceDescription> ServiceDescriptions { get; set; }
        public DbSet<ServicesAndTagsMapping> ServicesAndTagsMapping { get; set; }
        public DbSet<Services> Services { get; set; }
        public DbSet<ServiceAddOns> ServiceAddOns { get; set; }
        public DbSet<RequestForBankAccount> RequestForBankAccounts { get; set; }
        public DbSet<ServiceFaq> ServiceFaq { get; set; }
        public DbSet<ServiceDocumentMapping> ServiceDocumentMapping { get; set; }
        public DbSet<ServiceMenuBindings> ServiceMenuBindings { get; set; }
        public DbSet<ServiceBanners> ServiceBanners { get; set; }
        public DbSet<PromoCodes> PromoCodes { get; set; }
        public DbSet<PromoCodesDisplay> PromoCodesDisplay { get; set; }
        public DbSet<CompanyROC> CompanyROC { get; set; }
        public DbSet<CompanyClass> CompanyClass { get; set; }
        public DbSet<ServiceEnquiry> ServiceEnquiry { get; set; }
        public DbSet<CompanyStatus> CompanyStatus { get; set; }
        public DbSet<CompanyActivityDetails> CompanyActivityDetails { get; set; }
        public DbSet<CompanyCategories> CompanyCategories { get; set; }
        public DbSet<CompanySubCategories> CompanySubCategories { get; set; }
        public DbSet<CompanyDetails> CompanyDetails { get; set; }
        public DbSet<CustomSections> CustomSections { get; set; }
        public DbSet<Order> Orders { get; set; }
        public DbSet<OrderItem> OrderItems { get; set; }
        public DbSet<StatesGstMapping> StatesGstMapping { get; set; }
        public DbSet<OrderNote> OrderNotes { get; set; }
        public DbSet<CustomerAddress> CustomerAddresses { get; set; }
        public DbSet<OrderItemList> OrderItemList { get; set; }
        public DbSet<PaymentHistory> PaymentHistories { get; set; }
        public DbSet<SocialMediaEnquiry> SocialMediaEnquiry { get; set; }
        public DbSet<NewsFeeds> NewsFeeds { get; set; }
        public DbSet<NewsFeedsLog> NewsFeedsLog { get; set; }
        public DbSet<NewsTagsMapping> NewsTagsMapping { get; set; }
        public DbSet<NewsFeedsCategory> NewsFeedsCategory { get; set; }
        public DbSet<NewsFeedsTag> NewsFeedsTag { get; set; }
        public DbSet<PopularUsers> PopularUsers { get; set; }
        public DbSet<Notification> Notification { get; set; }
        public DbSet<NotificationLog> NotificationLog { get; set; }
        public DbSet<CasesManagement> CasesManagement { get; set; }
        public DbSet<CasesManagementLog> CasesManagementLog { get; set; }
        /// <summary>
        /// The names cross over: Bookmarks holds CaselawBookmark rows, while Bookmark below holds
        /// Bookmark rows.
        /// </summary>
        public DbSet<CaselawBookmark> Bookmarks { get; set; }
        public DbSet<Bookmark> Bookmark { get; set; }
        public DbSet<Party> Party { get; set; }
        public DbSet<Judge> Judge { get; set; }
        public DbSet<Counsel> Counsel { get; set; }
        public DbSet<RespondentCounsel> RespondentCounsel { get; set; }
        public DbSet<DiscountCoupons> DiscountCoupons { get; set; }
        public DbSet<UserInterests> UserInterests { get; set; }
        public DbSet<City> City { get; set; }
        public DbSet<MobileEmailVerifications> MobileEmailVerifications { get; set; }
        public DbSet<Contactus> Contacts { get; set; }
        public DbSet<CaseTypes> CaseTypes { get; set; }
        public DbSet<CaseMapping> CaseMapping { get; set; }
        public DbSet<NewsCaseMapping> NewsCaseMapping { get; set; }
        public DbSet<NotificationCaseMapping> NotificationCaseMapping { get; set; }
        /// <summary>
        /// These two sets are filled by the stored procedure methods below. ViewAppFeedCards can also
        /// be queried as it is, through the view viewappfeedcards (JalveZo/sql); ViewAppForBookMark
        /// has no table of its own to query.
        /// </summary>
        public DbSet<ViewAppFeedCards> ViewAppFeedCards { get; set; }
        public DbSet<ViewAppForBookMark> ViewAppForBookMark { get; set; }
        public DbSet<Circular> Circular { get; set; }
        public DbSet<CircularLog> CircularLog { get; set; }
        public DbSet<Forms> Forms { get; set; }
        public DbSet<FormsLog> FormsLog { get; set; }
        public DbSet<ChapterHeading> ChapterHeading { get; set; }
        public DbSet<ACT> ACT { get; set; }
        public DbSet<ACTlog> ACTlog { get; set; }
        public DbSet<MobileCounter> MobileCounters { get; set; }
        public DbSet<ReferralBonuse> ReferralBonuse { get; set; }
        public DbSet<CreditPointTransactions> CreditPointTransactions { get; set; }
        #endregion
        #region Stored Procedure
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // A keyless type is read-only to EF: rows are never tracked, so they cannot be updated
            // or deleted through SaveChanges.
            modelBuilder.Entity<ViewAppFeedCards>().HasNoKey();
            // Queries against ViewAppFeedCards read from the view viewappfeedcards, and EF
            // migrations do not create a table for a type mapped to a view.
            modelBuilder.Entity<ViewAppFeedCards>().ToView("viewappfeedcards");
            // The bookmark rows have no key, so EF materialises each returned row as a fresh,
            // untracked object.
            modelBuilder.Entity<ViewAppForBookMark>().HasNoKey();
        }

        #region Bom Stroed Procedure
        /// <summary>
        /// Returns the rows Get_Feed_withBookmark produces for one registration; the procedure, not
        /// this code, decides which feed items count as bookmarked.
        /// </summary>
        public List<ViewAppForBookMark> CallBookMarkStoredProcedure(long registrationId)
        {
            // FromSqlInterpolated sends registrationId as a database parameter rather than
            // splicing its text into the statement.
            FormattableString _result = $"EXEC Get_Feed_withBookmark {registrationId}";
            // ToList runs the procedure at once; EF Core cannot add further query operators around
            // an EXEC statement, so callers filter or sort the returned list in memory.
            return ViewAppForBookMark.FromSqlInterpolated<ViewAppForBookMark>(_result).ToList();
        }

        /// <summary>
        /// Pages through all feeds for a registration, optionally narrowed by a search string;
        /// PageNumber and PageSize are passed through without checks, so zero or negative values
        /// reach the procedure unchanged.
        /// </summary>
        public List<ViewAppFeedCards> CallAllFeedStoredProcedure(long registrationId, int PageNumber, int PageSize, string SearchText)
        {
            FormattableString _result;
            // Only null or "" take this branch; a string of spaces is not empty and goes to the
            // else branch as search text.
            if (string.IsNullOrEmpty(SearchText))
            {
                // NULL is written as SQL text, not as a parameter, so the procedure receives a
                // database null for the search argument.
                _result = $"EXEC GetAllFeeds {registrationId},{PageNumber},{PageSize}, NULL";
            }
            else
            {
                // Trim removes double quotes only at the two ends: "\"gst\"" becomes "gst", while
                // "\"\"" becomes "", which is then sent as an empty string rather than NULL.
                SearchText = SearchText.Trim('"');
                // Arguments are positional, so their order must match the parameter order
                // GetAllFeeds declares.
                _result = $"EXEC GetAllFeeds {registrationId},{PageNumber},{PageSize},{SearchText}";
            }
            // The result is materialised immediately, like the other procedure calls here.
            return ViewAppFeedCards.FromSqlInterpolated<ViewAppFeedCards>(_result).ToList();
        }

        /// <summary>
        /// Works like the all-feeds method but calls GetMyFeeds, with the same handling of empty
        /// and quoted search text and the same positional argument order.
        /// </summary>
        public List<ViewAppFeedCards> CallMyFeedStoredProcedure(long registrationId, int PageNumber, int PageSize, string SearchText)
        {
            FormattableString _result;
            if (string.IsNullOrEmpty(SearchText))
            {
                _result = $"EXEC GetMyFeeds {registrationId},{PageNumber},{PageSize},NULL";
            }
            else
            {
                SearchText = SearchText.Trim('"');
                _result = $"EXEC GetMyFeeds {registrationId},{PageNumber},{PageSize},{SearchText}";
            }
            return ViewAppFeedCards.FromSqlInterpolated<ViewAppFeedCards>(_result).ToList();
        }

        /// <summary>
        /// Adds IndustryId as the second argument to GetAllFeedsByIndustryId; otherwise the
        /// empty-search and quote-trimming rules match the other feed methods.
        /// </summary>
        public List<ViewAppFeedCards> CallFeedByIndustryStoredProcedure(long registrationId, long IndustryId, int PageNumber, int PageSize, string SearchText)
        {
            
            FormattableString _result;
            if (string.IsNullOrEmpty(SearchText))
            {
                // IndustryId sits between registrationId and PageNumber, so swapping them here
                // would pass the values to the wrong procedure parameters.
                _result = $"EXEC GetAllFeedsByIndustryId {registrationId},{IndustryId},{PageNumber},{PageSize},NULL";
            }
            else
            {
                SearchText = SearchText.Trim('"');
                // The trailing space after the last argument is part of the SQL text and does not
                // change the call.
                _result = $"EXEC GetAllFeedsByIndustryId {registrationId},{IndustryId},{PageNumber},{PageSize},{SearchText} ";
            }
            
            // Every row comes back as an untracked ViewAppFeedCards object, since the type is
            // keyless.
            return ViewAppFeedCards.FromSqlInterpolated<ViewAppFeedCards>(_result).ToList();
        }
        #endregion



        #endregion
    }
}
