/*
 * Integration tests drive ILegalModelFactory against the application's real service container and
 * database, checking how legal notices are saved, read, updated, tagged, listed and counted. Each
 * test opens its own DI scope, seeds owners, categories and types straight through
 * DatabaseContext, then works only through the factory. Reads that must prove persistence go
 * through a second scope, so values only tracked by the first context cannot satisfy them.
 * Guid-based names and fresh registrations keep each test's rows apart from rows left by other
 * tests in the shared database.
 */
using DalvoVik.Legal;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

/// <summary>
/// The WebApplicationFactory fixture is built once for this class, so all its tests share one host
/// and one database.
/// </summary>
public class LegalNoticeTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public LegalNoticeTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Saves a new registration of the given RegistrationType plus a uniquely named category and
    /// type in one SaveChangesAsync, so their generated keys are filled in when the tuple is
    /// returned.
    /// </summary>
    private static async Task<(Registration, LegalCategory, LegalType)> Owner(IServiceScope scope, int registrationType)
    {
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var registration = new Registration { RegistrationType = registrationType };
        var category = new LegalCategory { CategoryName = "notice category " + Guid.NewGuid() };
        var type = new LegalType { TypeName = "notice type " + Guid.NewGuid() };
        context.AddRange(registration, category, type);
        await context.SaveChangesAsync();
        return (registration, category, type);
    }

    /// <summary>
    /// Builds an unsaved notice tied to the given owner, category and type; minutesAgo backdates
    /// CreatedAt, so a notice made with 30 sorts as older than one made with 20 in newest-first
    /// lists.
    /// </summary>
    private static LegalNotice Notice(Registration by, LegalCategory category, LegalType type, int status, int minutesAgo) => new LegalNotice
    {
        Title = "notice " + Guid.NewGuid(), CreatedBy = by.RegistrationId, CategoryId = category.CategoryId,
        TypeId = type.TypeId, Status = status, CreatedAt = DateTime.Now.AddMinutes(-minutesAgo)
    };

    [Fact]
    public async Task SaveGetFindUpdate()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var (registration, category, type) = await Owner(scope, 2);
        var notice = Notice(registration, category, type, 1, 0);
        Assert.True(await legal.SaveLegalNoticeStatusAsync(notice));

        Assert.Equal(notice.Title, (await legal.GetLegalNoticeByIDAsync(notice.Id)).Title);
        var found = await legal.FindLegalNoticeByIDAsync(notice.Id);
        found.ShortName = "short";
        Assert.True(await legal.UpdateNoticeAsync(found));
        // A second scope gets its own context, so this read comes from the database rather than
        // from the entity already tracked by the first scope.
        using var other = _factory.Services.CreateScope();
        var fresh = other.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        Assert.Equal("short", (await fresh.GetLegalNoticeByIDAsync(notice.Id)).ShortName);

        // A null id passed to Get and an unknown id of -1 passed to Find both give null rather
        // than throwing.
        Assert.Null(await fresh.GetLegalNoticeByIDAsync(null));
        Assert.Null(await fresh.FindLegalNoticeByIDAsync(-1));
    }

    [Fact]
    public async Task UpdateThatFailsIsRolledBackAndGivesFalse()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var (registration, category, type) = await Owner(scope, 2);
        var notice = Notice(registration, category, type, 1, 0);
        await legal.SaveLegalNoticeStatusAsync(notice);

        notice.ShortName = "never stored";
        // No LegalType has key -1, so the update cannot be stored and must report false.
        notice.TypeId = -1;
        Assert.False(await legal.UpdateNoticeAsync(notice));
        using var other = _factory.Services.CreateScope();
        var stored = await other.ServiceProvider.GetRequiredService<ILegalModelFactory>().GetLegalNoticeByIDAsync(notice.Id);
        Assert.Equal(type.TypeId, stored.TypeId);
        // ShortName is still empty in the stored row, showing that the failed update wrote none of
        // its changes, not even the valid one.
        Assert.Equal("", stored.ShortName);
    }

    [Fact]
    public async Task TagMappingsAreReplacedOnUpdateAndOnlyLiveOnesListed()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        var (registration, category, type) = await Owner(scope, 2);
        var notice = Notice(registration, category, type, 1, 0);
        await legal.SaveLegalNoticeStatusAsync(notice);
        var tag = new Tags();
        Assert.True(await legal.AddTags(tag));

        // With an empty list of existing mappings, three new ones are passed in: one live, one
        // inactive and one invalid.
        await legal.RemoveExistingMappingTags(new List<LegalNoticeTagsMapping>(), new List<LegalNoticeTagsMapping>
        {
            new LegalNoticeTagsMapping { NoticeId = notice.Id, TagId = tag.TagsId },
            new LegalNoticeTagsMapping { NoticeId = notice.Id, TagId = 2, IsActive = false },
            new LegalNoticeTagsMapping { NoticeId = notice.Id, TagId = 3, IsValid = false },
        });
        Assert.True(await legal.UpdateNoticeAsync(notice));
        // Only the mapping that is both active and valid is listed by tag id, although all three
        // rows are stored, as the count of 3 below shows.
        Assert.Equal(new[] { tag.TagsId }, await legal.GetLegalNoticeTagsMappingsByNoticeIDAsync(notice.Id));

        var existing = (await legal.GetLegalNoticeTagsMappingsListAsync()).Where(m => m.NoticeId == notice.Id).ToList();
        Assert.Equal(3, existing.Count);
        // Passing the three stored rows as existing and one TagId 4 mapping as new replaces the
        // set: afterwards the notice has exactly one mapping row, so the old rows are removed
        // rather than only marked inactive.
        await legal.RemoveExistingMappingTags(existing, new List<LegalNoticeTagsMapping> { new LegalNoticeTagsMapping { NoticeId = notice.Id, TagId = 4 } });
        Assert.True(await legal.UpdateNoticeAsync(notice));
        Assert.Equal(new long[] { 4 }, await legal.GetLegalNoticeTagsMappingsByNoticeIDAsync(notice.Id));
        Assert.Single(await legal.GetLegalNoticeTagsMappingsListAsync(), m => m.NoticeId == notice.Id);
    }

    [Fact]
    public async Task ListAndCountFollowRoleCreatorStatusAndFilters()
    {
        using var scope = _factory.Services.CreateScope();
        var legal = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        // user has RegistrationType 2 and admin type 1; otherType comes from the admin's seed but
        // is used below for one of user's notices.
        var (user, category, type) = await Owner(scope, 2);
        var (admin, _, otherType) = await Owner(scope, 1);
        // Five notices: two valid status-1 rows by user (30 and 20 minutes old, different types),
        // one by admin (10 minutes), one invalid (5 minutes) and one status-2 draft; all share one
        // category, so the c filter isolates them.
        var own = Notice(user, category, type, 1, 30);
        var ownOtherType = Notice(user, category, otherType, 1, 20);
        var byAdmin = Notice(admin, category, type, 1, 10);
        var invalid = Notice(user, category, type, 1, 5);
        invalid.IsValid = false;
        var draft = Notice(user, category, type, 2, 0);
        foreach (var n in new[] { own, ownOtherType, byAdmin, invalid, draft })
            await legal.SaveLegalNoticeStatusAsync(n);
        long u = user.RegistrationId;
        int c = (int)category.CategoryId, t = (int)type.TypeId;
        // Wraps the list call and its arguments: creator, status, role, registration type,
        // category, type, page and page size, where 0 for registration type, category or type
        // means no filter; returns the ids in list order.
        async Task<long[]> List(long by, int status, string role, int regType, int cat, int typ, int page = 1, int size = 10) =>
            (await legal.GetValidLegalNoticeListByCreatedBy(by, status, role, regType, cat, typ, page, size)).Select(n => n.Id).ToArray();

        // A citizen sees only its own valid rows, narrowed by the filters as its count is.
        var citizen = await List(u, 1, "Citizen", 0, 0, 0);
        Assert.Equal(new[] { ownOtherType.Id, own.Id }, citizen);
        // Lowercase "citizen" behaves like "Citizen", so the role is matched without regard to
        // case.
        Assert.Equal(new[] { own.Id }, await List(u, 1, "citizen", 0, c, t));
        Assert.Equal(1, await legal.GetValidLegalNoticeCount(u, 1, "Citizen", 0, c, t));

        // Admin sees every creator's valid rows of the status, newest first, narrowed by the filters.
        Assert.Equal(new[] { byAdmin.Id, own.Id }, await List(u, 1, "Admin", 0, c, t));
        Assert.Equal(2, await legal.GetValidLegalNoticeCount(u, 1, "Admin", 0, c, t));
        // A registration type of 1 keeps only rows whose creator has that type, leaving the
        // admin's notice.
        Assert.Equal(new[] { byAdmin.Id }, await List(u, 1, "Admin", 1, c, 0));
        Assert.Equal(1, await legal.GetValidLegalNoticeCount(u, 1, "Admin", 1, c, 0));
        // Page 2 of size 1 skips byAdmin, the newer of the two matches, and yields own.
        Assert.Equal(new[] { own.Id }, await List(u, 1, "Admin", 0, c, t, page: 2, size: 1));

        // Other roles see only their own rows of status 2, and everyone's of other statuses.
        Assert.Equal(new[] { draft.Id }, await List(u, 2, "Creator", 0, c, 0));
        Assert.Equal(1, await legal.GetValidLegalNoticeCount(u, 2, "Creator", 0, c, 0));
        // The draft belongs to user, so the admin asking as Creator for status 2 sees nothing.
        Assert.Empty(await List(admin.RegistrationId, 2, "Creator", 0, c, 0));
        // For status 1 the Creator role lists every creator's valid rows in the category, newest
        // first: byAdmin (10 minutes), ownOtherType (20), own (30).
        Assert.Equal(new[] { byAdmin.Id, ownOtherType.Id, own.Id }, await List(admin.RegistrationId, 1, "Creator", 0, c, 0));
        Assert.Equal(3, await legal.GetValidLegalNoticeCount(admin.RegistrationId, 1, "Creator", 0, c, 0));
        Assert.Equal(new[] { ownOtherType.Id }, await List(admin.RegistrationId, 1, "Creator", 2, c, (int)otherType.TypeId));
        Assert.Equal(1, await legal.GetValidLegalNoticeCount(admin.RegistrationId, 1, "Creator", 2, c, (int)otherType.TypeId));
    }
}
