/*
 * Starts the in-memory notification server on a free local port, starts the client module with
 * that server's URL as configuration, and checks the notification services resolved from the
 * client's container against it. xUnit builds a new instance for each test, so each test gets its
 * own server and application, and the server starts with no data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Ralronia.Abp.AspNetCore.Mvc.Client.Common;
using Ralronia.Abp.Notifications;
using Volo.Abp;
using Xunit;

namespace Ralronia.Abp.Tests;

public class NotificationClientProxyTests : IAsyncLifetime
{
    private WebApplication _server;

    private IAbpApplicationWithInternalServiceProvider _application;

    private INotificationAppService Notifications => _application.ServiceProvider.GetRequiredService<INotificationAppService>();

    private INotificationStoreAppService Store => _application.ServiceProvider.GetRequiredService<INotificationStoreAppService>();

    public async Task InitializeAsync()
    {
        // Port 0 lets the system pick a free port; the bound address can be read from Urls only
        // after StartAsync.
        _server = NotificationServer.Create(["--urls", "http://127.0.0.1:0"]);
        await _server.StartAsync();
        _application = await AbpApplicationFactory.CreateAsync<RalroniaAbpAspNetCoreMvcClientCommonModule>(options =>
            options.Configuration.CommandLineArgs = ["--RemoteServices:RalroniaMvcClient:BaseUrl=" + _server.Urls.Single()]);
        await _application.InitializeAsync();
    }

    public async Task DisposeAsync()
    {
        await _application.ShutdownAsync();
        _application.Dispose();
        await _server.DisposeAsync();
    }

    [Fact]
    public async Task Subscribes_and_unsubscribes()
    {
        await Notifications.SubscribeAsync("A");
        await Notifications.SubscribeAsync("B");
        await Notifications.UnsubscribeAsync("B");
        await Store.InsertNotificationAsync(new NotificationInfo { Id = Guid.NewGuid(), NotificationName = "C" });

        var available = (await Notifications.GetAllAvailableSubscribeAsync()).Items;
        // The available names are the sorted union of subscribed names and stored notification
        // names: A is subscribed, B was unsubscribed and is not stored, and C is stored only, so
        // it is not subscribed.
        Assert.Equal(["A True", "C False"], available.Select(s => $"{s.NotificationName} {s.IsSubscribed}"));
        // The match is by name only; the entity type and id do not narrow the result.
        Assert.Single(await Store.GetSubscriptionsAsync("A", "Order", "42"));
        Assert.Empty(await Store.GetSubscriptionsAsync("B", null, null));
    }

    [Fact]
    public async Task Publishes_and_reads_with_filters_and_paging()
    {
        var ids = await PublishOnThreeDaysAsync();

        // Newest first gives N3, N2, N1; skipping 1 and taking 2 leaves N2, N1.
        Assert.Equal(["N2", "N1"], await NamesAsync(null, 1, 2));
        // N2 is the only Read entry, so filtering on Unread leaves N3 and N1.
        Assert.Equal(["N3", "N1"], await NamesAsync(UserNotificationState.Unread, 0, 9));
        // The bounds are inclusive: a start of Day(2) keeps N2, created exactly then, along with
        // N3.
        Assert.Equal(["N3", "N2"], await NamesAsync(null, 0, 9, Day(2)));
        Assert.Equal(["N2", "N1"], await NamesAsync(null, 0, 9, null, Day(2)));
        Assert.Equal(1, await Notifications.GetCountAsync(startDate: Day(3)));
        Assert.Equal(1, await Notifications.GetCountAsync(endDate: Day(1)));
        Assert.Equal(1, await Notifications.GetCountAsync(UserNotificationState.Read));
        // ids[1] is the notification created on day 2, whose content is C2.
        Assert.Equal("C2", (await Store.GetContentAsync(new GetContentRequestDto { NotificationId = ids[1] })).Content);
    }

    [Fact]
    public async Task Marks_and_deletes()
    {
        var ids = await PublishOnThreeDaysAsync();

        await Notifications.UpdateStateAsync(ids[0], UserNotificationState.Read);
        // N2 starts as Read, so marking N1 makes two Read entries.
        Assert.Equal(2, await Notifications.GetCountAsync(UserNotificationState.Read));
        // Removes Read entries created on or after day 2, which is N2 only; N1 is Read but older.
        await Notifications.DeleteAllAsync(UserNotificationState.Read, Day(2));
        Assert.Equal(["N3", "N1"], await NamesAsync(null, 0, 9));
        await Notifications.UpdateAllStatesAsync(UserNotificationState.Unread);
        // N1 and N3 remain, and both are now Unread.
        Assert.Equal(2, await Notifications.GetCountAsync(UserNotificationState.Unread));
        // The end bound is inclusive, so Day(1) removes N1 and leaves N3.
        await Notifications.DeleteAllAsync(endDate: Day(1));
        Assert.Equal(["N3"], await NamesAsync(null, 0, 9));
        await Notifications.DeleteAsync(ids[2]);
        // Deleting N3 by id empties the inbox, so the unfiltered count is 0.
        Assert.Equal(0, await Notifications.GetCountAsync());
    }

    /// <summary>
    /// Each day is at midnight, so a filter bound of Day(n) equals the creation time of
    /// notification n exactly.
    /// </summary>
    private static DateTime Day(int day) => new(2026, 1, day);

    private async Task<string[]> NamesAsync(UserNotificationState? state, int skip, int max, DateTime? start = null, DateTime? end = null)
    {
        return (await Notifications.GetListAsync(state, skip, max, start, end)).Items.Select(n => n.NotificationName).ToArray();
    }

    /// <summary>
    /// Publishes N1 to N3, created on days 1 to 3 with contents C1 to C3, each with an inbox entry;
    /// only N2 is marked Read. The ids are returned in day order.
    /// </summary>
    private async Task<Guid[]> PublishOnThreeDaysAsync()
    {
        Guid[] ids = [Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid()];
        for (var day = 1; day <= 3; day++)
        {
            await Store.InsertNotificationAsync(new NotificationInfo { Id = ids[day - 1], NotificationName = $"N{day}", Content = $"C{day}", CreationTime = Day(day) });
            await Store.InsertUserNotificationAsync(new UserNotificationInfo { NotificationId = ids[day - 1], State = day == 2 ? UserNotificationState.Read : UserNotificationState.Unread });
        }
        return ids;
    }
}
