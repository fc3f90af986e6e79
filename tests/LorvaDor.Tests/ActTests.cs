/*
 * Integration tests that run the IACT service against the real database, through the app's own
 * service container. Each test opens a DI scope and takes both the service and the DatabaseContext
 * from it. It seeds its own rows, made distinct with Guid or random values, and then checks
 * through that context what the service wrote or returned. The tests cover the rules for saving
 * acts, lookups and logs, the four-level category tree, courts, chapter headings, and the paged
 * admin listing with its matching count.
 */
using DalvoVik.Legal;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

/// <summary>
/// The class fixture shares one WebApplicationFactory, and so one running app, across every test in
/// this class.
/// </summary>
public class ActTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public ActTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Saves a bare registration so that the returned RegistrationId is the key the database
    /// generated; acts use it as their CreatedBy owner.
    /// </summary>
    private static long NewRegistration(DatabaseContext context)
    {
        var registration = new Registration { FirstName = "act" };
        context.Registrations.Add(registration);
        context.SaveChanges();
        return registration.RegistrationId;
    }

    /// <summary>
    /// Covers the whole life of an act, the log rows that life leaves, and saving a list of acts.
    /// </summary>
    [Fact]
    public async Task SaveFindUpdateDeleteWritesLogs()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var service = scope.ServiceProvider.GetRequiredService<IACT>();
        long owner = NewRegistration(context);
        string name = "act-" + Guid.NewGuid();
        var act = new ACT { Title = name, Url = name, CreatedBy = owner, ModifiedDate = DateTime.Now };

        Assert.True(await service.SaveACTAsync(act));
        // Same title with a new url is refused with false, and the next line shows a new title
        // with the same url is refused too.
        Assert.False(await service.SaveACTAsync(new ACT { Title = name, Url = name + "x", CreatedBy = owner }));
        Assert.False(await service.SaveACTAsync(new ACT { Title = name + "x", Url = name, CreatedBy = owner }));
        // Assert.Same means the lookup gives back the very instance saved above, not a freshly
        // built copy.
        Assert.Same(act, await service.FindACTByIDAsync(act.ACTID));
        // The act is loaded with its Registration navigation filled in, so the owner's id can be
        // read through it.
        Assert.Equal(owner, (await service.GetACTWithRegistartion(act.ACTID)).Registration.RegistrationId);

        act.Status = 2;
        Assert.True(await service.UpdateACTAsync(act));
        Assert.True(await service.DeleteACTAsync(act));
        Assert.Null(await service.FindACTByIDAsync(act.ACTID));
        // Only the add and the update left log rows for this act; ordering by log id also proves
        // they were written in that order.
        Assert.Equal(new[] { "Add ACT", "Update ACT" }, context.ACTlog.Where(l => l.ACTID == act.ACTID).OrderBy(l => l.ACTlogId).Select(l => l.Remarks).ToArray());

        Assert.True(await service.SaveACTListAsync(new List<ACT> { new ACT { Title = name + "1", Url = name + "1", CreatedBy = owner }, new ACT { Title = name + "2", Url = name + "2", CreatedBy = owner } }));
        // The deleted act (title name) and the refused act (title name+"x") also start with name,
        // so a count of exactly 2 shows that neither left a row.
        Assert.Equal(2, context.ACT.Count(a => a.Title.StartsWith(name)));
    }

    [Fact]
    public async Task CategoryTreeCourtsAndChapterHeadings()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var service = scope.ServiceProvider.GetRequiredService<IACT>();
        var levels = new List<LegalCategory>();
        long parent = 0;
        // Builds a four-level chain: level 0 has parent 0, and each later level points at the one
        // saved just before it.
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
        // Headings are looked up by this number, so a random value in [1000, int.MaxValue) keeps
        // rows from other runs from matching.
        int chapter = Random.Shared.Next(1000, int.MaxValue);
        context.ChapterHeading.AddRange(new ChapterHeading { ChapterNumberId = chapter }, new ChapterHeading { ChapterNumberId = chapter, IsValid = false });
        context.SaveChanges();

        // Only top-level categories (parent 0) are listed, so level 0 appears and level 1 does
        // not.
        Assert.Contains(await service.GetAllLegalCategoryForACTAsync(), c => c.CategoryName == levels[0].CategoryName);
        Assert.DoesNotContain(await service.GetAllLegalCategoryForACTAsync(), c => c.CategoryId == levels[1].CategoryId);
        Assert.Equal(levels[1].CategoryName, Assert.Single(await service.GetAllSubCategoryForACTAsync(levels[0].CategoryId)).CategoryName);
        Assert.Equal(levels[2].CategoryName, Assert.Single(await service.GetAllSubSubCategoryForACTAsync(levels[1].CategoryId)).CategoryName);
        Assert.Equal(levels[3].CategoryName, Assert.Single(await service.GetAllSubSubSubCategoryForACTAsync(levels[2].CategoryId)).CategoryName);
        // The last level has no children, so the deepest lookup on it comes back empty.
        Assert.Empty(await service.GetAllSubSubSubCategoryForACTAsync(levels[3].CategoryId));
        Assert.Contains(await service.GetListOfAllLegalCourtAsync(), c => c.CourtId == court.CourtId);

        // The method returns JSON text whose Data is itself a JSON array in string form; the
        // IsValid = false heading is left out, so one entry remains.
        var headings = JObject.Parse(service.ListOfChapterHeadingId(chapter));
        Assert.True((bool)headings["IsSuccess"]);
        Assert.Single(JArray.Parse((string)headings["Data"]));
    }

    [Fact]
    public async Task AdminPageAndCountFilterByRoleSearchAndPage()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var service = scope.ServiceProvider.GetRequiredService<IACT>();
        long associate = NewRegistration(context), other = NewRegistration(context);
        int status = Random.Shared.Next(1000, int.MaxValue);
        string name = Guid.NewGuid().ToString();
        // Acts a, b and c belong to associate, with c invalid, and d belongs to other; all four
        // share the random status.
        foreach (var (title, by, valid) in new[] { ("a", associate, true), ("b", associate, true), ("c", associate, false), ("d", other, true) })
            context.ACT.Add(new ACT { Title = title + name, Url = title + name, CreatedBy = by, IsValid = valid, Status = status, ModifiedDate = DateTime.Now });
        context.SaveChanges();

        // Associates see their own acts of the status, valid or not; other roles see every act of it.
        var page = await service.GetACTForAdmin("", 1, 2, "Title", "desc", "Associate", associate, status);
        // Page 1 with size 2, sorted by Title descending: the total is 3 (a, b and c), and the
        // rows come back as c then b.
        Assert.Equal(3, page.Item2);
        Assert.Equal(new[] { "c" + name, "b" + name }, JArray.Parse(page.Item1).Select(a => (string)a["Title"]));
        // Page 2 holds the one act left over; a null search and a null sort column and direction
        // are accepted.
        Assert.Single(JArray.Parse((await service.GetACTForAdmin(null, 2, 2, null, null, "Associate", associate, status)).Item1));
        // The search text "null" works as no filter, so an admin sees all four acts.
        Assert.Equal(4, (await service.GetACTForAdmin("null", 1, 10, null, null, "Admin", associate, status)).Item2);
        // An upper-case D still finds the title that starts with lower-case d, so the search
        // ignores case; each JSON act carries its Registration.
        var found = await service.GetACTForAdmin("D" + name, 1, 10, null, null, "Admin", associate, status);
        Assert.Equal(1, found.Item2);
        Assert.Equal(other, (long)JArray.Parse(found.Item1)[0]["Registration"]["RegistrationId"]);

        // The count lowercases the role and agrees with the associate's admin page total.
        Assert.Equal(page.Item2, await service.CountACTAsync(status, "associate", associate));
        // For a role other than associate, the count covers every act with the status, matching
        // the admin page total of 4.
        Assert.Equal(4, await service.CountACTAsync(status, "Admin", associate));
    }
}
