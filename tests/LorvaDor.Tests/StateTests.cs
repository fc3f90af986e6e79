/*
 * Tests the IState service for states and cities against the app's database. Every call resolves
 * the service from a new scope, and replies are JSON whose Data holds a nested JSON string. GUID
 * names keep the rows apart, and each test's steps depend on ids made earlier, so they run in
 * order.
 */
using DalvoVik.State;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class StateTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public StateTests(WebApplicationFactory<Program> factory) => _factory = factory;

    private IState Service() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<IState>();

    private static JObject Data(string json) => JObject.Parse((string)JObject.Parse(json)["Data"]);

    private static JArray List(string json) => JArray.Parse((string)JObject.Parse(json)["Data"]);

    [Fact]
    public async Task StateAddUpdateGetPageAndDelete()
    {
        string name = "st" + Guid.NewGuid().ToString("N");
        int id = (int)Data(await Service().AddState(new States { StateName = name }, 1))["StateId"];
        // The add and update paths word their duplicate messages differently, and the add message
        // starts with a space.
        Assert.Equal(" Name already exists.", (string)JObject.Parse(await Service().AddState(new States { StateName = name }, 1))["ErrorMessage"]);
        await Service().AddState(new States { StateName = name + "a" }, 1);
        Assert.Equal("State Name already exists.", (string)JObject.Parse(await Service().UpdateState(new States { StateId = id, StateName = name + "a" }, 1))["ErrorMessage"]);
        Assert.Equal(name + "b", (string)Data(await Service().UpdateState(new States { StateId = id, StateName = name + "b" }, 1))["StateName"]);
        Assert.Equal(name + "b", (string)Data(await Service().GetDataById(id))["StateName"]);

        // The upper-case search still finds name+"a" and name+"b". Ordered by StateId descending,
        // the newer row comes first, so page 2 of size 1 holds the first row, id.
        var page = await Service().GetStateData(name.ToUpper(), 2, 1, "StateId", "desc");
        Assert.Equal(2, page.Item2);
        Assert.Equal(id, (int)JArray.Parse(page.Item1).Single()["StateId"]);
        // "null" and an empty search both count every state that ListOfState returns.
        int valid = List(Service().ListOfState()).Count;
        Assert.Equal(valid, (await Service().GetStateData("null", 1, 1, null, null)).Item2);
        Assert.Equal(valid, (await Service().GetStateData("", 1, 1, null, null)).Item2);
        // name+"b" is on the older row, yet this descending default order puts it first.
        Assert.Equal(name + "b", (string)JArray.Parse((await Service().GetStateData(name, 1, 1, null, "desc")).Item1).Single()["StateName"]);

        Assert.True((bool)JObject.Parse(Service().DeleteState(1, id))["IsSuccess"]);
        Assert.DoesNotContain(List(Service().ListOfState()), s => (int)s["StateId"] == id);
        // Delete is soft: GetStateById still returns the row, with IsValid false.
        Assert.False((bool)Data(await Service().GetStateById(id))["IsValid"]);
        // The deleted name can be used again, so duplicate checks skip deleted rows.
        Assert.True((bool)JObject.Parse(await Service().AddState(new States { StateName = name + "b" }, 1))["IsSuccess"]);
    }

    [Fact]
    public async Task CityAddUpdateListByStatePageAndDelete()
    {
        int state = (int)Data(await Service().AddState(new States { StateName = "st" + Guid.NewGuid().ToString("N") }, 1))["StateId"];
        string name = "ci" + Guid.NewGuid().ToString("N");
        int court = (int)Data(await Service().AddCity(new City { CityName = name, StateId = state, IsHighCourtAvailable = true }, 1))["CityId"];
        int plain = (int)Data(await Service().AddCity(new City { CityName = name + "a", StateId = state }, 1))["CityId"];
        // The same name under another state is refused too, so city names are checked across
        // states.
        Assert.Equal(" City already exists.", (string)JObject.Parse(await Service().AddCity(new City { CityName = name, StateId = state + 1 }, 1))["ErrorMessage"]);
        Assert.Equal("City Name already exists.", (string)JObject.Parse(await Service().UpdateCity(new City { CityId = plain, CityName = name, StateId = state }, 1))["ErrorMessage"]);
        Assert.True((bool)JObject.Parse(await Service().UpdateCity(new City { CityId = plain, CityName = name + "b", StateId = state }, 1))["IsSuccess"]);
        Assert.Equal(name + "b", (string)Data(await Service().GetCityById(plain))["CityName"]);

        // ListOfCityByStateId gives only cities with a high court, while ListOfCityByState gives
        // all of them; they are sorted here so their order does not matter.
        Assert.Equal(new[] { court }, List(Service().ListOfCityByStateId(state)).Select(c => (int)c["CityId"]));
        Assert.Equal(new[] { court, plain }, List(Service().ListOfCityByState(state)).Select(c => (int)c["CityId"]).OrderBy(i => i));
        // State 0 lists cities of every state.
        Assert.Contains(List(Service().ListOfCityByState(0)), c => (int)c["CityId"] == plain);
        // name and name+"b" both match, and the second of two single-row pages holds plain.
        var page = await Service().GetCityData(name, 2, 1, null, null);
        Assert.Equal(2, page.Item2);
        Assert.Equal(plain, (int)JArray.Parse(page.Item1).Single()["CityId"]);
        Assert.Equal(name + "b", (string)JArray.Parse((await Service().GetCityData(name, 1, 1, null, "desc")).Item1).Single()["CityName"]);
        // "null" as the search counts every city that ListOfCity returns.
        Assert.Equal(List(Service().ListOfCity()).Count, (await Service().GetCityData("null", 1, 1, null, null)).Item2);

        Assert.True((bool)JObject.Parse(Service().DeleteCity(1, plain))["IsSuccess"]);
        Assert.DoesNotContain(List(Service().ListOfCity()), c => (int)c["CityId"] == plain);
        // Only court remains for the state after plain is deleted.
        Assert.Equal(new[] { court }, List(Service().ListOfCityByState(state)).Select(c => (int)c["CityId"]));
        Assert.False((bool)Data(await Service().GetCityById(plain))["IsValid"]);
    }
}
