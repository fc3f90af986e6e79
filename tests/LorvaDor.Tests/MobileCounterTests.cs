/*
 * Integration tests call IMobileCounter, whose methods return JSON strings with IsSuccess, a
 * message and a Data field that is itself a JSON string, so results are parsed twice. A counter is
 * seeded through DatabaseContext, renamed and given a value by Update, then read back by id and in
 * the full list; a missing id gives a not-found result.
 */
using DalvoVik.MobileCounter;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class MobileCounterTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public MobileCounterTests(WebApplicationFactory<Program> factory) => _factory = factory;

    [Fact]
    public async Task UpdateThenGetAndList()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var counter = new MobileCounter { Name = "downloads" };
        context.MobileCounters.Add(counter);
        await context.SaveChangesAsync();
        var service = scope.ServiceProvider.GetRequiredService<IMobileCounter>();

        var updated = JObject.Parse(await service.Update(counter.MobileCountersId, "installs", 42));
        Assert.True((bool)updated["IsSuccess"]);
        Assert.Equal("Mobile Counter updated successfully.", (string)updated["SuccessMessage"]);

        var got = JObject.Parse(await service.GetDataById(counter.MobileCountersId));
        // Data holds a serialized counter, so it is parsed again to reach Value.
        Assert.Equal(42, (int)JObject.Parse((string)got["Data"])["Value"]);

        var list = JObject.Parse(await service.List());
        Assert.Contains(JArray.Parse((string)list["Data"]), c => (long)c["MobileCountersId"] == counter.MobileCountersId && (string)c["Name"] == "installs");
    }

    [Fact]
    public async Task MissingCounterIsNotFound()
    {
        using var scope = _factory.Services.CreateScope();
        var service = scope.ServiceProvider.GetRequiredService<IMobileCounter>();

        // No counter has id -1, so Update fails with the not-found message and GetDataById fails
        // as well.
        var updated = JObject.Parse(await service.Update(-1, "x", 1));
        Assert.False((bool)updated["IsSuccess"]);
        Assert.Equal("Mobile Counter not found.", (string)updated["ErrorMessage"]);
        Assert.False((bool)JObject.Parse(await service.GetDataById(-1))["IsSuccess"]);
    }
}
