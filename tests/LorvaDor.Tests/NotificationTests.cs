/*
 * Checks the ILegalModelFactory notification methods against the app's database. Each test
 * resolves the service and DatabaseContext from one scope, so the two share tracked entities and
 * the test can read the rows the service wrote. Owners are fresh Registration rows, and GUID
 * titles and a random status keep each test's rows apart from other data.
 */
using DalvoVik.Legal;
using JalveZo;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using TalvoNor.DatabaseModels;

namespace LorvaDor.Tests;

public class NotificationTests : IClassFixture<WebApplicationFactory<Program>>
{
    private readonly WebApplicationFactory<Program> _factory;

    public NotificationTests(WebApplicationFactory<Program> factory) => _factory = factory;

    /// <summary>
    /// Saves a bare registration so the database assigns its id, which then serves as an owner.
    /// </summary>
    private static long NewRegistration(DatabaseContext context)
    {
        var registration = new Registration { FirstName = "notification" };
        context.Registrations.Add(registration);
        context.SaveChanges();
        return registration.RegistrationId;
    }

    [Fact]
    public async Task SaveFindUpdateDeleteWritesLogs()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var service = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        long owner = NewRegistration(context);
        string name = "notification-" + Guid.NewGuid();
        var notification = new Notification { Title = name, Url = name, CreatedBy = owner, ModifiedAt = DateTime.Now };

        Assert.True(await service.SaveNotificationAsync(notification));
        // A repeated title or a repeated URL each makes the save return false.
        Assert.False(await service.SaveNotificationAsync(new Notification { Title = name, Url = name + "x", CreatedBy = owner }));
        Assert.False(await service.SaveNotificationAsync(new Notification { Title = name + "x", Url = name, CreatedBy = owner }));
        // The very same instance comes back, because the service shares the scope's context with
        // this test.
        Assert.Same(notification, await service.FindNotificationByIDAsync(notification.NotificationID));
        Assert.Equal(owner, (await service.GetNotificationWithRegistartion(notification.NotificationID)).Registration.RegistrationId);

        notification.Status = 2;
        Assert.True(await service.UpdateNotificationAsync(notification));
        // One log row for the save and one for the update give 2.
        Assert.Equal(2, context.NotificationLog.Count(l => l.NotificationID == notification.NotificationID));
        Assert.True(await service.DeleteNotificationAsync(notification));
        Assert.Null(await service.FindNotificationByIDAsync(notification.NotificationID));

        Assert.True(await service.SaveNotificationListAsync(new List<Notification> { new Notification { Title = name + "1", Url = name + "1", CreatedBy = owner }, new Notification { Title = name + "2", Url = name + "2", CreatedBy = owner } }));
        // The deleted notification also had a title starting with name, so a count of 2 shows it
        // is gone.
        Assert.Equal(2, context.Notification.Count(a => a.Title.StartsWith(name)));
    }

    [Fact]
    public async Task ListsCountsAndAdminPageFilterByRoleSearchAndPage()
    {
        using var scope = _factory.Services.CreateScope();
        var context = scope.ServiceProvider.GetRequiredService<DatabaseContext>();
        var service = scope.ServiceProvider.GetRequiredService<ILegalModelFactory>();
        long mine = NewRegistration(context), other = NewRegistration(context);
        // A random status from 1000 up keeps other notifications out of the filters below.
        int status = Random.Shared.Next(1000, int.MaxValue);
        string name = Guid.NewGuid().ToString();
        // Four rows: a and b are valid for mine, c is invalid for mine, and d is valid for other.
        foreach (var (title, by, valid) in new[] { ("a", mine, true), ("b", mine, true), ("c", mine, false), ("d", other, true) })
            context.Notification.Add(new Notification { Title = title + name, Url = title + name, CreatedBy = by, IsValid = valid, Status = status, ModifiedAt = DateTime.Now });
        context.SaveChanges();

        // Citizens list and registrants count only their own valid notifications; other roles take all of the status.
        Assert.Equal(2, (await service.GetAllNotificationAsync(status, "citizen", mine)).NotificationList.Count);
        Assert.Equal(4, (await service.GetAllNotificationAsync(status, "Admin", mine)).NotificationList.Count);
        Assert.Equal(2, await service.CountNotificationAsync(status, "registrant", mine));
        Assert.Equal(4, await service.CountNotificationAsync(status, "Citizen", mine));

        // On the admin page, Admin sees its own notifications of the status, valid or not; other roles see all of it.
        var page = await service.GetNotificationForAdmin("", 1, 2, "Title", "desc", "Admin", mine, status);
        // Admin's own rows of the status are a, b and c, so the total is 3; two per page by Title
        // descending puts c, then b, first.
        Assert.Equal(3, page.Item2);
        Assert.Equal(new[] { "c" + name, "b" + name }, JArray.Parse(page.Item1).Select(a => (string)a["Title"]));
        // Page 2 of size 2 holds the one row left, a.
        Assert.Single(JArray.Parse((await service.GetNotificationForAdmin(null, 2, 2, null, null, "Admin", mine, status)).Item1));
        // The text "null" acts as no search.
        Assert.Equal(4, (await service.GetNotificationForAdmin("null", 1, 10, null, null, "Registrant", mine, status)).Item2);
        // Searching "D" plus name finds the row titled with a lowercase d, and its JSON carries
        // its owner's Registration.
        var found = await service.GetNotificationForAdmin("D" + name, 1, 10, null, null, "Registrant", mine, status);
        Assert.Equal(1, found.Item2);
        Assert.Equal(other, (long)JArray.Parse(found.Item1)[0]["Registration"]["RegistrationId"]);
    }
}
