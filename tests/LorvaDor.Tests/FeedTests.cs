/*
 * Integration tests for the feed binding service, run against a test host started from Program.
 * Each test opens a DI scope and seeds rows through the application's DatabaseContext with
 * SeedAsync. It then calls IPCRWebBinding from the same scope and reads the returned JSON through
 * Cards and Titles. Every seeded title carries a fresh GUID token, so searching by that token
 * keeps results to one run's rows even though all tests share the database.
 */
using DalvoVik.Website;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

/// <summary>
/// The class fixture shares one WebApplicationFactory across the tests of this class, so the host
/// starts once and rows saved by one test stay visible to the next.
/// </summary>
public class FeedTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public FeedTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Carries the keys and saved entities the assertions compare against; the entity objects hold
    /// their database-generated keys once SeedAsync has saved them.
    /// </summary>
    private record Seed(long Reg, long Industry, string Token, NewsFeeds Gst, NewsFeeds Other, CasesManagement Case, Notification Notice);

    // Cards dated a century ahead and milliseconds apart, so that the cards seeded last are the
    // newest in the database: a tagged GST news feed, another news feed, an accepted case and a published notification,
    // and an invalid news feed, a pending case and an unpublished notification that are no cards.
    private static async Task<Seed> SeedAsync(DatabaseContext db)
    {
        // The "N" format gives 32 hex digits without hyphens, so the token is one word that a
        // title search can match.
        string token = Guid.NewGuid().ToString("N");
        var at = DateTime.UtcNow.AddYears(100);
        var reg = new Registration { FirstName = token };
        var industry = new Industry();
        var tag = new NewsFeedsTag { NewsFeedTagName = token };
        db.AddRange(reg, industry, tag);
        // This first save generates the keys of reg, industry and tag, which the local builders
        // and the mapping rows below read.
        await db.SaveChangesAsync();
        // ms is added to the shared base time. With GST news at +3, other news at +2, the case at
        // +1 and the notice at +0, newest first gives GST news, other news, case, notice.
        NewsFeeds News(string title, int ms, bool valid = true) =>
            new NewsFeeds { Title = title, Url = title + "-url", IsValid = valid, CreatedBy = reg.RegistrationId, ModifiedDate = at.AddMilliseconds(ms) };
        CasesManagement Case(string title, int status, int ms) =>
            new CasesManagement { Title = title, Url = title + "-url", CaseStatus = status, CreatedBy = reg.RegistrationId, IndustryId = industry.IndustryId, ModifiedAt = at.AddMilliseconds(ms) };
        Notification Notice(string title, int status) =>
            new Notification { Title = title, Url = title + "-url", Status = status, CreatedBy = reg.RegistrationId, ModifiedAt = at };
        var seed = new Seed(reg.RegistrationId, industry.IndustryId, token,
            News($"{token} news GST", 3), News($"{token} news other", 2), Case($"{token} case", (int)DbEnums.CaseStatus.Accepted, 1), Notice($"{token} notice", 1));
        // Each non-card row either carries a larger offset (+9 ms) or has status 0. If any of them
        // were taken as a card, it would sort ahead of the GST news and break the exact-list
        // assertions.
        db.AddRange(seed.Gst, seed.Other, seed.Case, seed.Notice,
            News($"{token} gst invalid", 9, false), Case($"{token} gst pending", (int)DbEnums.CaseStatus.Pending, 9), Notice($"{token} gst draft", 0));
        // The second save gives seed.Gst its NewsFeedId, which the tag mapping below needs.
        await db.SaveChangesAsync();
        // The GST news and the registration's interest point at the same tag, and that link is
        // what MyFeedItemList follows to reach exactly one news row.
        db.AddRange(new NewsTagsMapping { NewsFeedId = seed.Gst.NewsFeedId, NewsFeedTagId = tag.NewsFeedTagId },
            new UserInterests { RegistrationId = reg.RegistrationId, NewsFeedTagId = tag.NewsFeedTagId });
        await db.SaveChangesAsync();
        return seed;
    }

    /// <summary>
    /// Data is JSON held inside a JSON string, so it is parsed a second time. A false IsSuccess
    /// fails the test here, so an empty array always means a successful call that matched nothing.
    /// </summary>
    private static JArray Cards(string response)
    {
        var json = JObject.Parse(response);
        Assert.True((bool)json["IsSuccess"]);
        return JArray.Parse((string)json["Data"]);
    }

    private static string[] Titles(JArray cards) => cards.Select(c => (string)c["Title"]).ToArray();

    [Fact]
    public async Task HomePageItemListPagesAllCardsNewestFirst()
    {
        using var scope = _factory.Services.CreateScope();
        var s = await SeedAsync(scope.ServiceProvider.GetRequiredService<DatabaseContext>());
        var service = scope.ServiceProvider.GetRequiredService<IPCRWebBinding>();
        string t = s.Token;

        // With no search and page size 4, this run's four cards fill the page alone, because they
        // are the newest rows in the database.
        var all = Cards(await service.HomePageItemList(s.Reg, 1, 4, null));
        Assert.Equal(new[] { s.Gst.Title, s.Other.Title, s.Case.Title, s.Notice.Title }, Titles(all));
        // Type is 1 for news, 2 for a case and 3 for a notification, and FeedId holds the key from
        // that type's own table.
        Assert.Equal(new[] { 1, 1, 2, 3 }, all.Select(c => (int)c["Type"]));
        Assert.Equal(new[] { s.Gst.NewsFeedId, s.Other.NewsFeedId, s.Case.CaseID, s.Notice.NotificationID }, all.Select(c => (long)c["FeedId"]));
        Assert.Equal(s.Case.Url, (string)all[2]["Url"]);

        // The token matches four cards, so size 2 splits them over pages 1 and 2. Page 3 starts
        // past the fourth match and comes back empty rather than failing.
        Assert.Equal(new[] { s.Gst.Title, s.Other.Title }, Titles(Cards(await service.HomePageItemList(s.Reg, 1, 2, t))));
        Assert.Equal(new[] { s.Case.Title, s.Notice.Title }, Titles(Cards(await service.HomePageItemList(s.Reg, 2, 2, t))));
        Assert.Empty(Cards(await service.HomePageItemList(s.Reg, 3, 2, t)));
        // Leading and trailing quotes are trimmed, and the match ignores letter case.
        Assert.Equal(new[] { s.Gst.Title }, Titles(Cards(await service.HomePageItemList(s.Reg, 1, 1, "\"gst\""))));
    }

    [Fact]
    public async Task MyFeedItemListKeepsNewsOfTheRegistrationsInterests()
    {
        using var scope = _factory.Services.CreateScope();
        var s = await SeedAsync(scope.ServiceProvider.GetRequiredService<DatabaseContext>());
        var service = scope.ServiceProvider.GetRequiredService<IPCRWebBinding>();

        // Only the GST news is tagged with one of s.Reg's interests, so it is the single card
        // whatever the search or page size.
        Assert.Equal(new[] { s.Gst.Title }, Titles(Cards(await service.MyFeedItemList(s.Reg, 1, 10, null))));
        Assert.Equal(new[] { s.Gst.Title }, Titles(Cards(await service.MyFeedItemList(s.Reg, 1, 10, "\"gst\""))));
        // Page 2 of size 1 skips the one match, leaving nothing.
        Assert.Empty(Cards(await service.MyFeedItemList(s.Reg, 2, 1, null)));
        // The other news matches its own full title but has no interest tag, so the search runs
        // inside the interest filter and cannot widen it.
        Assert.Empty(Cards(await service.MyFeedItemList(s.Reg, 1, 10, s.Other.Title)));
        // A registration with no interests gets a successful empty array.
        Assert.Empty(Cards(await service.MyFeedItemList(-1, 1, 10, null)));
    }

    [Fact]
    public async Task IndustryWiseItemListKeepsTheIndustrysCases()
    {
        using var scope = _factory.Services.CreateScope();
        var s = await SeedAsync(scope.ServiceProvider.GetRequiredService<DatabaseContext>());
        var service = scope.ServiceProvider.GetRequiredService<IPCRWebBinding>();

        // The pending case shares the industry, yet only the accepted one is a card.
        Assert.Equal(new[] { s.Case.Title }, Titles(Cards(await service.IndustryWiseItemList(s.Reg, s.Industry, 1, 10, null))));
        // Quotes around the search are trimmed and "CASE" matches "case", so the accepted case is
        // found.
        Assert.Equal(new[] { s.Case.Title }, Titles(Cards(await service.IndustryWiseItemList(s.Reg, s.Industry, 1, 10, $"\"{s.Token} CASE\""))));
        Assert.Empty(Cards(await service.IndustryWiseItemList(s.Reg, s.Industry, 2, 1, null)));
        // Among this industry's cases, only the pending one has "gst" in its title, so an empty
        // result shows pending cases stay out of searches too.
        Assert.Empty(Cards(await service.IndustryWiseItemList(s.Reg, s.Industry, 1, 10, "\"gst\"")));
    }

    [Fact]
    public async Task GetBookmarkListByUserIdReturnsTheBookmarkedCards()
    {
        using var scope = _factory.Services.CreateScope();
        var s = await SeedAsync(scope.ServiceProvider.GetRequiredService<DatabaseContext>());
        var service = scope.ServiceProvider.GetRequiredService<IPCRWebBinding>();
        // The third argument is the card type code, the same one reported in Type: 3 for a
        // notification and 1 for news.
        await service.SaveBookmarkForApplication(s.Notice.NotificationID, s.Reg, 3);
        await service.SaveBookmarkForApplication(s.Gst.NewsFeedId, s.Reg, 1);
        // The other news is saved twice and is missing from the expected list, so a second save
        // for the same item and registration removes the bookmark.
        await service.SaveBookmarkForApplication(s.Other.NewsFeedId, s.Reg, 1);
        await service.SaveBookmarkForApplication(s.Other.NewsFeedId, s.Reg, 1);

        var cards = Cards(await service.GetBookmarkListByUserId(s.Reg));
        // The GST news comes before the notice even though the notice was bookmarked first.
        Assert.Equal(new[] { s.Gst.Title, s.Notice.Title }, Titles(cards));
        Assert.Equal(new[] { 1, 3 }, cards.Select(c => (int)c["Type"]));
        Assert.Empty(Cards(await service.GetBookmarkListByUserId(-1)));
    }

    [Fact]
    public async Task GetItemDataPagesTheFeedCardView()
    {
        using var scope = _factory.Services.CreateScope();
        var s = await SeedAsync(scope.ServiceProvider.GetRequiredService<DatabaseContext>());
        var service = scope.ServiceProvider.GetRequiredService<IPCRWebBinding>();

        // GetItemData returns a bare JSON array page with a total. The total is 4 on both calls,
        // so it counts every token match regardless of page or sort.
        var (page, total) = await service.GetItemData(s.Token, 1, 3, null, "desc");
        Assert.Equal(4, total);
        Assert.Equal(new[] { s.Notice.Title, s.Other.Title, s.Gst.Title }, Titles(JArray.Parse(page)));
        (page, total) = await service.GetItemData(s.Token, 2, 3, "Date", "asc");
        Assert.Equal(4, total);
        Assert.Equal(new[] { s.Gst.Title }, Titles(JArray.Parse(page)));
    }
}
