/*
 * Integration tests for the reading side of the legal model factory: frontend, portal and search
 * lists and lookups by URL or id for notifications, case law, news feeds and legal categories.
 * Each test seeds rows through the scoped DatabaseContext with titles carrying a fresh GUID token,
 * then resolves ILegalModelFactory from the same scope. Paged calls return a tuple of a JSON array
 * string and a total count. List and detail calls return an envelope with IsSuccess, ErrorMessage
 * and a Data field holding JSON as a string.
 */
using DalvoVik.Legal;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

/// <summary>
/// One shared WebApplicationFactory serves every test in the class, so rows persist across tests
/// and searches rely on unique tokens.
/// </summary>
public class LegalModelFactoryPagesTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public LegalModelFactoryPagesTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Lowercase hex without hyphens, unique per call, so titles, URLs and names built from it
    /// never collide with earlier rows.
    /// </summary>
    private static string Token() => Guid.NewGuid().ToString("N");

    /// <summary>
    /// Saves immediately, so RegistrationId is generated before cases and notifications use it as
    /// CreatedBy.
    /// </summary>
    private static async Task<Registration> NewRegistration(DatabaseContext context)
    {
        var registration = new Registration { RegistrationType = 3, FullName = "Reg " + Token() };
        context.Registrations.Add(registration);
        await context.SaveChangesAsync();
        return registration;
    }

    /// <summary>
    /// Defaults to status 1 and active, the combination the frontend lists show. Each case gets its
    /// own Url, so a lookup by URL hits one row. The case is not saved here; callers add and save
    /// it.
    /// </summary>
    private static CasesManagement NewCase(Registration by, string title, int status = 1, bool active = true) =>
        new CasesManagement { Title = title, Url = "case-" + Token(), CaseStatus = status, IsActive = active, CreatedBy = by.RegistrationId, ModifiedAt = DateTime.Now };

    private static JObject Parse(string response) => JObject.Parse(response);

    /// <summary>
    /// Data is a JSON string inside the envelope, so it is parsed a second time.
    /// </summary>
    private static JArray Data(string response) => JArray.Parse((string)JObject.Parse(response)["Data"]);

    [Fact]
    public async Task NotificationFrontendPageSearchListAndDetailByUrl()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var registration = await NewRegistration(context);
        var token = Token();
        // The three notifications differ only in IsValid and Status, and each filter below is
        // judged by which of them comes back.
        var shown = new Notification { Title = "Notice " + token, Url = "n-" + token, Status = 1, CreatedBy = registration.RegistrationId, ModifiedAt = DateTime.Now };
        var invalid = new Notification { Title = "Notice " + token + " old", Url = "n-old-" + token, Status = 1, IsValid = false, CreatedBy = registration.RegistrationId, ModifiedAt = DateTime.Now };
        var otherStatus = new Notification { Title = "Notice " + token + " draft", Url = "n-draft-" + token, Status = 0, CreatedBy = registration.RegistrationId, ModifiedAt = DateTime.Now };
        context.Notification.AddRange(shown, invalid, otherStatus);
        await context.SaveChangesAsync();
        var factory = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();

        // With the last argument 1, only shown remains: the IsValid false and status 0
        // notifications are both dropped, and Item2 counts 1.
        var page = await factory.GetNotificationForFrontend(token, 1, 10, null, "desc", 1);
        Assert.Equal(1, page.Item2);
        Assert.Equal(shown.NotificationID, (long)JArray.Parse(page.Item1).Single()["NotificationID"]);

        // The search list keeps the status 0 notification but still drops the invalid one. Order
        // is not asserted, so both sides are sorted before comparing.
        var list = await factory.GetNotificationDataListBySearch(token);
        Assert.True((bool)Parse(list)["IsSuccess"]);
        Assert.Equal(new[] { shown.NotificationID, otherStatus.NotificationID }.OrderBy(i => i), Data(list).Select(n => (long)n["NotificationID"]).OrderBy(i => i));

        // For a detail call, Data holds one JSON object as a string.
        var detail = Parse(await factory.GetNotificationDetailByUrl(shown.Url));
        Assert.True((bool)detail["IsSuccess"]);
        Assert.Equal(shown.Title, (string)JObject.Parse((string)detail["Data"])["Title"]);
        // The invalid notification's row exists, yet a lookup by its URL reports failure.
        Assert.False((bool)Parse(await factory.GetNotificationDetailByUrl(invalid.Url))["IsSuccess"]);
    }

    [Fact]
    public async Task CaseLawPortalPageLimitsNonAdminsToTheirOwnCases()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var mine = await NewRegistration(context);
        var other = await NewRegistration(context);
        var token = Token();
        // Both status 0 cases differ only in owner; the third belongs to mine with status 1.
        var own = NewCase(mine, "Portal " + token, status: 0);
        var theirs = NewCase(other, "Portal " + token + " b", status: 0);
        context.CasesManagement.AddRange(own, theirs, NewCase(mine, "Portal " + token + " c", status: 1));
        await context.SaveChangesAsync();
        var factory = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();

        // For a Registrant, only cases created by the given registration count: own is returned
        // and theirs is not. The status 1 case is left out here and in the Admin call.
        var registrant = await factory.GetCaseLawDataForPortal(token, 1, 10, null, "desc", "Registrant", mine.RegistrationId, 0);
        Assert.Equal(1, registrant.Item2);
        Assert.Equal(own.CaseID, (long)JArray.Parse(registrant.Item1).Single()["CaseID"]);

        // An Admin sees both owners' cases. Sorted by Title ascending, "Portal {token}" precedes
        // "Portal {token} b" because it is a prefix of it.
        var admin = await factory.GetCaseLawDataForPortal(token, 1, 10, "Title", "asc", "Admin", mine.RegistrationId, 0);
        Assert.Equal(2, admin.Item2);
        Assert.Equal(new[] { own.CaseID, theirs.CaseID }, JArray.Parse(admin.Item1).Select(c => (long)c["CaseID"]));
    }

    [Fact]
    public async Task CaseLawFrontendPageShowsActiveAcceptedCasesPagedWithTotal()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var registration = await NewRegistration(context);
        var token = Token();
        // Three active status 1 cases titled a, b and c; the pending and inactive cases added next
        // must stay out of the total.
        var cases = new[] { "a", "b", "c" }.Select(s => NewCase(registration, "Front " + token + " " + s)).ToList();
        context.CasesManagement.AddRange(cases);
        context.CasesManagement.AddRange(NewCase(registration, "Front " + token + " pending", status: 0), NewCase(registration, "Front " + token + " off", active: false));
        await context.SaveChangesAsync();
        var factory = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();

        // The search ignores case, and the total counts every match, not only the page.
        var first = await factory.GetCaseLawDataForFrontend(token.ToUpper(), 1, 2, "Title", "asc");
        // The token's letters are lowercase hex, so the upper-cased search text differs from every
        // stored title and still finds all three.
        Assert.Equal(3, first.Item2);
        // Title ascending with page size 2 puts a and b on page 1.
        Assert.Equal(new[] { cases[0].CaseID, cases[1].CaseID }, JArray.Parse(first.Item1).Select(c => (long)c["CaseID"]));
        // Page 2 skips two matches, leaving c alone.
        var second = await factory.GetCaseLawDataForFrontend(token, 2, 2, "Title", "asc");
        Assert.Equal(cases[2].CaseID, (long)JArray.Parse(second.Item1).Single()["CaseID"]);

        // The search list returns the same three cases, unordered, so both sides are sorted.
        var list = await factory.GetCaseLawDataListBySearch(token);
        Assert.Equal(cases.Select(c => c.CaseID).OrderBy(i => i), Data(list).Select(c => (long)c["CaseID"]).OrderBy(i => i));
        // A search that matches nothing reports IsSuccess false rather than a successful empty
        // list.
        Assert.False((bool)Parse(await factory.GetCaseLawDataListBySearch(Token()))["IsSuccess"]);
    }

    [Fact]
    public async Task CaseLawDetailByUrlCarriesPartiesAndBookmarkState()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var reader = await NewRegistration(context);
        var token = Token();
        var shown = NewCase(reader, "Detail " + token);
        var pending = NewCase(reader, "Detail " + token + " pending", status: 0);
        context.CasesManagement.AddRange(shown, pending);
        // The cases are saved first so shown.CaseID exists before the party and bookmark rows
        // reference it.
        await context.SaveChangesAsync();
        context.Party.Add(new Party { CaseID = shown.CaseID });
        context.Bookmarks.Add(new CaselawBookmark { CaseID = shown.CaseID, RegistrationID = reader.RegistrationId });
        await context.SaveChangesAsync();
        var factory = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();

        // The second argument is the reading registration, which decides IsBookmarked. The case's
        // parties come nested under "party".
        var detail = Parse(await factory.GetDetailByUrl(shown.Url, reader.RegistrationId));
        Assert.True((bool)detail["IsSuccess"]);
        var data = JObject.Parse((string)detail["Data"]);
        Assert.Equal(shown.CaseID, (long)data["CaseID"]);
        Assert.Single((JArray)data["party"]);
        Assert.True((bool)data["IsBookmarked"]);

        // The case was just created and only reader bookmarked it, so any other registration id
        // reads IsBookmarked false.
        var otherReader = JObject.Parse((string)Parse(await factory.GetDetailByUrl(shown.Url, reader.RegistrationId + 100000))["Data"]);
        Assert.False((bool)otherReader["IsBookmarked"]);
        // A lookup by URL of a status 0 case fails.
        Assert.False((bool)Parse(await factory.GetDetailByUrl(pending.Url, reader.RegistrationId))["IsSuccess"]);
    }

    [Fact]
    public async Task CaseLawListsByIndustryAndCategoryAndDetailById()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var registration = await NewRegistration(context);
        var industry = new Industry();
        var category = new LegalCategory { CategoryName = "Cat " + Token() };
        context.Industry.Add(industry);
        context.LegalCategory.Add(category);
        // Industry and category are saved first so their generated ids can be set on the cases.
        await context.SaveChangesAsync();
        var token = Token();
        var shown = NewCase(registration, "List " + token);
        shown.IndustryId = industry.IndustryId;
        shown.CategoryId = category.CategoryId;
        var pending = NewCase(registration, "List " + token + " pending", status: 0);
        pending.IndustryId = industry.IndustryId;
        pending.CategoryId = category.CategoryId;
        context.CasesManagement.AddRange(shown, pending);
        await context.SaveChangesAsync();
        var factory = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();

        // These list calls are synchronous. The pending case shares the industry and category, but
        // only the status 1 case is listed.
        Assert.Equal(shown.CaseID, (long)Data(factory.CaseLawListByIndustryId(industry.IndustryId)).Single()["CaseID"]);
        Assert.Equal(shown.CaseID, (long)Data(factory.CaseLawListByCategoryId(category.CategoryId)).Single()["CaseID"]);
        // ListOfCaseLaw spans every case in the shared database, so it is checked only by
        // containment.
        var all = Data(factory.ListOfCaseLaw()).Select(c => (long)c["CaseID"]).ToList();
        Assert.Contains(shown.CaseID, all);
        Assert.DoesNotContain(pending.CaseID, all);

        // Lookup by id returns the status 0 case that the lists and the URL lookup leave out.
        var detail = Parse(factory.CaseLawDetailById(pending.CaseID));
        Assert.True((bool)detail["IsSuccess"]);
        Assert.Equal(pending.Title, (string)JObject.Parse((string)detail["Data"])["Title"]);
        // An industry with no cases yields a failure envelope, not an empty list.
        Assert.False((bool)Parse(factory.CaseLawListByIndustryId(-1))["IsSuccess"]);
    }

    [Fact]
    public async Task NewsPageLegalCategoryPageAndNewsByUrl()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var registration = await NewRegistration(context);
        var token = Token();
        var news = new NewsFeeds { Title = "News " + token, Url = "news-" + token, CreatedBy = registration.RegistrationId, CreatedDate = DateTime.Now, ModifiedDate = DateTime.Now };
        // It differs from news only by IsValid false, and it must vanish from the page and from
        // the lookup by URL.
        var removed = new NewsFeeds { Title = "News " + token + " gone", Url = "news-gone-" + token, IsValid = false, CreatedBy = registration.RegistrationId, CreatedDate = DateTime.Now, ModifiedDate = DateTime.Now };
        context.NewsFeeds.AddRange(news, removed);
        var category = new LegalCategory { CategoryName = "Legal " + token };
        // The token matches both category names, but the IsValid false one must not be counted.
        context.LegalCategory.AddRange(category, new LegalCategory { CategoryName = "Legal " + token + " old", IsValid = false });
        await context.SaveChangesAsync();
        var factory = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();

        // The news page counts 1 match: the removed feed is dropped.
        var page = await factory.GetNewsFeedsForFrontend(token, 1, 10, null, "desc");
        Assert.Equal(1, page.Item2);
        Assert.Equal(news.NewsFeedId, (long)JArray.Parse(page.Item1).Single()["NewsFeedId"]);

        // Only the valid category is counted and returned.
        var categories = await factory.GetAllLegalCategoryList(token, 1, 10, null, "asc");
        Assert.Equal(1, categories.Item2);
        Assert.Equal(category.CategoryId, (long)JArray.Parse(categories.Item1).Single()["CategoryId"]);

        var byUrl = Parse(await factory.GetNewsFeedsByUrl(news.Url));
        Assert.True((bool)byUrl["IsSuccess"]);
        Assert.Equal(news.Title, (string)JObject.Parse((string)byUrl["Data"])["Title"]);
        // The lookup by URL of the IsValid false feed fails.
        Assert.False((bool)Parse(await factory.GetNewsFeedsByUrl(removed.Url))["IsSuccess"]);
    }

    [Fact]
    public async Task MissingUrlOrIdIsNotFound()
    {
        using var scope = _factory.Services.CreateScope();
        var factory = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        // Built from a fresh token, this URL matches no stored row.
        var url = "missing-" + Token();

        // Each lookup by URL reports failure with its own entity-specific ErrorMessage.
        Assert.Equal("Case Law not found.", (string)Parse(await factory.GetDetailByUrl(url, 1))["ErrorMessage"]);
        Assert.Equal("Notification not found.", (string)Parse(await factory.GetNotificationDetailByUrl(url))["ErrorMessage"]);
        Assert.Equal("NewsFeed not found.", (string)Parse(await factory.GetNewsFeedsByUrl(url))["ErrorMessage"]);
        // -1 is never a generated key, and the synchronous lookup by id reports the same message
        // as the case URL lookup.
        var byId = Parse(factory.CaseLawDetailById(-1));
        Assert.False((bool)byId["IsSuccess"]);
        Assert.Equal("Case Law not found.", (string)byId["ErrorMessage"]);
    }
}
