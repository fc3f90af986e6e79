/*
 * Integration tests for the setup and admin data of the legal model factory: coupons, banners,
 * guides, designations and sub-admins, industries and case categories, and the drop-downs of a
 * case. CRUD tests take a count first and then save, recount, list, update, read back, delete, and
 * check the count returns to its start. Rows the factory does not create are added straight
 * through the scoped DatabaseContext. Values are read back in a new scope, so a check does not
 * rest on an object the first scope still holds. Names come from fresh GUIDs so earlier rows in
 * the shared database never match.
 */
using DalvoVik.Legal;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

/// <summary>
/// One WebApplicationFactory is shared by the tests of this class, so stored rows persist between
/// them.
/// </summary>
public class LegalModelFactorySetupTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public LegalModelFactorySetupTests(WebApplicationFactory<Program> factory) => _factory = factory;

    private static ILegalModelFactory Service(IServiceScope scope) => scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
    private static DatabaseContext Context(IServiceScope scope) => scope.ServiceProvider.GetRequiredService<DatabaseContext>();
    private static string Name() => Guid.NewGuid().ToString("N");
    private static JObject Parse(string response) => JObject.Parse(response);
    /// <summary>
    /// Data is JSON carried as a string inside the envelope, so it is parsed twice.
    /// </summary>
    private static JArray Data(string response) => JArray.Parse((string)Parse(response)["Data"]);

    [Fact]
    public async Task DiscountCouponsSaveFindUpdateListDelete()
    {
        using var scope = _factory.Services.CreateScope();
        var service = Service(scope);
        // Counts are compared against this starting value, which assumes no other coupon is added
        // or removed while the test runs.
        int before = await service.CountDiscountCouponsAsync();
        var coupon = new DiscountCoupons { CouponCode = Name() };
        // Saving sets DiscountCouponsId on the passed object, and the later find, list and delete
        // calls use it.
        Assert.True(await service.SaveDiscountCouponsAsync(coupon));
        Assert.Equal(before + 1, await service.CountDiscountCouponsAsync());
        // Asking from 0 for before + 1 rows, the new total, lets the list reach the new coupon
        // wherever it falls in the order.
        Assert.Contains(await service.GetAllDiscountCouponsListAsync(0, before + 1), p => p.DiscountCouponsId == coupon.DiscountCouponsId);

        coupon.CouponCode = Name();
        // The same object, with a new code, is passed back to update the stored row.
        Assert.True(await service.UpdateDiscountCouponsAsync(coupon));
        using (var other = _factory.Services.CreateScope())
        {
            // A second scope resolves its own services, so the code read here reflects what the
            // update stored.
            Assert.Equal(coupon.CouponCode, (await Service(other).FindDiscountCouponsByIDAsync(coupon.DiscountCouponsId)).CouponCode);
        }

        Assert.True(await service.DeleteDiscountCouponsAsync(coupon));
        // After delete, the find returns null rather than throwing, and the count is back to its
        // start.
        Assert.Null(await service.FindDiscountCouponsByIDAsync(coupon.DiscountCouponsId));
        Assert.Equal(before, await service.CountDiscountCouponsAsync());
    }

    [Fact]
    public async Task BannersSaveFindUpdateListDelete()
    {
        using var scope = _factory.Services.CreateScope();
        var service = Service(scope);
        int before = await service.CountBannerAsync();
        var banner = new AddBanner { BannerTitle = Name() };
        // Banners follow the coupon cycle. Save sets AddBannerId, and the list is asked for before
        // + 1 rows so the new banner is in reach.
        Assert.True(await service.SaveBannerAsync(banner));
        Assert.Equal(before + 1, await service.CountBannerAsync());
        Assert.Contains(await service.GetAllAddBannerListAsync(0, before + 1), p => p.AddBannerId == banner.AddBannerId);

        banner.BannerTitle = Name();
        Assert.True(await service.UpdateAddBannerAsync(banner));
        using (var other = _factory.Services.CreateScope())
        {
            Assert.Equal(banner.BannerTitle, (await Service(other).FindAddBannerByIDAsync(banner.AddBannerId)).BannerTitle);
        }

        Assert.True(await service.DeleteAddBannerAsync(banner));
        Assert.Null(await service.FindAddBannerByIDAsync(banner.AddBannerId));
        Assert.Equal(before, await service.CountBannerAsync());
    }

    [Fact]
    public async Task GuidesSaveFindUpdateListWithAuthorDelete()
    {
        using var scope = _factory.Services.CreateScope();
        var service = Service(scope);
        // The guide needs a saved author whose RegistrationId becomes CreatedBy; the list is later
        // expected to carry that author's FullName.
        var author = new Registration { RegistrationType = 1, FullName = Name() };
        Context(scope).Add(author);
        await Context(scope).SaveChangesAsync();

        int before = await service.CountGuideAsync();
        var guide = new Guides { GuideTitle = Name(), Status = 1, CreatedBy = author.RegistrationId };
        Assert.True(await service.SaveGuideAsync(guide));
        Assert.Equal(before + 1, await service.CountGuideAsync());

        // The status moves from 1 to 3, so reading 3 back proves the update was stored.
        guide.Status = 3;
        Assert.True(await service.UpdateGuideAsync(guide));
        using (var other = _factory.Services.CreateScope())
        {
            // Single requires exactly one listed guide with this id, and its registration
            // navigation must be filled with the author.
            var listed = (await Service(other).GetAllGuideListAsync(0, before + 1)).Single(p => p.GuideId == guide.GuideId);
            Assert.Equal(3, listed.Status);
            Assert.Equal(author.FullName, listed.registration.FullName);
            Assert.Equal(guide.GuideTitle, (await Service(other).FindGuideByIDAsync(guide.GuideId)).GuideTitle);
        }

        Assert.True(await service.DeleteGuideAsync(guide));
        Assert.Null(await service.FindGuideByIDAsync(guide.GuideId));
    }

    [Fact]
    public async Task DesignationsAndSubAdminSaveListProfileUpdate()
    {
        // Declared outside the scopes so the id survives into the second and third scopes, which
        // reload the profile.
        long registrationId;
        var designation = new Designation();
        var next = new Designation();
        string email = Name() + "@example.com";
        using (var scope = _factory.Services.CreateScope())
        {
            // Both designations are saved directly; the second one is the target of the later
            // update.
            Context(scope).AddRange(designation, next);
            await Context(scope).SaveChangesAsync();
            var service = Service(scope);
            Assert.Contains(await service.GetDesignationAsync(), p => p.DesignationId == designation.DesignationId);

            // Item2.FullName joins first and last name with one space, "Sub" and "Admin" giving
            // "Sub Admin". Item2 also carries the assigned UniqueNumber.
            var saved = await service.SaveAdminAsync(new LorvaDor.Models.SubAdmin { FirstName = "Sub", LastName = "Admin", Email = email, DesignationId = designation.DesignationId });
            Assert.True(saved.Item1);
            Assert.Equal("Sub Admin", saved.Item2.FullName);
            Assert.Equal(email, saved.Item2.Email);

            // The new sub-admin is found by its unique email and is stored with RegistrationType
            // 1.
            var registration = (await service.GetRegistrationsSubAdminListAsync()).Single(p => p.Email == email);
            registrationId = registration.RegistrationId;
            Assert.Equal(saved.Item2.UniqueNumber, registration.UniqueNumber);
            Assert.Equal(1, registration.RegistrationType);
        }
        using (var scope = _factory.Services.CreateScope())
        {
            // The profile is loaded with its Registration. Both are changed and passed back
            // together, so one call updates both.
            var profile = await Service(scope).GetSubAdminProfileAsync(registrationId);
            Assert.Equal(designation.DesignationId, profile.DesignationId);
            profile.DesignationId = next.DesignationId;
            profile.Registration.FirstName = "Changed";
            Assert.True(await Service(scope).UpdateSubAdminAsync(profile, profile.Registration));
        }
        using (var scope = _factory.Services.CreateScope())
        {
            // A third scope confirms that both the designation change and the registration's first
            // name were stored.
            var profile = await Service(scope).GetSubAdminProfileAsync(registrationId);
            Assert.Equal(next.DesignationId, profile.DesignationId);
            Assert.Equal("Changed", profile.Registration.FirstName);
        }
    }

    [Fact]
    public async Task SubAdminExistsOnlyWithAProfileAndUniqueNumberIsFree()
    {
        using var scope = _factory.Services.CreateScope();
        var service = Service(scope);
        // The plain registration has type 1 and a valid unique number but no sub-admin profile. It
        // is neither reported as existing nor listed, so both checks depend on the profile, not on
        // the type.
        var plain = new Registration { RegistrationType = 1, UniqueNumber = await service.GetUniqueNumber() };
        Context(scope).Add(plain);
        await Context(scope).SaveChangesAsync();
        Assert.False(await service.SubAdminExists(plain.RegistrationId));
        Assert.DoesNotContain(await service.GetRegistrationsSubAdminListAsync(), p => p.RegistrationId == plain.RegistrationId);

        // Saved without a DesignationId, the sub-admin still counts as existing.
        var saved = await service.SaveAdminAsync(new LorvaDor.Models.SubAdmin { FirstName = Name(), LastName = "X", Email = Name() });
        var subAdmin = Context(scope).Registrations.Single(p => p.UniqueNumber == saved.Item2.UniqueNumber);
        Assert.True(await service.SubAdminExists(subAdmin.RegistrationId));

        // The plain registration already took a number from GetUniqueNumber, so this call must
        // produce a different one, checked against every stored number.
        string number = await service.GetUniqueNumber();
        Assert.False(string.IsNullOrEmpty(number));
        Assert.DoesNotContain(Context(scope).Registrations.Select(p => p.UniqueNumber).ToList(), p => p == number);
    }

    [Fact]
    public async Task IndustriesAndCaseCategoriesListsTreeAndUserChoice()
    {
        using var scope = _factory.Services.CreateScope();
        var context = Context(scope);
        var service = Service(scope);
        // The parent rows are saved before their children so ParentId and ParentCategoryId can
        // take the generated keys.
        var top = new Industry { IndustryName = Name() };
        context.Add(top);
        await context.SaveChangesAsync();
        var sub = new Industry { IndustryName = Name(), ParentId = top.IndustryId };
        context.Add(sub);
        var category = new LegalCategory { CategoryName = Name() };
        context.Add(category);
        await context.SaveChangesAsync();
        var subCategory = new LegalCategory { CategoryName = Name(), ParentCategoryId = category.CategoryId };
        var user = new Registration { RegistrationType = 2 };
        context.AddRange(subCategory, user);
        await context.SaveChangesAsync();
        // The user is mapped to the sub-industry only.
        context.Add(new UserIndustryMapping { RegistrationId = user.RegistrationId, IndustryId = sub.IndustryId });
        await context.SaveChangesAsync();

        // ListOfIndustry returns top-level industries only, so sub is absent.
        var tops = Data(service.ListOfIndustry());
        Assert.Contains(tops, p => (long)p["IndustryId"] == top.IndustryId);
        Assert.DoesNotContain(tops, p => (long)p["IndustryId"] == sub.IndustryId);
        Assert.Equal(sub.IndustryName, (string)Data(service.ListOfIndustryByParentId(top.IndustryId)).Single()["IndustryName"]);
        Assert.Equal(top.IndustryName, (string)JObject.Parse((string)Parse(service.IndustryDetailById(top.IndustryId))["Data"])["IndustryName"]);
        // The tree nests each top-level industry's children under SubIndustries.
        var tree = Data(service.ListOfIndustryandSubIndusty()).Single(p => (long)p["IndustryId"] == top.IndustryId);
        Assert.Equal(sub.IndustryId, (long)tree["SubIndustries"].Single()["IndustryId"]);

        // ProcessIndustryData turns the flat list of top and sub into one top entry with sub
        // nested. IndustryData then sets IsSelected from the user's mappings: false for top and
        // true for sub, the only mapped industry.
        var chosen = Data(service.IndustryData(service.ProcessIndustryData(new List<Industry> { top, sub }), user.RegistrationId)).Single();
        Assert.False((bool)chosen["IsSelected"]);
        Assert.True((bool)chosen["SubIndustries"].Single()["IsSelected"]);

        // Case categories mirror industries: top-level list, children by parent id and detail by
        // id.
        Assert.Contains(Data(service.ListOfCaseCategory()), p => (long)p["CategoryId"] == category.CategoryId);
        Assert.Equal(subCategory.CategoryName, (string)Data(service.ListOfCaseCategoryParentId(category.CategoryId)).Single()["CategoryName"]);
        Assert.Equal(category.CategoryName, (string)JObject.Parse((string)Parse(service.CaseCategoryDetailById(category.CategoryId))["Data"])["CategoryName"]);
    }

    [Fact]
    public async Task SoftDeletedIndustryAndCategoryLeaveTheListsButAreStillFound()
    {
        using var scope = _factory.Services.CreateScope();
        var context = Context(scope);
        var service = Service(scope);
        var parent = new Industry { IndustryName = Name() };
        var category = new LegalCategory { CategoryName = Name() };
        context.AddRange(parent, category);
        await context.SaveChangesAsync();
        // The industry is its parent's only child and is soft-deleted; the two categories are
        // siblings, one soft-deleted.
        var industry = new Industry { IndustryName = Name(), ParentId = parent.IndustryId, IsValid = false };
        var kept = new LegalCategory { CategoryName = Name(), ParentCategoryId = category.CategoryId };
        var deleted = new LegalCategory { CategoryName = Name(), ParentCategoryId = category.CategoryId, IsValid = false };
        context.AddRange(industry, kept, deleted);
        await context.SaveChangesAsync();

        // A parent whose only child is soft-deleted has no list of children.
        var children = Parse(service.ListOfIndustryByParentId(parent.IndustryId));
        Assert.False((bool)children["IsSuccess"]);
        Assert.Equal("Industry not found.", (string)children["ErrorMessage"]);
        // The soft-deleted industry is still found by id, since only the lists filter on IsValid.
        Assert.True((bool)Parse(service.IndustryDetailById(industry.IndustryId))["IsSuccess"]);

        // Of the category's two children, only the valid one is listed.
        Assert.Equal(kept.CategoryId, (long)Data(service.ListOfCaseCategoryParentId(category.CategoryId)).Single()["CategoryId"]);
        // The soft-deleted category is still found by id.
        Assert.True((bool)Parse(service.CaseCategoryDetailById(deleted.CategoryId))["IsSuccess"]);
    }

    [Fact]
    public async Task MissingIdsAreNotFound()
    {
        using var scope = _factory.Services.CreateScope();
        var service = Service(scope);
        // -1 is never a generated key. The find and profile calls return null, while the detail
        // calls return a failure envelope with an entity-specific message.
        Assert.Null(await service.FindDiscountCouponsByIDAsync(-1));
        Assert.Null(await service.FindAddBannerByIDAsync(-1));
        Assert.Null(await service.FindGuideByIDAsync(-1));
        Assert.Null(await service.GetSubAdminProfileAsync(-1));
        Assert.False(await service.SubAdminExists(-1));
        var industry = Parse(service.IndustryDetailById(-1));
        Assert.False((bool)industry["IsSuccess"]);
        Assert.Equal("Industry not found.", (string)industry["ErrorMessage"]);
        var category = Parse(service.CaseCategoryDetailById(-1));
        Assert.False((bool)category["IsSuccess"]);
        Assert.Equal("Category not found.", (string)category["ErrorMessage"]);
    }

    [Fact]
    public async Task DropDownsOfACaseStatesAndCourts()
    {
        using var scope = _factory.Services.CreateScope();
        var context = Context(scope);
        var service = Service(scope);
        // NextInt64 excludes its upper bound, so caseId is at most long.MaxValue - 1 and caseId +
        // 1 cannot overflow. No case row is made; the child rows carry the id directly.
        long caseId = Random.Shared.NextInt64(1_000_000, long.MaxValue);
        var judge = new Judge { CaseID = caseId, JudgeName = Name() };
        var party = new Party { CaseID = caseId, PartyName = Name() };
        var counsel = new Counsel { CaseID = caseId, CounselName = Name() };
        var state = new States { StateName = Name() };
        var hiddenState = new States { StateName = Name(), IsValid = false };
        var court = new LegalCourt { CourtName = Name() };
        // The extra judge belongs to the neighbouring case id; Single below fails if the drop-down
        // takes it in.
        context.AddRange(judge, party, counsel, new Judge { CaseID = caseId + 1 }, state, hiddenState, court);
        await context.SaveChangesAsync();

        // The name drop-downs return one row per child of the case, and the "list" variants return
        // rows carrying its CaseID.
        Assert.Equal(judge.JudgeName, (await service.JudgeDropDown(caseId)).Single().JudgeName);
        Assert.Equal(party.PartyName, (await service.PartyDropDown(caseId)).Single().PartyName);
        Assert.Equal(counsel.CounselName, (await service.CounselNameDropDown(caseId)).Single().CounselName);
        Assert.Equal(caseId, (await service.JudgelistDropDown(caseId)).Single().CaseID);
        Assert.Equal(caseId, (await service.PartylistDropDown(caseId)).Single().CaseID);
        Assert.Equal(caseId, (await service.CounselNamelistDropDown(caseId)).Single().CaseID);

        // Both state calls must include the valid state and leave out the IsValid false one.
        foreach (var states in new[] { await service.StateDropDown(), await service.StatelistDropDown() })
        {
            Assert.Contains(states, p => p.StateName == state.StateName);
            Assert.DoesNotContain(states, p => p.StateName == hiddenState.StateName);
        }
        // Courts are checked by name in one call and by CourtId in the other.
        Assert.Contains(await service.CourtNameDropDown(), p => p.CourtName == court.CourtName);
        Assert.Contains(await service.CourtNamelistDropDown(), p => p.CourtId == court.CourtId);
    }
}
