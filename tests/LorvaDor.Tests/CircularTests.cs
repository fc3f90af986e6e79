/*
 * Integration tests for ICircular, covering saving and finding circulars, the CircularLog entries
 * written along the way, the category levels and courts lists, and the admin page and count. The
 * page and count filter by role: an "Agency" caller sees only its own circulars, whatever their
 * IsValid. Rows are isolated by Guid-based titles and a random status of 1000 or more.
 */
using DalvoVik.Legal;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class CircularTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public CircularTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Saves at once so the RegistrationId is available as CreatedBy.
    /// </summary>
    private static long NewRegistration(DatabaseContext context)
    {
        var registration = new Registration { FirstName = "circular" };
        context.Registrations.Add(registration);
        context.SaveChanges();
        return registration.RegistrationId;
    }

    [Fact]
    public async Task SaveFindUpdateDeleteWritesLogs()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var service = scope.ServiceProvider.GetRequiredService<ICircular>();
        long owner = NewRegistration(context);
        string name = "circular-" + Guid.NewGuid();
        var circular = new Circular { Title = name, Url = name, CreatedBy = owner, ModifiedDate = DateTime.Now };

        // The first save succeeds; a later title or URL that repeats it is refused with false.
        Assert.True(await service.SaveCircularAsync(circular));
        Assert.False(await service.SaveCircularAsync(new Circular { Title = name, Url = name + "x", CreatedBy = owner }));
        Assert.False(await service.SaveCircularAsync(new Circular { Title = name + "x", Url = name, CreatedBy = owner }));
        // Within this scope the find returns the very instance that was saved, not a new copy.
        Assert.Same(circular, await service.FindCircularByIDAsync(circular.CircularID));
        Assert.Equal(owner, (await service.GetCircularWithRegistartion(circular.CircularID)).Registration.RegistrationId);

        circular.Status = 2;
        Assert.True(await service.UpdateCircularAsync(circular));
        // The delete writes no log entry, so only the add and the update remain, and the log rows
        // outlive the circular.
        Assert.True(await service.DeleteCircularAsync(circular));
        Assert.Null(await service.FindCircularByIDAsync(circular.CircularID));
        Assert.Equal(new[] { "Add Circular", "Update Circular" }, context.CircularLog.Where(l => l.CircularID == circular.CircularID).OrderBy(l => l.CircularLogId).Select(l => l.Remarks).ToArray());

        Assert.True(await service.SaveCircularListAsync(new List<Circular> { new Circular { Title = name + "1", Url = name + "1", CreatedBy = owner }, new Circular { Title = name + "2", Url = name + "2", CreatedBy = owner } }));
        Assert.Equal(2, context.Circular.Count(a => a.Title.StartsWith(name)));
        // An empty list is reported as failure.
        Assert.False(await service.SaveCircularListAsync(new List<Circular>()));
    }

    [Fact]
    public async Task CategoryTreeAndCourts()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var service = scope.ServiceProvider.GetRequiredService<ICircular>();
        var levels = new List<LegalCategory>();
        // The first category has ParentCategoryId 0, which marks it as top level; each further
        // level points at the one before it.
        long parent = 0;
        for (int i = 0; i < 4; i++)
        {
            var category = new LegalCategory { CategoryName = "level" + i + "-" + Guid.NewGuid(), ParentCategoryId = parent };
            context.LegalCategory.Add(category);
            context.SaveChanges();
            levels.Add(category);
            parent = category.CategoryId;
        }
        var court = new LegalCourt();
        context.LegalCourt.Add(court);
        context.SaveChanges();

        // Only top-level categories are returned, so level 1 must be absent.
        var top = await service.GetAllLegalCategoryForCircularAsync();
        Assert.Contains(top, c => c.CategoryName == levels[0].CategoryName);
        Assert.DoesNotContain(top, c => c.CategoryId == levels[1].CategoryId);
        // Each sub-level call returns just the direct children of the id it is given.
        Assert.Equal(levels[1].CategoryName, Assert.Single(await service.GetAllSubCategoryForCircularAsync(levels[0].CategoryId)).CategoryName);
        Assert.Equal(levels[2].CategoryName, Assert.Single(await service.GetAllSubSubCategoryForCircularAsync(levels[1].CategoryId)).CategoryName);
        Assert.Equal(levels[3].CategoryName, Assert.Single(await service.GetAllSubSubSubCategoryForCircularAsync(levels[2].CategoryId)).CategoryName);
        Assert.Contains(await service.GetListOfAllLegalCourtAsync(), c => c.CourtId == court.CourtId);
    }

    [Fact]
    public async Task AdminPageAndCountFilterByRoleSearchAndPage()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var service = scope.ServiceProvider.GetRequiredService<ICircular>();
        long agency = NewRegistration(context), other = NewRegistration(context);
        // The random status keeps other tests' circulars out of every count in this test.
        int status = Random.Shared.Next(1000, int.MaxValue);
        string name = Guid.NewGuid().ToString();
        // The agency owns a and b (valid) and c (invalid); d belongs to the other registration.
        foreach (var (title, by, valid) in new[] { ("a", agency, true), ("b", agency, true), ("c", agency, false), ("d", other, true) })
            context.Circular.Add(new Circular { Title = title + name, Url = title + name, CreatedBy = by, IsValid = valid, Status = status, ModifiedDate = DateTime.Now });
        context.SaveChanges();

        // Agencies see their own circulars of the status, valid or not; other roles see every circular of it.
        var page = await service.GetCircularForAdmin("", 1, 2, "Title", "asc", "Agency", agency, status);
        // The agency total is 3 because c counts even though it is invalid. A page of 2 sorted by
        // Title ascending holds a and b.
        Assert.Equal(3, page.Item2);
        Assert.Equal(new[] { "a" + name, "b" + name }, JArray.Parse(page.Item1).Select(a => (string)a["Title"]));
        // Page 2 at size 2 holds only c, and null sort arguments are accepted.
        Assert.Single(JArray.Parse((await service.GetCircularForAdmin(null, 2, 2, null, null, "Agency", agency, status)).Item1));
        // Under "Admin" all four circulars of the status count, and "null" as the search matches
        // every title.
        Assert.Equal(4, (await service.GetCircularForAdmin("null", 1, 10, null, null, "Admin", agency, status)).Item2);
        // "D" + name finds the lowercase "d" title, so the search ignores case, and the row
        // carries its Registration.
        var found = await service.GetCircularForAdmin("D" + name, 1, 10, null, null, "Admin", agency, status);
        Assert.Equal(1, found.Item2);
        Assert.Equal(other, (long)JArray.Parse(found.Item1)[0]["Registration"]["RegistrationId"]);

        // The count lowercases the role and agrees with the agency's admin page total.
        Assert.Equal(page.Item2, await service.CountCircularAsync(status, "agency", agency));
        // For Admin the count matches all four circulars of the status.
        Assert.Equal(4, await service.CountCircularAsync(status, "Admin", agency));
    }
}
