/*
 * Integration tests for the blog members of ILegalModelFactory, run against the application's own
 * service container through WebApplicationFactory. Each test opens a DI scope so that the
 * DatabaseContext and the service share one unit of work. Each test seeds a Registration and then
 * blogs, either through SaveBlogAsync or directly. Rows are kept apart from other tests and
 * earlier runs by Guid-based names and random blog types of 1000 or more, so the asserted counts
 * and lists only see rows the test itself created.
 */
using DalvoVik.Legal;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

/// <summary>
/// The fixture builds the host once and shares it across this class's tests, so all of them write
/// to the same database and each must isolate its own rows.
/// </summary>
public class BlogTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public BlogTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Saves right away so the generated RegistrationId exists before NewBlog copies it into
    /// CreatedBy.
    /// </summary>
    private static async Task<Registration> Writer(IServiceScope scope)
    {
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var registration = new Registration { RegistrationType = 4, LastName = "Writer" };
        context.Registrations.Add(registration);
        await context.SaveChangesAsync();
        return registration;
    }

    /// <summary>
    /// Builds an unsaved Blog whose URL is the name with spaces turned to hyphens. ModifiedDate is
    /// pushed back by minutesAgo, which fixes the newest-first order the list tests expect. For
    /// example, 10 puts "older" behind a blog saved with 0. IsValid keeps its default, under which
    /// the blog is listed; tests set it to false to hide one.
    /// </summary>
    private static Blog NewBlog(Registration by, int blogType, int status, string name, int minutesAgo = 0) => new Blog
    {
        BlogName = name, BlogUrl = name.Replace(' ', '-'), BlogType = blogType, Status = status, CreatedBy = by.RegistrationId,
        DateOfAddition = DateTime.Now, ModifiedDate = DateTime.Now.AddMinutes(-minutesAgo)
    };

    [Fact]
    public async Task SaveFindGetUpdateRejectAndRegistration()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var writer = await Writer(scope);
        var blog = NewBlog(writer, 1, 0, "blog " + Guid.NewGuid());
        Assert.True(await legal.SaveBlogAsync(blog));

        var found = await legal.FindBlogByIDAsync(blog.BlogId);
        found.Status = 1;
        found.ShortDescription = "updated";
        Assert.True(await legal.UpdateBlogsAsync(found));
        // A second scope gets a fresh context, so the read below has to come from the store rather
        // than from the Blog instance tracked in the first scope.
        using var other = _factory.Services.CreateScope();
        var fresh = other.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var got = await fresh.GetBlogWithRegistartion(blog.BlogId);
        Assert.Equal(("updated", 1), (got.ShortDescription, got.Status));
        Assert.Equal("Writer", got.Registration.LastName);
        // An empty BlogRejectHistories is expected to be accepted.
        Assert.True(await fresh.SaveBlockRejectHistoryAsync(new BlogRejectHistories()));
        Assert.Equal(4, (await fresh.FindRegistrationByIDAsync(writer.RegistrationId)).RegistrationType);

        // Unknown ids are expected to yield null rather than throw.
        Assert.Null(await fresh.FindBlogByIDAsync(-1));
        Assert.Null(await fresh.FindRegistrationByIDAsync(-1));
    }

    [Fact]
    public async Task CreatorCountsAndListsOwnValidBlogsOtherRolesTheBlogTypes()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var writer = await Writer(scope);
        var someoneElse = await Writer(scope);
        // Random.Next never returns its upper bound, so blogType + 1 below stays within int range.
        int blogType = Random.Shared.Next(1000, int.MaxValue);
        var older = NewBlog(writer, blogType, 1, "older " + Guid.NewGuid(), 10);
        var newer = NewBlog(writer, blogType + 1, 1, "newer " + Guid.NewGuid());
        var hidden = NewBlog(writer, blogType, 1, "hidden " + Guid.NewGuid());
        hidden.IsValid = false;
        var others = NewBlog(someoneElse, blogType, 1, "others " + Guid.NewGuid());
        foreach (var b in new[] { older, newer, hidden, others })
            await legal.SaveBlogAsync(b);

        // A creator gets its own valid blogs of the status, any blog type, newest first.
        var mine = (await legal.GetBlogListAsync(blogType, 1, "creator", writer.RegistrationId)).BlogsList;
        // "newer" has type blogType + 1 and is still listed, which shows the creator filter
        // ignores type. "hidden" (invalid) and "others" (another creator) drop out. The lowercase
        // role "creator" here and "Creator" below give the same creator results.
        Assert.Equal(new[] { newer.BlogId, older.BlogId }, mine.Select(b => b.BlogId));
        Assert.Equal(2, await legal.CountBlogAsync(blogType, 1, "Creator", writer.RegistrationId));
        // No blog was saved with status 2, so the creator list for it is empty.
        Assert.Empty((await legal.GetBlogListAsync(blogType, 2, "Creator", writer.RegistrationId)).BlogsList);

        // Admin gets every blog of the type and status, valid or not, whoever wrote it.
        var all = (await legal.GetBlogListAsync(blogType, 1, "Admin", writer.RegistrationId)).BlogsList;
        // Ids are sorted because this assert checks membership, not order. "newer" is missing
        // because its type differs.
        Assert.Equal(new[] { older.BlogId, hidden.BlogId, others.BlogId }, all.Select(b => b.BlogId).OrderBy(id => id));
        // Admin rows come back with their Registration loaded.
        Assert.NotNull(all[0].Registration);
        Assert.Equal(3, await legal.CountBlogAsync(blogType, 1, "Admin", writer.RegistrationId));
    }

    [Fact]
    public async Task PageOfBlogsWithSearchSortAndTotalCount()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var writer = await Writer(scope);
        int blogType = Random.Shared.Next(1000, int.MaxValue);
        string word = Guid.NewGuid().ToString("N");
        var first = NewBlog(writer, blogType, 1, "A " + word, 30);
        var second = NewBlog(writer, blogType, 1, "B " + word, 20);
        var third = NewBlog(writer, blogType, 1, "C " + word, 10);
        var hidden = NewBlog(writer, blogType, 1, "D " + word);
        hidden.IsValid = false;
        foreach (var b in new[] { first, second, third, hidden })
            await legal.SaveBlogAsync(b);
        // Calls GetBlogData for this test's type and status 1 and parses the returned JSON array.
        // It renders the result as "id,id of total", so a single Equal checks both the page
        // contents and the match count.
        async Task<string> Page(string search, int page, int size, string orderBy, string dir, string role)
        {
            var (json, total) = await legal.GetBlogData(search, page, size, orderBy, dir, blogType, 1, role, writer.RegistrationId);
            return string.Join(",", JArray.Parse(json).Select(b => (long)b["BlogId"])) + " of " + total;
        }

        // Valid rows only; the total counts every match, the page only its share.
        Assert.Equal($"{second.BlogId} of 3", await Page(word.ToUpper(), 2, 1, "BlogName", "asc", "Admin"));
        // Like the uppercased search above, this matches the three valid blogs. With an empty
        // orderBy and "desc", the order is newest ModifiedDate first: third (10 minutes back),
        // then second (20), on a page of 2. The invalid D is never counted.
        Assert.Equal($"{third.BlogId},{second.BlogId} of 3", await Page(word, 1, 2, "", "desc", "Creator"));
        // Searching for the full "A " name narrows the total to one.
        Assert.Equal($"{first.BlogId} of 1", await Page("A " + word, 1, 10, "BlogId", "asc", "Creator"));

        // No text, and the text "null", match every name.
        Assert.Equal($"{first.BlogId} of 3", await Page("", 1, 1, null, "asc", "Creator"));
        // The literal text "null" acts like an empty search, so all three valid blogs count and
        // the first saved blog leads the ascending page.
        Assert.Equal($"{first.BlogId} of 3", await Page("null", 1, 1, null, "asc", "Creator"));
    }
}
