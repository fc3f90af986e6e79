/*
 * Integration tests call INewsFeed, with INewsTags for tags and interests, checking news add,
 * update, status change and soft delete, their tag mappings and log rows, and the admin, user and
 * search listings. Results are JSON strings whose Data field holds further JSON, which the helpers
 * parse twice. Every call resolves its service from a new scope, and each test uses fresh
 * registrations, tags and Guid-based titles so counts stay limited to its own rows.
 */
using DalvoVik.INewsFeed;
using DalvoVik.NewsTags;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class NewsFeedTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public NewsFeedTests(WebApplicationFactory<Program> factory) => _factory = factory;

    private T Get<T>() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// Creates a registration through the context and returns its generated id, used as both
    /// creator and acting user.
    /// </summary>
    private async Task<long> NewRegistration()
    {
        var context = Get<DatabaseContext>();
        var registration = new Registration { FirstName = "n" };
        context.Add(registration);
        await context.SaveChangesAsync();
        return registration.RegistrationId;
    }

    /// <summary>
    /// Adds a uniquely named tag through INewsTags and returns the NewsFeedTagId read from the
    /// response.
    /// </summary>
    private long NewTag()
    {
        string name = "tag" + Guid.NewGuid().ToString("N");
        return (long)JObject.Parse((string)JObject.Parse(Get<INewsTags>().AddTag(new NewsFeedsTag { NewsFeedTagName = name, NewsFeedTagUrl = name }, 1))["Data"])["NewsFeedTagId"];
    }

    private static NewsFeeds News(long id, string title, long registration, int status) =>
        new NewsFeeds { NewsFeedId = id, Title = title, Url = title, Status = status, CreatedBy = registration };

    /// <summary>
    /// Tags are passed as a comma-separated string of ids, and the creator is also the acting user.
    /// </summary>
    private long Add(string title, long registration, int status, string tags) =>
        (long)JObject.Parse((string)JObject.Parse(Get<INewsFeed>().AddNewsFeed(News(0, title, registration, status), tags, registration))["Data"])["NewsFeedId"];

    private JObject Find(long id) => JObject.Parse((string)JObject.Parse(Get<INewsFeed>().GetNewsFeedById(id))["Data"]);

    // With no valid news left the list is a failure without data.
    private static JArray Listed(string json) => JArray.Parse((string)JObject.Parse(json)["Data"] ?? "[]");

    [Fact]
    public async Task AddUpdateStatusDeleteWithTagsAndLogRows()
    {
        long user = await NewRegistration(), t1 = NewTag(), t2 = NewTag(), t3 = NewTag();
        string title = "news" + Guid.NewGuid().ToString("N");
        long id = Add(title, user, 1, t1 + "," + t2);
        // The mapping comes back as the same comma-separated ids, in the order they were added.
        Assert.Equal(t1 + "," + t2, (string)Find(id)["NewsTagsMapping"]);
        var dup = JObject.Parse(Get<INewsFeed>().AddNewsFeed(News(0, title, user, 1), t1.ToString(), user));
        Assert.Equal("Title already exists.", (string)dup["ErrorMessage"]);

        // Updating with t3 replaces both earlier mappings, as the final count of non-t3 rows
        // confirms.
        Assert.True((bool)JObject.Parse(await Get<INewsFeed>().UpdateNewsFeed(News(id, title + "u", user, 1), t3.ToString(), user))["IsSuccess"]);
        Assert.Equal(t3.ToString(), (string)Find(id)["NewsTagsMapping"]);
        // A news without tags can be added and then updated with an empty tag string.
        long bare = Add(title + "b", user, 1, "");
        Assert.True((bool)JObject.Parse(await Get<INewsFeed>().UpdateNewsFeed(News(bare, title + "c", user, 1), "", user))["IsSuccess"]);
        Assert.Equal(title + "c", (string)Find(bare)["Title"]);
        // UpdateNewsFeedData changes the title and UpdateNewsStatus the status; each writes an
        // "Update News" log row, as UpdateNewsFeed did above.
        Assert.True((bool)JObject.Parse(await Get<INewsFeed>().UpdateNewsFeedData(News(id, title + "d", user, 1), user))["IsSuccess"]);
        Assert.True((bool)JObject.Parse(await Get<INewsFeed>().UpdateNewsStatus(News(id, title + "d", user, 2)))["IsSuccess"]);
        Assert.Equal(2, (int)Find(id)["Status"]);
        Assert.Equal(title + "d", (string)Find(id)["Title"]);

        // Delete is soft: the row remains with IsValid false but leaves both the full list and the
        // per-user list.
        Assert.True((bool)JObject.Parse(Get<INewsFeed>().DeleteNewsFeed(user, id))["IsSuccess"]);
        Assert.False((bool)Find(id)["IsValid"]);
        Assert.DoesNotContain(Listed(Get<INewsFeed>().ListOfNewsFeeds()), n => (long)n["NewsFeedId"] == id);
        Assert.DoesNotContain(Listed(Get<INewsFeed>().ListOfNewsFeeds(user)), n => (long)n["NewsFeedId"] == id);
        var remarks = Get<DatabaseContext>().NewsFeedsLog.Where(l => l.NewsFeedId == id).OrderBy(l => l.NewsFeedsLogId).Select(l => l.Remarks).ToList();
        // Log rows for id in insertion order: one add, three updates and one delete; the updates
        // of bare are logged under its own id.
        Assert.Equal(new[] { "Add News", "Update News", "Update News", "Update News", "Delete News" }, remarks);
        Assert.Equal(0, Get<DatabaseContext>().NewsTagsMapping.Count(m => m.NewsFeedId == id && m.NewsFeedTagId != t3));
    }

    [Fact]
    public async Task AdminPageFiltersUsersToTheirOwnRowsOfTheStatus()
    {
        long user = await NewRegistration(), other = await NewRegistration(), tag = NewTag();
        string key = Guid.NewGuid().ToString("N");
        // Status 3 for mine and theirs, 4 for later; the shared key in each title lets the search
        // isolate these rows.
        long mine = Add("a" + key, user, 3, tag.ToString());
        long theirs = Add("b" + key, other, 3, tag.ToString());
        long later = Add("c" + key, user, 4, tag.ToString());
        // The per-user list returns all of the user's valid news, whatever their status.
        Assert.Equal(new[] { mine, later }, Listed(Get<INewsFeed>().ListOfNewsFeeds(user)).Select(n => (long)n["NewsFeedId"]).OrderBy(i => i));

        // As "User" the page shows only the caller's own rows of status 3, which excludes theirs
        // and later.
        var own = await Get<INewsFeed>().GetNewsData(key, 1, 10, null, "asc", "User", user, 3);
        Assert.Equal(1, own.Item2);
        Assert.Equal(mine, (long)JArray.Parse(own.Item1).Single()["NewsFeedId"]);
        // As "Admin" both status-3 rows count; search ignores case, and sorting titles descending
        // with size 1 puts "b"+key, theirs, first.
        var all = await Get<INewsFeed>().GetNewsData(key.ToUpper(), 1, 1, "Title", "desc", "Admin", user, 3);
        Assert.Equal(2, all.Item2);
        Assert.Equal(theirs, (long)JArray.Parse(all.Item1).Single()["NewsFeedId"]);
        // An empty search and the string "null" give the same total.
        Assert.Equal((await Get<INewsFeed>().GetNewsData("", 1, 1, null, null, "Admin", user, 3)).Item2,
            (await Get<INewsFeed>().GetNewsData("null", 1, 1, null, null, "Admin", user, 3)).Item2);
    }

    [Fact]
    public async Task UserPageShowsTheNewsOfTheirInterestsAndSearchListFindsTitles()
    {
        long user = await NewRegistration(), liked = NewTag(), other = NewTag();
        string key = Guid.NewGuid().ToString("N");
        long wanted = Add("a" + key, user, 1, liked.ToString());
        long unwanted = Add("b" + key, user, 1, other.ToString());

        // Without any interests the user sees both news matching key.
        var before = await Get<INewsFeed>().GetNewsDataByUserId(user, key, 1, 10, null, "asc");
        Assert.Equal(2, before.Item2);
        // Recording an interest in liked narrows the page to news tagged with it, and each news
        // carries its tags with the nested tag entity.
        Get<INewsTags>().ManageInterest(user, liked);
        var page = await Get<INewsFeed>().GetNewsDataByUserId(user, key, 1, 10, null, "asc");
        Assert.Equal(1, page.Item2);
        var news = JArray.Parse(page.Item1).Single();
        Assert.Equal(wanted, (long)news["NewsFeedId"]);
        Assert.Equal(liked, (long)news["NewsTags"].Single()["NewsFeedsTag"]["NewsFeedTagId"]);
        // User id 0 applies no interest filter, giving both news again.
        Assert.Equal(2, (await Get<INewsFeed>().GetNewsDataByUserId(0, key, 1, 1, null, null)).Item2);
        // The string "null" drops the search term, so every valid news tagged with the user's
        // interests counts, wanted among them.
        Assert.True((await Get<INewsFeed>().GetNewsDataByUserId(user, "null", 1, 10, null, null)).Item2 >= 1);

        // The search list matches titles containing key, whatever their tags.
        var found = JArray.Parse((string)JObject.Parse(await Get<INewsFeed>().GetNewsDataListBySearch(key))["Data"]);
        Assert.Equal(new[] { wanted, unwanted }, found.Select(n => (long)n["NewsFeedId"]).OrderBy(i => i));
    }
}
