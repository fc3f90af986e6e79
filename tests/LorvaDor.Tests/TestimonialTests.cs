/*
 * Drives the testimonial service end to end through the test host by adding, renaming, attaching
 * an image path, reading back, paging, deleting and re-adding records built from one unique name.
 * Each step resolves a fresh service, and every response is a JSON string whose Data field holds a
 * second serialized JSON string.
 */
using DalvoVik.Testimonial;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class TestimonialTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public TestimonialTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Each call opens its own DI scope, so no scoped state such as a tracked context carries from
    /// one step to the next.
    /// </summary>
    private ITestimonial Service() => _factory.Services.CreateScope().ServiceProvider.GetRequiredService<ITestimonial>();

    /// <summary>
    /// Data is a string, not an object, so it is cast to string and parsed a second time.
    /// </summary>
    private static JObject Data(string json) => JObject.Parse((string)JObject.Parse(json)["Data"]);

    [Fact]
    public async Task AddUpdateMapFileGetPageAndDelete()
    {
        // The Guid suffix keeps names unique in a shared database, so duplicate checks and the
        // search below see only this test's rows.
        string name = "te" + Guid.NewGuid().ToString("N");
        long id = (long)Data(await Service().AddTestimonial(new Testimonials { Name = name }, 1))["TestimonialId"];
        // Adding the same name again must fail with exactly this message text.
        Assert.Equal(" Name already exists.", (string)JObject.Parse(await Service().AddTestimonial(new Testimonials { Name = name }, 1))["ErrorMessage"]);
        await Service().AddTestimonial(new Testimonials { Name = name + "y" }, 1);
        // Renaming the first record to its sibling's name must be rejected.
        Assert.Equal("Testimonial Name already exists.", (string)JObject.Parse(await Service().UpdateTestimonial(new Testimonials { TestimonialId = id, Name = name + "y" }, 1))["ErrorMessage"]);
        Assert.Equal(name + "x", (string)Data(await Service().UpdateTestimonial(new Testimonials { TestimonialId = id, Name = name + "x" }, 1))["Name"]);

        Service().MapFileUrl(id, "Files/Photo.PNG");
        Assert.Equal("Files/Photo.PNG", (string)Data(await Service().GetDataById(id))["ImageUrl"]);
        Assert.Equal(name + "x", (string)Data(await Service().GetTestimonialById(id))["Name"]);

        // The upper-cased search matches both the "x" and "y" rows, so the total is 2, and page 2
        // of size 1 sorted ascending by Name holds the "y" row.
        var page = await Service().GetTestimonialData(name.ToUpper(), 2, 1, "Name", "asc");
        Assert.Equal(2, page.Item2);
        Assert.Equal(name + "y", (string)JArray.Parse(page.Item1).Single()["Name"]);
        int valid = JArray.Parse((string)JObject.Parse(Service().ListOfTestimonial())["Data"]).Count;
        // The literal string "null" and the empty string both act as no filter, giving the same
        // count as ListOfTestimonial.
        Assert.Equal(valid, (await Service().GetTestimonialData("null", 1, 1, null, "desc")).Item2);
        Assert.Equal(valid, (await Service().GetTestimonialData("", 1, 1, null, "desc")).Item2);

        Assert.True((bool)JObject.Parse(Service().DeleteTestimonial(1, id))["IsSuccess"]);
        Assert.DoesNotContain(JArray.Parse((string)JObject.Parse(Service().ListOfTestimonial())["Data"]), t => (long)t["TestimonialId"] == id);
        // After deletion the record is still readable by id but reports IsValid false, while the
        // list above no longer shows it.
        Assert.False((bool)Data(await Service().GetTestimonialById(id))["IsValid"]);
        // The deleted record no longer blocks its name, so adding it again succeeds.
        Assert.True((bool)JObject.Parse(await Service().AddTestimonial(new Testimonials { Name = name + "x" }, 1))["IsSuccess"]);
        Assert.False((bool)JObject.Parse(await Service().UpdateTestimonial(new Testimonials { TestimonialId = -1, Name = name + "z" }, 1))["IsSuccess"]);
    }
}
