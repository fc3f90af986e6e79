/*
 * Integration tests for the case members of ILegalModelFactory. SaveCasesManagementAsync and
 * UpdateCasesManagement take the case, then four JSON arrays, then three comma-separated id lists,
 * then the acting registration. The arrays become the party, Judge, Counsel and RespondentCounsel
 * children. The id lists become CaseMapping, NotificationCaseMapping and NewsCaseMapping rows. The
 * tests check the child counts loaded back, the mapping ids, and the Remark of each
 * CasesManagementLog row written per add, update and delete.
 */
using DalvoVik.Legal;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class CaseTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public CaseTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Saves immediately so the generated RegistrationId can serve as the owner and CreatedBy of
    /// the cases.
    /// </summary>
    private static long NewRegistration(DatabaseContext context)
    {
        var registration = new Registration { FirstName = "case" };
        context.Registrations.Add(registration);
        context.SaveChanges();
        return registration.RegistrationId;
    }

    /// <summary>
    /// AsNoTracking reads what is stored rather than tracked entities. Ordering by log id returns
    /// the remarks in the order they were written.
    /// </summary>
    private static string[] Logs(DatabaseContext context, long caseId) =>
        context.CasesManagementLog.AsNoTracking().Where(l => l.CaseID == caseId).OrderBy(l => l.CasesManagementLogId).Select(l => l.Remark).ToArray();

    [Fact]
    public async Task SaveUpdateFindDeleteWithChildrenLinksAndLogs()
    {
        long owner, caseId;
        string name = "case-" + Guid.NewGuid();
        // The first scope creates the data. The second scope below starts with an empty context,
        // so FindCasesManagementByIDAsync must load the children from the store.
        using (var scope = _factory.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
            owner = NewRegistration(context);
            var service = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
            var saved = new CasesManagement { Title = name, Url = name, CreatedBy = owner, ModifiedAt = DateTime.Now };
            // "[{},{}]" gives two parties and each "[{}]" gives one judge, counsel and respondent
            // counsel, which the count check in the next scope confirms.
            Assert.True(await service.SaveCasesManagementAsync(saved, "[{},{}]", "[{}]", "[{}]", "[{}]", "1,2", "3,4", "5,6", owner));
            caseId = saved.CaseID;
            // A second case reusing the title is rejected with false even though its URL differs;
            // the next call does the same for a reused URL.
            Assert.False(await service.SaveCasesManagementAsync(new CasesManagement { Title = name, Url = name + "x", CreatedBy = owner }, "[]", "[]", "[]", "[]", "1", null, null, owner));
            Assert.False(await service.SaveCasesManagementAsync(new CasesManagement { Title = name + "x", Url = name, CreatedBy = owner }, "[]", "[]", "[]", "[]", "1", null, null, owner));

            // With empty lists and no links the case is still stored, and so is an update of it.
            var bare = new CasesManagement { Title = name + "e", Url = name + "e", CreatedBy = owner, ModifiedAt = DateTime.Now };
            Assert.True(await service.SaveCasesManagementAsync(bare, "[]", "[]", "[]", "[]", null, null, null, owner));
            bare.CaseStatus = 2;
            Assert.True(await service.UpdateCasesManagement(bare, "[]", "[]", "[]", "[]", null, null, null, owner));
            Assert.Equal(2, context.CasesManagement.AsNoTracking().Single(c => c.CaseID == bare.CaseID).CaseStatus);
            // Each save and each update of a case appends one log remark, in call order.
            Assert.Equal(new[] { "Add new Case", "Update Case" }, Logs(context, bare.CaseID));
        }
        using (var scope = _factory.Services.CreateScope())
        {
            var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
            var service = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
            var found = await service.FindCasesManagementByIDAsync(caseId);
            Assert.Equal((2, 1, 1, 1), (found.party.Count, found.Judge.Count, found.Counsel.Count, found.RespondentCounsel.Count));

            // Update replaces the children and the linked cases, notifications and news that are sent.
            found.CaseStatus = 1;
            // Expected afterwards: one party, no judges, two counsels, no respondent counsels. The
            // links 1,2 / 3,4 / 5,6 give way to 7 / 8 / 9.
            Assert.True(await service.UpdateCasesManagement(found, "[{}]", "[]", "[{},{}]", "[]", "7", "8", "9", owner));
            var changed = await service.FindCasesManagementByIDAsync(caseId);
            Assert.Equal((1, 0, 2, 0), (changed.party.Count, changed.Judge.Count, changed.Counsel.Count, changed.RespondentCounsel.Count));
            // Links left null or empty stay as they are.
            Assert.True(await service.UpdateCasesManagement(changed, "[{}]", "[]", "[]", "[]", null, "", null, owner));
            // Only 7, 8 and 9 remain: the earlier links were replaced, and the null or empty lists
            // in the last update left these alone.
            Assert.Equal(new long[] { 7 }, context.CaseMapping.Where(m => m.CaseID == caseId).Select(m => m.MultiCaseId).ToArray());
            Assert.Equal(new long[] { 8 }, context.NotificationCaseMapping.Where(m => m.CaseID == caseId).Select(m => m.MultiNotificationId).ToArray());
            Assert.Equal(new long[] { 9 }, context.NewsCaseMapping.Where(m => m.CaseID == caseId).Select(m => m.MultiNewsId).ToArray());

            changed.IsActive = false;
            // UpdateCasesManagementAsync takes the case alone, yet it also writes an "Update Case"
            // log. That makes three updates in the expected log below: two UpdateCasesManagement
            // calls plus this one.
            Assert.True(await service.UpdateCasesManagementAsync(changed));
            Assert.True(await service.DeleteCasesManagementAsync(changed, owner));
            Assert.False(context.CasesManagement.Any(c => c.CaseID == caseId));
            // The log rows outlive the deleted case and end with "Remove Case".
            Assert.Equal(new[] { "Add new Case", "Update Case", "Update Case", "Update Case", "Remove Case" }, Logs(context, caseId));
        }
    }

    [Fact]
    public async Task ListCountAndFrontendBindShowOnlyActiveCases()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var service = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        long owner = NewRegistration(context);
        string name = "case-" + Guid.NewGuid();
        var category = new LegalCategory { CategoryName = name };
        context.LegalCategory.Add(category);
        context.SaveChanges();
        // Counting first lets the asserts hold however many cases other tests have left in the
        // database.
        int before = await service.CountCasesManagementAsync();

        // The second case is saved inactive to show where inactive cases are still counted and
        // where they are left out.
        Assert.True(await service.SaveCasesManagementListAsync(new List<CasesManagement>
        {
            new CasesManagement { Title = name + "a", Url = name + "a", CreatedBy = owner, CategoryId = category.CategoryId },
            new CasesManagement { Title = name + "b", Url = name + "b", CreatedBy = owner, IsActive = false }
        }));
        // The count includes the inactive case, so it rises by both.
        Assert.Equal(before + 2, await service.CountCasesManagementAsync());
        Assert.Equal(2, (await service.GetAllCasesManagementListAsync(0, before + 2)).Count(c => c.Title.StartsWith(name)));
        // Starting from before + 1 of the before + 2 cases, exactly one case is expected back.
        Assert.Single(await service.GetAllCasesManagementListAsync(before + 1, 10));

        // Only the active case with this name appears here, and it carries its Category.
        var bind = service.GetAllCaseManagementList();
        Assert.Equal(name, Assert.Single(bind.CasesManagement, c => c.Title.StartsWith(name)).Category.CategoryName);
        Assert.NotNull(bind.party);
    }
}
