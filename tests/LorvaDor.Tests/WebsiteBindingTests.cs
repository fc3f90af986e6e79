/*
 * Checks the web binding service against the real database: toggling bookmarks for cases and for
 * typed applications, filtered case paging, and saving a contact before attaching an uploaded file
 * path. Case rows are seeded directly through DatabaseContext, and random user ids or Guid keys
 * keep data from other runs out of each test's results.
 */
using DalvoVik.Website;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class WebsiteBindingTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public WebsiteBindingTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Every resolution creates a new scope, so the seeding context and the service under test
    /// never share tracked entities.
    /// </summary>
    private T Get<T>() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

    private static JToken Data(string json) => JToken.Parse((string)JObject.Parse(json)["Data"]);

    /// <summary>
    /// Seeds one Registration shared by all the given cases and returns their ids in row order once
    /// SaveChangesAsync has assigned them. Day becomes the day of ModifiedAt, so a higher Day is a
    /// newer case.
    /// </summary>
    private async Task<List<long>> Cases(params (string Title, int Status, bool Active, int Day)[] rows)
    {
        var context = Get<DatabaseContext>();
        var registration = new Registration { FirstName = "w" };
        context.Add(registration);
        var cases = rows.Select(r => new CasesManagement { Title = r.Title, CaseStatus = r.Status, IsActive = r.Active, ModifiedAt = new DateTime(2020, 1, r.Day), Registration = registration }).ToList();
        context.AddRange(cases);
        await context.SaveChangesAsync();
        return cases.Select(c => c.CaseID).ToList();
    }

    [Fact]
    public async Task CaseBookmarkTogglesOnAndOff()
    {
        long id = (await Cases(("bm" + Guid.NewGuid().ToString("N"), 1, true, 1)))[0];
        // A random id of at least 1,000,000 makes it unlikely the user already has bookmarks.
        long user = Random.Shared.NextInt64(1_000_000, long.MaxValue);

        Assert.Equal("BookMark added successfully.", (string)JObject.Parse(await Get<IPCRWebBinding>().SaveBookmark(id, user))["SuccessMessage"]);
        // The two readers differ in shape: one returns an object with a CasesManagement array, the
        // other an array of bookmarks each nesting its case.
        Assert.Equal(id, (long)Data(await Get<IPCRWebBinding>().GetMyBookmarkData(user))["CasesManagement"].Single()["CaseID"]);
        Assert.Equal(id, (long)Data(await Get<IPCRWebBinding>().GetBookmarkDataByUserId(user)).Single()["CasesManagement"]["CaseID"]);

        // A second save for the same case and user removes the bookmark instead of adding a
        // duplicate.
        Assert.Equal("BookMark deleted successfully.", (string)JObject.Parse(await Get<IPCRWebBinding>().SaveBookmark(id, user))["SuccessMessage"]);
        Assert.Empty(Data(await Get<IPCRWebBinding>().GetMyBookmarkData(user))["CasesManagement"]);
        Assert.Empty(Data(await Get<IPCRWebBinding>().GetBookmarkDataByUserId(user)));
    }

    [Fact]
    public async Task ApplicationBookmarkTogglesPerType()
    {
        long user = Random.Shared.NextInt64(1_000_000, long.MaxValue);
        Assert.Equal("BookMark added successfully.", (string)JObject.Parse(await Get<IPCRWebBinding>().SaveBookmarkForApplication(7, user, 1))["SuccessMessage"]);
        // The same feed under type 2 is a separate bookmark, so type 1 still returns a single
        // entry.
        await Get<IPCRWebBinding>().SaveBookmarkForApplication(7, user, 2);
        Assert.Equal(7, (long)Data(await Get<IPCRWebBinding>().GetBookmarkForApplication(user, 1)).Single()["FeedId"]);

        // Toggling off type 1 leaves the type 2 bookmark in place.
        Assert.Equal("BookMark deleted successfully.", (string)JObject.Parse(await Get<IPCRWebBinding>().SaveBookmarkForApplication(7, user, 1))["SuccessMessage"]);
        Assert.Empty(Data(await Get<IPCRWebBinding>().GetBookmarkForApplication(user, 1)));
        Assert.Single(Data(await Get<IPCRWebBinding>().GetBookmarkForApplication(user, 2)));
    }

    [Fact]
    public async Task CasePagesShowActiveAcceptedCasesNewestFirst()
    {
        string key = Guid.NewGuid().ToString("N");
        // Only the first two rows are both active and in status 1; "c" has status 0 and "d" is
        // inactive, so neither should be listed.
        var ids = await Cases(("a" + key, 1, true, 1), ("b" + key, 1, true, 2), ("c" + key, 0, true, 3), ("d" + key, 1, false, 4));

        // The search ignores case, and with descending order the later "b" case fills page 1 while
        // "a" lands on page 2.
        var page = await Get<IPCRWebBinding>().GetcaseData(key.ToUpper(), 1, 1, null, "desc");
        Assert.Equal(2, page.Item2);
        Assert.Equal(ids[1], (long)JArray.Parse(page.Item1).Single()["CaseID"]);
        Assert.Equal(ids[0], (long)JArray.Parse((await Get<IPCRWebBinding>().GetcaseData(key, 2, 1, null, "desc")).Item1).Single()["CaseID"]);
        // The empty string and "null" both mean no filter, and the sort column does not change the
        // total.
        Assert.Equal((await Get<IPCRWebBinding>().GetcaseData("", 1, 1, "Title", "asc")).Item2,
            (await Get<IPCRWebBinding>().GetcaseData("null", 1, 1, null, "desc")).Item2);
    }

    [Fact]
    public async Task ContactThenMapFileUrl()
    {
        long id = (long)Data(await Get<IPCRWebBinding>().contactdata(new Contactus()))["ContactusId"];

        // Only the tuple keyed "File" supplies the path, so the "other" entry must not overwrite
        // Filedata.
        Get<IPCRWebBinding>().MapFileUrl(id, new List<Tuple<string, string>> { Tuple.Create("other", "x"), Tuple.Create("File", "Up/Doc.PDF") });
        Assert.Equal("Up/Doc.PDF", Get<DatabaseContext>().Contacts.Find(id).Filedata);
    }
}
