/*
 * Runs the admin area end to end over HTTP. A test client signs in with the configured admin
 * credentials, sends url-encoded forms and multipart uploads, and reads the pages that come back,
 * while raw MySQL statements seed rows and check what each request wrote. Tag() gives each test
 * its own names, Rows() seeds a user, category and sub-category chain, and Token() pulls the
 * antiforgery token from a fetched page for the posts that need one. The tests cover the sign-in
 * guard, create, list, update and delete of categories at three levels, type mapping, posts, the
 * detail and delete pages, and the utilities file store.
 */
using System.Net;
using System.Text.RegularExpressions;
using LorvaDor.Models;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using SkiaSharp;

namespace LorvaDor.Tests;

public class AdminPagesTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public AdminPagesTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Redirects are not followed, so a test can read each response's Location header; the
    /// factory's client keeps cookies, so a signed-in client sends its session with every later
    /// request.
    /// </summary>
    private HttpClient Client() => _factory.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });

    private async Task<HttpClient> SignIn()
    {
        var client = Client();
        var config = _factory.Services.GetRequiredService<IConfiguration>();
        // The credentials come from the AdminLogin:UserName and AdminLogin:Password settings; a
        // successful login is a redirect to the category list, checked before the client is handed
        // back.
        var response = await client.PostAsync("/Admin/Home/Login", Fields(("UserName", config["AdminLogin:UserName"]), ("Password", config["AdminLogin:Password"])));
        Assert.Equal("/Admin/Category/GetCategories", response.Headers.Location?.OriginalString);
        return client;
    }

    /// <summary>
    /// Builds a url-encoded form body from the name and value pairs, in the order given.
    /// </summary>
    private static FormUrlEncodedContent Fields(params (string Name, string Value)[] fields) =>
        new(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value)));

    /// <summary>A multipart form; fileName null sends no file.</summary>
    private static MultipartFormDataContent Upload(string fileField, string fileName, params (string Name, string Value)[] fields)
    {
        var form = new MultipartFormDataContent();
        foreach (var (name, value) in fields)
            form.Add(new StringContent(value), name);
        // When sent, the file is always a real 40×20 teal PNG, whatever extension fileName has, so
        // tests that use .gif, .jpg or .jpeg names change only the name and never the content.
        if (fileName != null)
        {
            using var bitmap = new SKBitmap(40, 20);
            bitmap.Erase(SKColors.Teal);
            using var data = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            form.Add(new ByteArrayContent(data.ToArray()), fileField, fileName);
        }
        return form;
    }

    private static async Task<string> Page(HttpClient client, string url)
    {
        // Any status other than 200 fails the test; because redirects are not followed, a redirect
        // to the login page also fails here.
        var response = await client.GetAsync(url);
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    private static async Task<string> Json(HttpResponseMessage response)
    {
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        // These endpoints answer with a JSON string literal, so the body is parsed and cast to
        // string; a token that is not a string, such as an object or array, would make the cast
        // throw.
        return (string)JToken.Parse(await response.Content.ReadAsStringAsync());
    }

    private static object Sql(string sql, params object[] values)
    {
        // Each call opens its own connection with the app's connection string, so seeded rows are
        // committed before any HTTP request reads them.
        using var conn = new MySqlConnection(VariableConstant.Opendb);
        conn.Open();
        using var cmd = new MySqlCommand(sql, conn);
        // Values are bound in order as @p0, @p1 and so on, matching the placeholders in the SQL
        // text.
        for (int i = 0; i < values.Length; i++)
            cmd.Parameters.AddWithValue("@p" + i, values[i]);
        object result = cmd.ExecuteScalar();
        // ExecuteScalar returns null when no row comes back, as after an INSERT, and then the new
        // auto-increment id is returned in its place. A NULL column comes back as DBNull.Value,
        // not null, so it passes through unchanged; the mapping test relies on this.
        return result ?? cmd.LastInsertedId;
    }

    /// <summary>
    /// The first 10 of the 32 hex digits of a new Guid, added to names so each test's rows and
    /// files do not collide with any others.
    /// </summary>
    private static string Tag() => Guid.NewGuid().ToString("N")[..10];

    /// <summary>The antiforgery token that a page's forms carry.</summary>
    private static string Token(string page) => Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;

    /// <summary>A user, a category and a sub-category of it; returns their ids.</summary>
    private static (long User, long Category, long SubCategory) Rows(string tag)
    {
        // Each INSERT gives back its new id through Sql's LastInsertedId fallback, which links the
        // user to the category and the category to the sub-category; the sub-category's icon name
        // is icon{tag}.png.
        long user = Convert.ToInt64(Sql("INSERT INTO user (UserName) VALUES (@p0)", "u" + tag));
        long category = Convert.ToInt64(Sql("INSERT INTO category (CategoryName, UserId) VALUES (@p0, @p1)", "cat" + tag, user));
        long sub = Convert.ToInt64(Sql("INSERT INTO subcategory (SubCategoryName, CategoryId, UserId, SubCategoryIconUrl) VALUES (@p0, @p1, @p2, @p3)", "sub" + tag, category, user, "icon" + tag + ".png"));
        return (user, category, sub);
    }

    [Fact]
    public async Task SignInGuardsThePages()
    {
        // A client that never signs in: every admin page it asks for must redirect to the login
        // page.
        var anonymous = Client();
        foreach (var url in new[] { "Category/CreateCategory", "Category/GetCategories", "SubCategories/GetSubCategories", "SubSubCategory/CreateSubSubCategory", "SubSubCategory/SubSubCategoryMapping", "Posts/Index" })
        {
            var response = await anonymous.GetAsync("/Admin/" + url);
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal("/Admin/Home/Login", response.Headers.Location?.OriginalString);
        }
        // The login page itself is open to it and shows the password field.
        Assert.Contains("name=\"Password\"", await Page(anonymous, "/Admin/Home/Login"));
        // The posts that write rows and files need the session too.
        string tag = Tag();
        // A null file sends no file at all. The same set of fields goes to every endpoint and
        // covers the names each one's form uses in the tests below, so a post that got past the
        // guard would have what it needs to write a row.
        foreach (var (url, file) in new[] { ("Category/CreateCategory", "file"), ("SubCategories/CreateSubCategory", "file"), ("SubSubCategory/CreateSubSubCategory", "file"), ("SubSubCategory/SubSubCategoryMapping", null), ("Utilities/UploadFiles", "myFiles"), ("Utilities/UploadFilesByUserId", "myFiles") })
        {
            var response = await anonymous.PostAsync("/Admin/" + url, Upload(file, file == null ? null : "anon" + tag + ".png",
                ("CreateCategory", "anon" + tag), ("Countrydata", "x"), ("subcategory", "anon" + tag), ("subsubcategory", "anon" + tag), ("UserId", "1"), ("typeid", "1"), ("categoryid", "1"), ("SubSubCategory", "1")));
            Assert.Equal("/Admin/Home/Login", response.Headers.Location?.OriginalString);
        }
        // One query adds up the matches in category, subcategory and utilities, so a total of 0
        // shows that none of the refused posts wrote anything.
        Assert.Equal(0L, Convert.ToInt64(Sql("SELECT (SELECT COUNT(*) FROM category WHERE CategoryName = @p0) + (SELECT COUNT(*) FROM subcategory WHERE SubCategoryName = @p0) + (SELECT COUNT(*) FROM utilities WHERE FileName = @p1)", "anon" + tag, "anon" + tag + ".png")));
        // A wrong password renders the login page again with status 200 and an error message, and
        // gives no session: Posts/Index still redirects.
        var wrong = await anonymous.PostAsync("/Admin/Home/Login", Fields(("UserName", "admin"), ("Password", "wrong" + Tag())));
        Assert.Equal(HttpStatusCode.OK, wrong.StatusCode);
        Assert.Contains("Wrong user name or password.", await wrong.Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.Redirect, (await anonymous.GetAsync("/Admin/Posts/Index")).StatusCode);

        var client = await SignIn();
        await Page(client, "/Admin/Category/GetCategories");
    }

    [Fact]
    public async Task CategoriesCreateListUpdateDelete()
    {
        var client = await SignIn();
        string tag = Tag();
        // Two countries are seeded, the second with IsActive 0; the create page must list only the
        // active one.
        Sql("INSERT INTO country (CountryName) VALUES (@p0)", "land" + tag);
        Sql("INSERT INTO country (CountryName, IsActive) VALUES (@p0, 0)", "gone" + tag);
        await Page(client, "/Admin/Category/Index");
        string create = await Page(client, "/Admin/Category/CreateCategory");
        Assert.Contains("land" + tag, create);
        Assert.DoesNotContain("gone" + tag, create);

        // A .gif name is refused with this message, and no category row is written.
        Assert.Equal("please check the extension", await Json(await client.PostAsync("/Admin/Category/CreateCategory",
            Upload("file", "icon.gif", ("CreateCategory", "bad" + tag), ("Countrydata", "land" + tag), ("UserId", "1")))));
        Assert.Equal(0L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM category WHERE CategoryName = @p0", "bad" + tag)));

        Assert.Equal("File upload success", await Json(await client.PostAsync("/Admin/Category/CreateCategory",
            Upload("file", "icon.png", ("CreateCategory", "cat" + tag), ("Countrydata", "land" + tag), ("UserId", "1")))));
        long id = Convert.ToInt64(Sql("SELECT CategoryId FROM category WHERE CategoryName = @p0", "cat" + tag));
        string icon = (string)Sql("SELECT CategoryIconUrl FROM category WHERE CategoryId = @p0", id);
        // The stored icon is resized: the 40-pixel-wide upload decodes at 512 pixels wide. The
        // relative path resolves against the test process's working directory, so the check sees
        // the app's file only when both share that directory.
        using (var image = SKBitmap.Decode("Assets/FileManager/CategoryImages/" + icon))
            Assert.Equal(512, image.Width);
        // The same file is also served over HTTP under the same path.
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync("/Assets/FileManager/CategoryImages/" + icon)).StatusCode);
        string list = await Page(client, "/Admin/Category/GetCategories");
        Assert.Contains("cat" + tag, list);
        Assert.Contains(icon, list);

        // An update without a file answers Updated, keeps the old icon name, and still writes the
        // new country.
        Assert.Equal("Updated", await Json(await client.PostAsync("/Admin/Category/UpdateCategory",
            Upload("file", null, ("categoryname", "renamed" + tag), ("Categoryid", id.ToString()), ("countrydata", "other" + tag)))));
        Assert.Equal(icon, (string)Sql("SELECT CategoryIconUrl FROM category WHERE CategoryId = @p0", id));
        Assert.Equal("other" + tag, (string)Sql("SELECT CategoryCountry FROM category WHERE CategoryId = @p0", id));

        // An update with a file answers File upload success and stores a new icon name that ends
        // with the uploaded .jpg extension.
        Assert.Equal("File upload success", await Json(await client.PostAsync("/Admin/Category/UpdateCategory",
            Upload("file", "new.jpg", ("categoryname", "renamed" + tag), ("Categoryid", id.ToString()), ("countrydata", "other" + tag)))));
        string newIcon = (string)Sql("SELECT CategoryIconUrl FROM category WHERE CategoryId = @p0", id);
        Assert.NotEqual(icon, newIcon);
        Assert.EndsWith(".jpg", newIcon);
        list = await Page(client, "/Admin/Category/GetCategories");
        Assert.Contains(newIcon, list);

        // Delete is a POST that carries the list page's antiforgery token. It redirects to the
        // list and marks the row deleted, setting IsDeleted to 1, instead of removing it; the row
        // then drops out of the list.
        var deleted = await client.PostAsync("/Admin/Category/DeleteCategory/" + id, Fields(("__RequestVerificationToken", Token(list))));
        Assert.Equal("/Admin/Category/GetCategories", deleted.Headers.Location?.OriginalString);
        Assert.Equal(1L, Convert.ToInt64(Sql("SELECT IsDeleted FROM category WHERE CategoryId = @p0", id)));
        Assert.DoesNotContain("renamed" + tag, await Page(client, "/Admin/Category/GetCategories"));
    }

    [Fact]
    public async Task SubCategoriesCreateListUpdateDelete()
    {
        var client = await SignIn();
        string tag = Tag();
        var rows = Rows(tag);
        await Page(client, "/Admin/SubCategories/Index");
        Assert.Contains("cat" + tag, await Page(client, "/Admin/SubCategories/CreateSubCategory"));

        // Creating a sub-category with no file is refused with the extension message, and no row
        // is written.
        Assert.Equal("please check the extension", await Json(await client.PostAsync("/Admin/SubCategories/CreateSubCategory",
            Upload("file", null, ("category", rows.Category.ToString()), ("subcategory", "none" + tag), ("UserId", rows.User.ToString())))));
        Assert.Equal(0L, Convert.ToInt64(Sql("SELECT COUNT(*) FROM subcategory WHERE SubCategoryName = @p0", "none" + tag)));
        Assert.Equal("File upload success", await Json(await client.PostAsync("/Admin/SubCategories/CreateSubCategory",
            Upload("file", "icon.jpeg", ("category", rows.Category.ToString()), ("subcategory", "made" + tag), ("UserId", rows.User.ToString())))));
        long id = Convert.ToInt64(Sql("SELECT SubCategoryId FROM subcategory WHERE SubCategoryName = @p0", "made" + tag));
        string icon = (string)Sql("SELECT SubCategoryIconUrl FROM subcategory WHERE SubCategoryId = @p0", id);
        // The file lands under SubcategoryImages, checked through the same
        // working-directory-relative path as the category icon.
        Assert.True(File.Exists("Assets/FileManager/SubcategoryImages/" + icon));
        string list = await Page(client, "/Admin/SubCategories/GetSubCategories");
        Assert.Contains("made" + tag, list);
        Assert.Contains(icon, list);
        // In the list, the sub-category name is followed in the next cell by its category's name,
        // with only whitespace between the two cells.
        Assert.Matches("made" + tag + "</td>\\s*<td>cat" + tag, list);

        // An update without a file keeps both the icon and the parent category as they were.
        Assert.Equal("Updated", await Json(await client.PostAsync("/Admin/SubCategories/UpdateSubCategory",
            Upload("file", null, ("SubCategoryName", "renamed" + tag), ("Subcategoryid", id.ToString())))));
        Assert.Equal(icon, (string)Sql("SELECT SubCategoryIconUrl FROM subcategory WHERE SubCategoryId = @p0", id));
        Assert.Equal(rows.Category, Convert.ToInt64(Sql("SELECT CategoryId FROM subcategory WHERE SubCategoryId = @p0", id)));
        list = await Page(client, "/Admin/SubCategories/GetSubCategories");
        Assert.Contains("renamed" + tag, list);

        // A plain link (GET) deletes nothing; the list's Delete button posts with the page's token.
        Assert.Equal(HttpStatusCode.MethodNotAllowed, (await client.GetAsync("/Admin/SubCategories/DeleteSubCategory/" + id)).StatusCode);
        Assert.Equal(0L, Convert.ToInt64(Sql("SELECT IsDeleted FROM subcategory WHERE SubCategoryId = @p0", id)));
        // The token comes from the list page fetched just before, so the post carries a token that
        // page issued.
        var deleted = await client.PostAsync("/Admin/SubCategories/DeleteSubCategory/" + id, Fields(("__RequestVerificationToken", Token(list))));
        Assert.Equal("/Admin/SubCategories/GetSubCategories", deleted.Headers.Location?.OriginalString);
        Assert.DoesNotContain("renamed" + tag, await Page(client, "/Admin/SubCategories/GetSubCategories"));
    }

    [Fact]
    public async Task SubSubCategoriesCreateListUpdateDelete()
    {
        var client = await SignIn();
        string tag = Tag();
        var rows = Rows(tag);
        await Page(client, "/Admin/SubSubCategory/Index");
        Assert.Contains("sub" + tag, await Page(client, "/Admin/SubSubCategory/CreateSubSubCategory"));

        // The type sent with the form (4) is stored on the new row, and the update below, sent
        // without a type or a file, leaves it at 4.
        Assert.Equal("File upload success", await Json(await client.PostAsync("/Admin/SubSubCategory/CreateSubSubCategory",
            Upload("file", "icon.png", ("subcategory", rows.SubCategory.ToString()), ("subsubcategory", "made" + tag), ("UserId", rows.User.ToString()), ("type", "4")))));
        long id = Convert.ToInt64(Sql("SELECT SubSubCategoryId FROM subsubcategory WHERE SubSubCategoryName = @p0", "made" + tag));
        Assert.Equal(4L, Convert.ToInt64(Sql("SELECT Type FROM subsubcategory WHERE SubSubCategoryId = @p0", id)));
        string icon = (string)Sql("SELECT SubSubCategoryIconUrl FROM subsubcategory WHERE SubSubCategoryId = @p0", id);
        Assert.True(File.Exists("Assets/FileManager/SubSubcategoryImages/" + icon));
        string list = await Page(client, "/Admin/SubSubCategory/GetSubSubCategories");
        Assert.Contains(icon, list);
        // The list shows the sub-sub-category name followed by its parent sub-category's name.
        Assert.Matches("made" + tag + "</td>\\s*<td>sub" + tag, list);

        Assert.Equal("Updated", await Json(await client.PostAsync("/Admin/SubSubCategory/UpdateSubSubCategory",
            Upload("file", null, ("SubSubCategoryName", "renamed" + tag), ("subsubcategoryid", id.ToString())))));
        Assert.Equal(icon, (string)Sql("SELECT SubSubCategoryIconUrl FROM subsubcategory WHERE SubSubCategoryId = @p0", id));
        Assert.Equal(4L, Convert.ToInt64(Sql("SELECT Type FROM subsubcategory WHERE SubSubCategoryId = @p0", id)));
        list = await Page(client, "/Admin/SubSubCategory/GetSubSubCategories");
        Assert.Contains("renamed" + tag, list);

        var deleted = await client.PostAsync("/Admin/SubSubCategory/DeleteSubSubCategory/" + id, Fields(("__RequestVerificationToken", Token(list))));
        Assert.Equal("/Admin/SubSubCategory/GetSubSubCategories", deleted.Headers.Location?.OriginalString);
        Assert.DoesNotContain("renamed" + tag, await Page(client, "/Admin/SubSubCategory/GetSubSubCategories"));
    }

    [Fact]
    public async Task MappingByTypeWithAndWithoutSelection()
    {
        var client = await SignIn();
        string tag = Tag();
        var rows = Rows(tag);
        // A second sub-category of the same category, with no Type, shows that only the selected
        // one changes; target is a separate category for the selected one to move to.
        long other = Convert.ToInt64(Sql("INSERT INTO subcategory (SubCategoryName, CategoryId, UserId) VALUES (@p0, @p1, @p2)", "other" + tag, rows.Category, rows.User));
        long target = Convert.ToInt64(Sql("INSERT INTO category (CategoryName) VALUES (@p0)", "target" + tag));
        Assert.Contains("target" + tag, await Page(client, "/Admin/SubSubCategory/SubSubCategoryMapping"));
        // Type is returned raw, so a NULL column shows up as DBNull.Value, while CategoryId is
        // converted to long.
        Func<long, object> type = sub => Sql("SELECT Type FROM subcategory WHERE SubCategoryId = @p0", sub);
        Func<long, long> category = sub => Convert.ToInt64(Sql("SELECT CategoryId FROM subcategory WHERE SubCategoryId = @p0", sub));

        // Type 1: the selected sub-category takes the type and the category; the others stay as they are.
        Assert.Equal("Updated", await Json(await client.PostAsync("/Admin/SubSubCategory/SubSubCategoryMapping",
            Fields(("UserId", rows.User.ToString()), ("typeid", "1"), ("categoryid", target.ToString()), ("SubSubCategory", rows.SubCategory.ToString())))));
        Assert.Equal(1L, Convert.ToInt64(type(rows.SubCategory)));
        Assert.Equal(target, category(rows.SubCategory));
        Assert.Equal(DBNull.Value, type(other));
        Assert.Equal(rows.Category, category(other));

        // Another type: a sub-sub-category row of that type for the selected sub-category, which takes the type and the category.
        Assert.Equal("Updated", await Json(await client.PostAsync("/Admin/SubSubCategory/SubSubCategoryMapping",
            Fields(("UserId", rows.User.ToString()), ("typeid", "2"), ("categoryid", rows.Category.ToString()), ("SubSubCategory", rows.SubCategory.ToString())))));
        Assert.Equal(2L, Convert.ToInt64(Sql("SELECT Type FROM subsubcategory WHERE SubCategoryId = @p0 AND UserId = @p1", rows.SubCategory, rows.User)));
        Assert.Equal(2L, Convert.ToInt64(type(rows.SubCategory)));
        // This time categoryid was the original category, so the selected sub-category moves back
        // from target to it.
        Assert.Equal(rows.Category, category(rows.SubCategory));
        Assert.Equal(DBNull.Value, type(other));

        // No selection: nothing is mapped.
        Assert.Equal("Updated", await Json(await client.PostAsync("/Admin/SubSubCategory/SubSubCategoryMapping",
            Fields(("UserId", rows.User.ToString()), ("typeid", "3"), ("categoryid", target.ToString())))));
        // The post still answers Updated, and the values left by the type 2 mapping stay as they
        // were.
        Assert.Equal(2L, Convert.ToInt64(type(rows.SubCategory)));
        Assert.Equal(rows.Category, category(rows.SubCategory));
        Assert.Equal(DBNull.Value, type(other));
    }

    [Fact]
    public async Task PostsListAndDetails()
    {
        var client = await SignIn();
        string tag = Tag();
        var rows = Rows(tag);
        // A post with status Published, tied to the seeded user, category and sub-category.
        long post = Convert.ToInt64(Sql("INSERT INTO post (UserId, CategoryId, SubCategoryId, PostTitle, PostStatus) VALUES (@p0, @p1, @p2, @p3, 'Published')",
            rows.User, rows.Category, rows.SubCategory, "title" + tag));
        await Page(client, "/Admin/Posts/Index");
        string details = await Page(client, "/Admin/Posts/ViewPostDetails?PostId=" + post);
        Assert.Contains("title" + tag, details);
        Assert.Contains("Published", details);
        // An id a million past the new one shows no post, yet the page still answers 200, because
        // Page asserts OK.
        Assert.DoesNotContain("title" + tag, await Page(client, "/Admin/Posts/ViewPostDetails?PostId=" + (post + 1000000)));
    }

    /// <summary>Presses the Delete page's button (its form with the page's antiforgery token): back to Index, the row gone.</summary>
    private static async Task ConfirmDelete(HttpClient client, string controller, long id)
    {
        string page = await Page(client, $"/Admin/{controller}/Delete/{id}");
        // The form action is read from the page rather than built by hand, so the test posts
        // exactly where the button would.
        string action = Regex.Match(page, "<form action=\"([^\"]+)\" method=\"post\">").Groups[1].Value;
        var response = await client.PostAsync(action, Fields(("__RequestVerificationToken", Token(page))));
        // Success redirects to the controller's index, after which Details for the same id returns
        // 404.
        Assert.Equal($"/Admin/{controller}", response.Headers.Location?.OriginalString);
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync($"/Admin/{controller}/Details/{id}")).StatusCode);
    }

    [Fact]
    public async Task SubCategoryPagesOverEf()
    {
        var client = await SignIn();
        string tag = Tag();
        var rows = Rows(tag);
        Assert.Contains("sub" + tag, await Page(client, "/Admin/SubCategory/Index"));
        string details = await Page(client, "/Admin/SubCategory/Details/" + rows.SubCategory);
        Assert.Contains("sub" + tag, details);
        Assert.Contains("cat" + tag, details);
        Assert.Contains("icon" + tag + ".png", details);
        Assert.Contains("sub" + tag, await Page(client, "/Admin/SubCategory/Delete/" + rows.SubCategory));
        // No id at all, or an id a million past the seeded row, gives 404 on both Details and
        // Delete.
        foreach (var url in new[] { "Details", "Delete", "Details/" + (rows.SubCategory + 1000000), "Delete/" + (rows.SubCategory + 1000000) })
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Admin/SubCategory/" + url)).StatusCode);
        // A client that never signed in can still load the Delete page and its token, but its post
        // is redirected to login; the Details load that follows shows the row is still there.
        var anonymous = Client();
        string token = Token(await Page(anonymous, "/Admin/SubCategory/Delete/" + rows.SubCategory));
        var refused = await anonymous.PostAsync("/Admin/SubCategory/Delete/" + rows.SubCategory, Fields(("__RequestVerificationToken", token)));
        Assert.Equal("/Admin/Home/Login", refused.Headers.Location?.OriginalString);
        await Page(client, "/Admin/SubCategory/Details/" + rows.SubCategory);
        await ConfirmDelete(client, "SubCategory", rows.SubCategory);
    }

    [Fact]
    public async Task SubSubCategoryPagesOverEf()
    {
        var client = await SignIn();
        string tag = Tag();
        var rows = Rows(tag);
        // Inserted straight into the table with Type 7 under the seeded sub-category; its Details
        // and Delete pages must show both its own name and its sub-category's name.
        long id = Convert.ToInt64(Sql("INSERT INTO subsubcategory (SubSubCategoryName, SubCategoryId, UserId, Type) VALUES (@p0, @p1, @p2, 7)", "ssc" + tag, rows.SubCategory, rows.User));
        Assert.Contains("ssc" + tag, await Page(client, "/Admin/SubSubCategories/Index"));
        string details = await Page(client, "/Admin/SubSubCategories/Details/" + id);
        Assert.Contains("ssc" + tag, details);
        Assert.Contains("sub" + tag, details);
        string delete = await Page(client, "/Admin/SubSubCategories/Delete/" + id);
        Assert.Contains("ssc" + tag, delete);
        Assert.Contains("sub" + tag, delete);
        foreach (var url in new[] { "Details", "Delete", "Details/" + (id + 1000000), "Delete/" + (id + 1000000) })
            Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Admin/SubSubCategories/" + url)).StatusCode);
        await ConfirmDelete(client, "SubSubCategories", id);
    }

    [Fact]
    public async Task UtilitiesUploadReplaceListDelete()
    {
        var client = await SignIn();
        string tag = Tag();
        // The token from the uploader page is kept for the delete post at the end.
        string token = Token(await Page(client, "/Admin/Utilities/FileUploader"));
        // GetFiles lists the stored files as JSON with camelCase keys; the helper does not check
        // the response's status.
        Func<Task<JArray>> files = async () => JArray.Parse(await (await client.GetAsync("/Admin/Utilities/GetFiles")).Content.ReadAsStringAsync());

        // UploadFiles stores the posted UtilityType as the file's categoryType and records an
        // iconUrl for it under Assets/FileManager/Utilities.
        Assert.Equal("File upload success", await Json(await client.PostAsync("/Admin/Utilities/UploadFiles",
            Upload("myFiles", "first" + tag + ".png", ("UtilityType", "type" + tag)))));
        var first = (await files()).Single(f => (string)f["fileName"] == "first" + tag + ".png");
        Assert.Equal("type" + tag, (string)first["categoryType"]);
        string firstPath = "Assets/FileManager/Utilities/" + (string)first["iconUrl"];
        Assert.True(File.Exists(firstPath));

        // A refused file leaves the icon in place.
        Assert.Equal("please check the extension", await Json(await client.PostAsync("/Admin/Utilities/UploadFiles",
            Upload("myFiles", "bad" + tag + ".gif", ("UtilityType", "type" + tag), ("iConUrl", firstPath)))));
        Assert.True(File.Exists(firstPath));

        // Replacing an icon inside Assets/FileManager/Utilities deletes it and stores the new file.
        Assert.Equal("File upload success", await Json(await client.PostAsync("/Admin/Utilities/UploadFiles",
            Upload("myFiles", "second" + tag + ".png", ("UtilityType", "type" + tag), ("iConUrl", firstPath)))));
        Assert.False(File.Exists(firstPath));
        var second = (await files()).Single(f => (string)f["fileName"] == "second" + tag + ".png");
        Assert.True(File.Exists("Assets/FileManager/Utilities/" + (string)second["iconUrl"]));

        // A path outside it is left alone and nothing is stored.
        string outside = Path.Combine(Path.GetTempPath(), "outside" + tag + ".png");
        File.WriteAllText(outside, "keep");
        // The answer here is an empty JSON string; the temp file is removed right after the check.
        Assert.Equal("", await Json(await client.PostAsync("/Admin/Utilities/UploadFiles",
            Upload("myFiles", "third" + tag + ".png", ("UtilityType", "type" + tag), ("iConUrl", outside)))));
        Assert.True(File.Exists(outside));
        File.Delete(outside);
        Assert.DoesNotContain(await files(), f => (string)f["fileName"] == "third" + tag + ".png");

        // UploadFilesByUserId records the posted UserId on the new utilities row.
        Assert.Equal("File upload success", await Json(await client.PostAsync("/Admin/Utilities/UploadFilesByUserId",
            Upload("myFiles", "user" + tag + ".jpg", ("UserId", "1")))));
        var byUser = (await files()).Single(f => (string)f["fileName"] == "user" + tag + ".jpg");
        Assert.Equal(1L, Convert.ToInt64(Sql("SELECT UserId FROM utilities WHERE UtilityId = @p0", (long)byUser["utilityId"])));

        // Deleting by utilityId with the uploader page's token answers an empty string, and the
        // file no longer appears in the list.
        Assert.Equal("", await Json(await client.PostAsync("/Admin/Utilities/DeleteUploadedFiles",
            Fields(("Id", ((long)byUser["utilityId"]).ToString()), ("__RequestVerificationToken", token)))));
        Assert.DoesNotContain(await files(), f => (long)f["utilityId"] == (long)byUser["utilityId"]);
    }
}
