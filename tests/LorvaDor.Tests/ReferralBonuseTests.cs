/*
 * Tests IReferralBonuse against the app's database, reading JSON envelopes whose Data is itself a
 * JSON string. Each test resolves the service from one scope, and a random referral type from 1000
 * up keeps its rows apart from others.
 */
using DalvoVik.ReferralBonuse;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;

namespace LorvaDor.Tests;

public class ReferralBonuseTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public ReferralBonuseTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Resolves from the caller's scope so that all calls in a test share its scoped services.
    /// </summary>
    private IReferralBonuse Service(IServiceScope scope) => scope.ServiceProvider.GetRequiredService<IReferralBonuse>();

    [Fact]
    public async Task SaveUpdateGetListDelete()
    {
        using var scope = _factory.Services.CreateScope();
        int type = Random.Shared.Next(1000, int.MaxValue);
        Assert.True((bool)JObject.Parse(await Service(scope).Save(type, 1, "10", "20"))["IsSuccess"]);

        var list = JArray.Parse((string)JObject.Parse(await Service(scope).List())["Data"]);
        // The id is found in the list by this type; Single also fails if the type appears twice.
        int id = (int)list.Single(r => (int)r["ReferralType"] == type)["Id"];

        Assert.True((bool)JObject.Parse(await Service(scope).Update(id, type, 2, "15", "25"))["IsSuccess"]);
        var got = JObject.Parse((string)JObject.Parse(await Service(scope).GetDataById(id))["Data"]);
        // The update's third argument comes back as BonusType and its fourth as SenderFixedAmount,
        // still a string.
        Assert.Equal("15", (string)got["SenderFixedAmount"]);
        Assert.Equal(2, (int)got["BonusType"]);
        Assert.True((bool)JObject.Parse(await Service(scope).ReferData())["IsSuccess"]);

        Assert.True((bool)JObject.Parse(await Service(scope).DeleteFixedRefer(id))["IsSuccess"]);
        // After deletion, the id is no longer found.
        Assert.False((bool)JObject.Parse(await Service(scope).GetDataById(id))["IsSuccess"]);
    }

    [Fact]
    public async Task SecondLiveSettingOfATypeIsRefusedUntilTheFirstIsDeleted()
    {
        using var scope = _factory.Services.CreateScope();
        int type = Random.Shared.Next(1000, int.MaxValue);
        await Service(scope).Save(type, 1, "10", "20");

        // While the first setting of the type exists, a second save is refused.
        var second = JObject.Parse(await Service(scope).Save(type, 1, "30", "40"));
        Assert.False((bool)second["IsSuccess"]);
        Assert.Equal("Referral Type Already Exists please select another", (string)second["ErrorMessage"]);

        var list = JArray.Parse((string)JObject.Parse(await Service(scope).List())["Data"]);
        await Service(scope).DeleteFixedRefer((int)list.Single(r => (int)r["ReferralType"] == type)["Id"]);
        // Once the first setting is deleted, the type can be saved again.
        Assert.True((bool)JObject.Parse(await Service(scope).Save(type, 1, "30", "40"))["IsSuccess"]);
    }

    [Fact]
    public async Task MissingSettingIsNotFound()
    {
        using var scope = _factory.Services.CreateScope();
        // No row has id -1, so update and delete both report failure.
        Assert.False((bool)JObject.Parse(await Service(scope).Update(-1, 1, 1, "1", "1"))["IsSuccess"]);
        Assert.False((bool)JObject.Parse(await Service(scope).DeleteFixedRefer(-1))["IsSuccess"]);
    }
}
