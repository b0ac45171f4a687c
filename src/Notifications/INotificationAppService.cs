/*
 * Declares the remote notification operations a user calls: listing notification names with their
 * subscription state, subscribing and unsubscribing by name, and changing the read state of one or
 * all notifications. It also covers deleting one or many notifications and listing or counting
 * them, with the state and date parameters defaulting to null.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp;
using Volo.Abp.Application.Dtos;

namespace Ralronia.Abp.Notifications;

public interface INotificationAppService : IRemoteService
{
    Task<ListResultDto<NotificationSubscriptionDto>> GetAllAvailableSubscribeAsync();

    Task SubscribeAsync(string notificationName);

    Task UnsubscribeAsync(string notificationName);

    Task UpdateStateAsync(Guid notificationId, UserNotificationState state);

    Task UpdateAllStatesAsync(UserNotificationState state);

    Task DeleteAsync(Guid notificationId);

    Task DeleteAllAsync(UserNotificationState? state = null, DateTime? startDate = null, DateTime? endDate = null);

    /// <summary>
    /// Unlike the other operations, state has no default here, so every caller passes it, even as
    /// null.
    /// </summary>
    Task<ListResultDto<UserNotificationDto>> GetListAsync(UserNotificationState? state, int skipCount, int maxResultCount, DateTime? startDate = null, DateTime? endDate = null);

    Task<int> GetCountAsync(UserNotificationState? state = null, DateTime? startDate = null, DateTime? endDate = null);
}
