/*
 * Declares the remote store operations: finding subscriptions for a notification name and entity,
 * inserting a notification and a user's entry for it, and fetching content through a request
 * object.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp;

namespace Ralronia.Abp.Notifications;

public interface INotificationStoreAppService : IRemoteService
{
    Task<List<NotificationSubscriptionInfo>> GetSubscriptionsAsync(string notificationName, string entityTypeName, string entityId);

    Task InsertNotificationAsync(NotificationInfo notification);

    Task InsertUserNotificationAsync(UserNotificationInfo userNotification);

    Task<GetContentResponseDto> GetContentAsync(GetContentRequestDto getContentRequestDto);
}
