// Stands in for the remote notification center, which can't be had here: one user's notifications, in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Ralronia.Abp.Notifications;
using Volo.Abp.Application.Dtos;

NotificationServer.Create(args).Run();

public static class NotificationServer
{
    public static WebApplication Create(string[] args)
    {
        var app = WebApplication.Create(args);
        var center = new NotificationCenter();
        app.MapPost("/api/{service}/{method}", async (string service, string method, JsonElement[] arguments) =>
        {
            var target = typeof(NotificationCenter).GetInterface(service).GetMethod(method);
            var values = target.GetParameters().Select((p, i) => arguments[i].Deserialize(p.ParameterType, JsonSerializerOptions.Web));
            var task = (Task)target.Invoke(center, values.ToArray());
            await task;
            return target.ReturnType == typeof(Task) ? Results.Empty : Results.Json(task.GetType().GetProperty("Result").GetValue(task));
        });
        return app;
    }
}

public class NotificationCenter : INotificationAppService, INotificationStoreAppService
{
    private readonly Dictionary<Guid, NotificationInfo> _notifications = [];

    private readonly List<UserNotificationInfo> _inbox = [];

    private readonly HashSet<string> _subscriptions = [];

    public async Task<ListResultDto<NotificationSubscriptionDto>> GetAllAvailableSubscribeAsync() => new()
    {
        Items = _notifications.Values.Select(n => n.NotificationName).Union(_subscriptions).Order()
            .Select(n => new NotificationSubscriptionDto { NotificationName = n, IsSubscribed = _subscriptions.Contains(n) }).ToList()
    };

    public async Task SubscribeAsync(string notificationName) => _subscriptions.Add(notificationName);

    public async Task UnsubscribeAsync(string notificationName) => _subscriptions.Remove(notificationName);

    public async Task<List<NotificationSubscriptionInfo>> GetSubscriptionsAsync(string notificationName, string entityTypeName, string entityId) =>
        _subscriptions.Where(n => n == notificationName).Select(n => new NotificationSubscriptionInfo { NotificationName = n }).ToList();

    public async Task InsertNotificationAsync(NotificationInfo notification) => _notifications[notification.Id] = notification;

    public async Task InsertUserNotificationAsync(UserNotificationInfo userNotification) => _inbox.Add(userNotification);

    public async Task<ListResultDto<UserNotificationDto>> GetListAsync(UserNotificationState? state, int skipCount, int maxResultCount, DateTime? startDate, DateTime? endDate) => new()
    {
        Items = Filter(state, startDate, endDate).Select(e => new UserNotificationDto
        {
            NotificationId = e.NotificationId,
            NotificationName = _notifications[e.NotificationId].NotificationName,
            State = e.State,
            CreationTime = _notifications[e.NotificationId].CreationTime
        }).OrderByDescending(n => n.CreationTime).Skip(skipCount).Take(maxResultCount).ToList()
    };

    public async Task<int> GetCountAsync(UserNotificationState? state, DateTime? startDate, DateTime? endDate) => Filter(state, startDate, endDate).Count();

    public async Task DeleteAllAsync(UserNotificationState? state, DateTime? startDate, DateTime? endDate) => _inbox.RemoveAll(Filter(state, startDate, endDate).ToList().Contains);

    public async Task UpdateStateAsync(Guid notificationId, UserNotificationState state) => _inbox.Single(e => e.NotificationId == notificationId).State = state;

    public async Task UpdateAllStatesAsync(UserNotificationState state) => _inbox.ForEach(e => e.State = state);

    public async Task DeleteAsync(Guid notificationId) => _inbox.RemoveAll(e => e.NotificationId == notificationId);

    public async Task<GetContentResponseDto> GetContentAsync(GetContentRequestDto getContentRequestDto) =>
        new() { Content = _notifications[getContentRequestDto.NotificationId].Content };

    private IEnumerable<UserNotificationInfo> Filter(UserNotificationState? state, DateTime? startDate, DateTime? endDate) => _inbox.Where(e =>
    {
        var time = _notifications[e.NotificationId].CreationTime;
        return (state == null || e.State == state) && (startDate == null || time >= startDate) && (endDate == null || time <= endDate);
    });
}
