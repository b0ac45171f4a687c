/*
 * Forwards the four notification store operations over HTTP. Each method passes its own name and
 * its typed arguments to the ABP client proxy base, which picks the remote action, sends the
 * request and reads the reply into the declared return type. Conventional registration is off, so
 * the client common module registers the class explicitly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralronia.Abp.AspNetCore.Mvc.Contracts;
using Ralronia.Abp.Notifications;
using Volo.Abp;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Http.Client.ClientProxying;

namespace Ralronia.Abp.NotificationCenter;

/// <summary>
/// Marking it as not a remote service keeps it from being exposed as an API controller of its own.
/// </summary>
[RemoteService(false)]
[DisableConventionalRegistration]
[Dependency(ReplaceServices = true)]
[ExposeServices(typeof(INotificationStoreAppService), typeof(RalroniaNotificationStoreClientProxy))]
public class RalroniaNotificationStoreClientProxy : ClientProxyBase<INotificationStoreAppService>, INotificationStoreAppService
{
    public virtual async Task<List<NotificationSubscriptionInfo>> GetSubscriptionsAsync(string notificationName, string entityTypeName, string entityId)
    {
        // All three arguments are strings, so only their order tells them apart, and it must match
        // the interface's parameter order because values are paired with the remote action's
        // parameters by position.
        return await RequestAsync<List<NotificationSubscriptionInfo>>(nameof(GetSubscriptionsAsync), new ClientProxyRequestTypeValue
        {
            { typeof(string), notificationName },
            { typeof(string), entityTypeName },
            { typeof(string), entityId }
        });
    }

    public virtual async Task InsertNotificationAsync(NotificationInfo notification)
    {
        await RequestAsync(nameof(InsertNotificationAsync), new ClientProxyRequestTypeValue
        {
            { typeof(NotificationInfo), notification }
        });
    }

    public virtual async Task InsertUserNotificationAsync(UserNotificationInfo userNotification)
    {
        await RequestAsync(nameof(InsertUserNotificationAsync), new ClientProxyRequestTypeValue
        {
            { typeof(UserNotificationInfo), userNotification }
        });
    }

    public virtual async Task<GetContentResponseDto> GetContentAsync(GetContentRequestDto getContentRequestDto)
    {
        return await RequestAsync<GetContentResponseDto>(nameof(GetContentAsync), new ClientProxyRequestTypeValue
        {
            { typeof(GetContentRequestDto), getContentRequestDto }
        });
    }
}
