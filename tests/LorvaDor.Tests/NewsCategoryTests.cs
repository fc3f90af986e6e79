/*
 * Integration tests call INewsCategory, whose methods return JSON strings with IsSuccess,
 * ErrorMessage and a Data field holding further JSON. They cover adding a news category with name
 * and URL uniqueness checks, updating, paging with search and sort, soft deletion, and listing
 * valid legal subcategories by parent. Each call resolves the service from a new scope, so no
 * tracked entity carries over between calls.
 */
using DalvoVik.NewsCategory;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class NewsCategoryTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public NewsCategoryTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Each call makes a new scope that is never disposed, so every service and its context read
    /// the database afresh.
    /// </summary>
    private T Get<T>() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

    private static NewsFeedsCategory Category(long id, string name, string url) =>
        new NewsFeedsCategory { NewsFeedCategoryId = id, NewsFeedCategoryName = name, NewsFeedCategoryUrl = url };

    [Fact]
    public async Task AddUpdateGetPageAndDelete()
    {
        string name = "nc" + Guid.NewGuid().ToString("N");
        // The second argument is the acting user; the new id is read from the category serialized
        // in Data.
        long id = (long)JObject.Parse((string)JObject.Parse(Get<INewsCategory>().AddCategory(Category(0, name, name), 1))["Data"])["NewsFeedCategoryId"];
        // A repeated name fails on the name even with a new URL, and a new name with a repeated
        // URL fails on the URL.
        Assert.Equal("Category Name already exists.", (string)JObject.Parse(Get<INewsCategory>().AddCategory(Category(0, name, "u" + name), 1))["ErrorMessage"]);
        Assert.Equal("Category Url already exists.", (string)JObject.Parse(Get<INewsCategory>().AddCategory(Category(0, "n" + name, name), 1))["ErrorMessage"]);

        // The category keeps its own URL here, which is not counted as a duplicate; the user
        // argument 2 is stored as ModifiedBy.
        Assert.True((bool)JObject.Parse(Get<INewsCategory>().UpdateCategory(Category(id, name + "x", name), 2))["IsSuccess"]);
        var got = JObject.Parse((string)JObject.Parse(Get<INewsCategory>().GetCategoryById(id))["Data"]);
        Assert.Equal(name + "x", (string)got["NewsFeedCategoryName"]);
        Assert.Equal(2, (long)got["ModifiedBy"]);

        string second = name + "y";
        Get<INewsCategory>().AddCategory(Category(0, second, second), 1);
        // Search ignores case and matches both name+"x" and name+"y"; sorted by name ascending
        // with page size 1, page 2 holds name+"y", and Item2 gives the total of 2 across pages.
        var page = await Get<INewsCategory>().GetCategroryData(name.ToUpper(), 2, 1, "NewsFeedCategoryName", "asc");
        Assert.Equal(2, page.Item2);
        Assert.Equal(second, (string)JArray.Parse(page.Item1).Single()["NewsFeedCategoryName"]);
        int valid = JArray.Parse((string)JObject.Parse(Get<INewsCategory>().ListOfCategory())["Data"]).Count;
        // Both the string "null" and an empty string mean no search, so the total equals the count
        // of valid categories.
        Assert.Equal(valid, (await Get<INewsCategory>().GetCategroryData("null", 1, 1, null, null)).Item2);
        Assert.Equal(valid, (await Get<INewsCategory>().GetCategroryData("", 1, 1, null, "desc")).Item2);

        // Delete takes the user first and the id second and only marks the row invalid: it drops
        // out of ListOfCategory, but GetCategoryById still returns it with IsValid false.
        Assert.True((bool)JObject.Parse(Get<INewsCategory>().DeleteCategory(1, id))["IsSuccess"]);
        Assert.DoesNotContain(JArray.Parse((string)JObject.Parse(Get<INewsCategory>().ListOfCategory())["Data"]), c => (long)c["NewsFeedCategoryId"] == id);
        Assert.False((bool)JObject.Parse((string)JObject.Parse(Get<INewsCategory>().GetCategoryById(id))["Data"])["IsValid"]);
        // The deleted category's name and URL can be reused, so uniqueness is checked only among
        // valid rows.
        Assert.True((bool)JObject.Parse(Get<INewsCategory>().AddCategory(Category(0, name + "x", name), 1))["IsSuccess"]);
        Assert.False((bool)JObject.Parse(Get<INewsCategory>().DeleteCategory(1, -1))["IsSuccess"]);
    }

    [Fact]
    public async Task ByParentListsValidLegalCategories()
    {
        var context = Get<DatabaseContext>();
        var parent = new LegalCategory { CategoryName = "p" };
        context.Add(parent);
        await context.SaveChangesAsync();
        var child = new LegalCategory { CategoryName = "c", ParentCategoryId = parent.CategoryId };
        context.AddRange(child, new LegalCategory { CategoryName = "d", ParentCategoryId = parent.CategoryId, IsValid = false });
        await context.SaveChangesAsync();

        // Only valid children are listed; a category with no children gives IsSuccess false.
        var children = JArray.Parse((string)JObject.Parse(Get<INewsCategory>().GetCategoryByParentId(parent.CategoryId))["Data"]);
        Assert.Equal(child.CategoryId, (long)children.Single()["CategoryId"]);
        Assert.False((bool)JObject.Parse(Get<INewsCategory>().GetCategoryByParentId(child.CategoryId))["IsSuccess"]);
    }
}
