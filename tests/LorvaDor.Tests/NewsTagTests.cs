/*
 * Exercises the app's INewsTags service against the database of a WebApplicationFactory host and
 * reads its JSON string replies with Newtonsoft. The single test is a chain: later steps use the
 * id and names made earlier, so the calls must run in order. A GUID in every name keeps these rows
 * apart from data already stored.
 */
using DalvoVik.NewsTags;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class NewsTagTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public NewsTagTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Every call opens a new scope, so each step reaches the database through fresh scoped
    /// services rather than one shared context.
    /// </summary>
    private INewsTags Service() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<INewsTags>();

    private static NewsFeedsTag Tag(long id, string name, string url) => new NewsFeedsTag { NewsFeedTagId = id, NewsFeedTagName = name, NewsFeedTagUrl = url };

    /// <summary>
    /// Data holds a JSON string inside the outer JSON, so it is parsed a second time.
    /// </summary>
    private static JArray List(string json) => JArray.Parse((string)JObject.Parse(json)["Data"]);

    [Fact]
    public async Task AddUpdateGetPageDeleteAndInterest()
    {
        string name = "nt" + Guid.NewGuid().ToString("N");
        long id = (long)JObject.Parse((string)JObject.Parse(Service().AddTag(Tag(0, name, name), 1))["Data"])["NewsFeedTagId"];
        // Name and URL are checked separately: a new URL with a used name fails on the name, and a
        // new name with a used URL fails on the URL.
        Assert.Equal("Tag Name already exists.", (string)JObject.Parse(Service().AddTag(Tag(0, name, "u" + name), 1))["ErrorMessage"]);
        Assert.Equal("Tag Url already exists.", (string)JObject.Parse(Service().AddTag(Tag(0, "n" + name, name), 1))["ErrorMessage"]);

        Assert.True((bool)JObject.Parse(Service().UpdateTag(Tag(id, name + "x", name), 1))["IsSuccess"]);
        Assert.Equal(name + "x", (string)JObject.Parse((string)JObject.Parse(Service().GetTagById(id))["Data"])["NewsFeedTagName"]);
        Service().AddTag(Tag(0, name + "y", name + "y"), 1);
        // Both name+"x" and name+"y" match the search, so the total is 2; with one row per page in
        // descending name order, name+"y" is on page 1.
        var page = await Service().GetTagsData(name, 1, 1, "NewsFeedTagName", "desc");
        Assert.Equal(2, page.Item2);
        Assert.Equal(name + "y", (string)JArray.Parse(page.Item1).Single()["NewsFeedTagName"]);
        long inactive = (long)JObject.Parse((string)JObject.Parse(Service().AddTag(new NewsFeedsTag { NewsFeedTagName = name + "i", NewsFeedTagUrl = name + "i", IsActive = false }, 1))["Data"])["NewsFeedTagId"];
        Assert.DoesNotContain(List(Service().ListOfTags()), t => (long)t["NewsFeedTagId"] == inactive);
        int valid = _factory.Services.CreateScope().ServiceProvider.GetRequiredService<DatabaseContext>().NewsFeedsTag.Count(t => t.IsValid);
        // The text "null" and an empty search both act as no filter and count every valid tag.
        Assert.Equal(valid, (await Service().GetTagsData("null", 1, 1, null, null)).Item2);
        Assert.Equal(valid, (await Service().GetTagsData("", 1, 1, null, null)).Item2);

        long user = Random.Shared.NextInt64(1_000_000, long.MaxValue);
        // The same call adds the interest the first time and deletes it the second time.
        Assert.Equal("Interest added successfully.", (string)JObject.Parse(Service().ManageInterest(user, id))["SuccessMessage"]);
        var mine = List(Service().ListOfTags(user));
        Assert.True((bool)mine.Single(t => (long)t["Value"] == id)["IsSelected"]);
        Assert.Equal(1, mine.Count(t => (bool)t["IsSelected"]));
        Assert.Equal("Interest deleted successfully.", (string)JObject.Parse(Service().ManageInterest(user, id))["SuccessMessage"]);
        Assert.DoesNotContain(List(Service().ListOfTags(user)), t => (bool)t["IsSelected"]);

        // Delete is soft: the tag leaves ListOfTags, yet GetTagById still returns it with IsValid
        // false.
        Assert.True((bool)JObject.Parse(Service().DeleteTag(1, id))["IsSuccess"]);
        Assert.DoesNotContain(List(Service().ListOfTags()), t => (long)t["NewsFeedTagId"] == id);
        Assert.False((bool)JObject.Parse((string)JObject.Parse(Service().GetTagById(id))["Data"])["IsValid"]);
        Assert.False((bool)JObject.Parse(Service().UpdateTag(Tag(-1, name, name), 1))["IsSuccess"]);
    }
}
