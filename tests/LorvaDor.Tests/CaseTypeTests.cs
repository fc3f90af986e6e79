/*
 * Integration tests for ICaseTypes. Its methods return a JSON envelope with IsSuccess,
 * ErrorMessage and Data, where Data is itself a JSON string, so it is parsed twice. The tests
 * cover unique names on add and update, a delete that only marks the row invalid, and the search
 * page that returns rows as JSON plus a total count.
 */
using DalvoVik.CaseTypes;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class CaseTypeTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public CaseTypeTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Every call resolves the service from a new scope, so each operation runs with its own
    /// context and no tracked state carries over.
    /// </summary>
    private ICaseTypes Service() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<ICaseTypes>();

    /// <summary>
    /// Parses the envelope, then parses the JSON string held in its Data field.
    /// </summary>
    private static JObject Data(string json) => JObject.Parse((string)JObject.Parse(json)["Data"]);

    [Fact]
    public async Task AddUpdateGetDeleteListAndSearch()
    {
        string name = "ct" + Guid.NewGuid().ToString("N");
        int id = (int)Data(await Service().AddCaseTypes(new CaseTypes { CaseTypeName = name }, 1))["CaseTypeId"];

        var dup = JObject.Parse(await Service().AddCaseTypes(new CaseTypes { CaseTypeName = name }, 1));
        Assert.False((bool)dup["IsSuccess"]);
        // The duplicate is refused with this exact message, leading space included.
        Assert.Equal(" Name already exists.", (string)dup["ErrorMessage"]);

        string other = "ct" + Guid.NewGuid().ToString("N");
        await Service().AddCaseTypes(new CaseTypes { CaseTypeName = other }, 1);
        // Renaming a case type to a name another case type already has is refused.
        Assert.False((bool)JObject.Parse(await Service().UpdateCaseTypes(new CaseTypes { CaseTypeId = id, CaseTypeName = other }, 1))["IsSuccess"]);
        Assert.Equal(name + "x", (string)Data(await Service().UpdateCaseTypes(new CaseTypes { CaseTypeId = id, CaseTypeName = name + "x" }, 1))["CaseTypeName"]);
        Assert.Equal(name + "x", (string)Data(await Service().GetDataById(id))["CaseTypeName"]);

        // The uppercased name still matches, and Item2 holds the total number of matches.
        var page = await Service().GetCaseTypesData(name.ToUpper(), 1, 10, null, "asc");
        Assert.Equal(1, page.Item2);
        Assert.Equal(id, (int)JArray.Parse(page.Item1).Single()["CaseTypeId"]);

        // Deletion is soft. The row drops out of ListOfCaseTypes and the search, but
        // GetCaseTypesById still returns it with IsValid false, and its name becomes free to add
        // again.
        Assert.True((bool)JObject.Parse(Service().DeleteCaseTypes(1, id))["IsSuccess"]);
        Assert.DoesNotContain(JArray.Parse((string)JObject.Parse(Service().ListOfCaseTypes())["Data"]), c => (int)c["CaseTypeId"] == id);
        Assert.Equal(0, (await Service().GetCaseTypesData(name, 1, 10, null, "asc")).Item2);
        Assert.False((bool)Data(await Service().GetCaseTypesById(id))["IsValid"]);
        Assert.True((bool)JObject.Parse(await Service().AddCaseTypes(new CaseTypes { CaseTypeName = name + "x" }, 1))["IsSuccess"]);
    }

    [Fact]
    public async Task NullAndEmptySearchMatchEveryRowAndPagesCountAll()
    {
        await Service().AddCaseTypes(new CaseTypes { CaseTypeName = "ct" + Guid.NewGuid().ToString("N") }, 1);
        await Service().AddCaseTypes(new CaseTypes { CaseTypeName = "ct" + Guid.NewGuid().ToString("N") }, 1);
        // The number of valid case types is the baseline for the totals below, which therefore
        // tolerate rows left by other tests.
        int valid = JArray.Parse((string)JObject.Parse(Service().ListOfCaseTypes())["Data"]).Count;

        // The text "null", an empty string and null all match every valid row. Page size 1 still
        // reports the full total in Item2.
        var all = await Service().GetCaseTypesData("null", 1, 1, "CaseTypeId", "desc");
        Assert.Equal(valid, all.Item2);
        Assert.Single(JArray.Parse(all.Item1));
        Assert.Equal(valid, (await Service().GetCaseTypesData("", 1, 1, null, null)).Item2);
        // Ordered by id descending, page 2 must hold a lower id than page 1.
        var second = await Service().GetCaseTypesData(null, 2, 1, "CaseTypeId", "desc");
        Assert.True((int)JArray.Parse(second.Item1).Single()["CaseTypeId"] < (int)JArray.Parse(all.Item1).Single()["CaseTypeId"]);
    }
}
