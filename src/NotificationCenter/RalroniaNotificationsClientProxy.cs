/*
 * Implements the user-facing notification service as an HTTP client proxy. Each method sends its
 * method name plus an ordered list of type and value pairs to the ABP proxy base. The base uses
 * the name and types to find the remote action and binds the values to its parameters in order.
 * Results come back deserialized into the declared type. Like the store proxy, it is registered
 * explicitly by the client common module.
 */
using System;
using System.Threading.Tasks;
using Ralronia.Abp.Notifications;
using Volo.Abp;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Http.Client.ClientProxying;

namespace Ralronia.Abp.NotificationCenter;

[RemoteService(false)]
[DisableConventionalRegistration]
[Dependency(ReplaceServices = true)]
[ExposeServices(typeof(INotificationAppService), typeof(RalroniaNotificationsClientProxy))]
public class RalroniaNotificationsClientProxy : ClientProxyBase<INotificationAppService>, INotificationAppService
{
    public virtual async Task<ListResultDto<NotificationSubscriptionDto>> GetAllAvailableSubscribeAsync()
    {
        // With no argument list, the action is matched by the method name and an empty parameter
        // list.
        return await RequestAsync<ListResultDto<NotificationSubscriptionDto>>(nameof(GetAllAvailableSubscribeAsync));
    }

    public virtual async Task SubscribeAsync(string notificationName)
    {
        await RequestAsync(nameof(SubscribeAsync), new ClientProxyRequestTypeValue
        {
            { typeof(string), notificationName }
        });
    }

    public virtual async Task UnsubscribeAsync(string notificationName)
    {
        await RequestAsync(nameof(UnsubscribeAsync), new ClientProxyRequestTypeValue
        {
            { typeof(string), notificationName }
        });
    }

    public virtual async Task UpdateStateAsync(Guid notificationId, UserNotificationState state)
    {
        // The pair order follows the interface signature, the id first and the new state second.
        await RequestAsync(nameof(UpdateStateAsync), new ClientProxyRequestTypeValue
        {
            { typeof(Guid), notificationId },
            { typeof(UserNotificationState), state }
        });
    }

    public virtual async Task UpdateAllStatesAsync(UserNotificationState state)
    {
        await RequestAsync(nameof(UpdateAllStatesAsync), new ClientProxyRequestTypeValue
        {
            { typeof(UserNotificationState), state }
        });
    }

    public virtual async Task DeleteAsync(Guid notificationId)
    {
        await RequestAsync(nameof(DeleteAsync), new ClientProxyRequestTypeValue
        {
            { typeof(Guid), notificationId }
        });
    }

    /// <summary>
    /// The type given is the nullable form, for example Nullable&lt;UserNotificationState&gt;,
    /// which differs from the plain enum type and must match the interface signature for the lookup
    /// to succeed. Null defaults are sent as they are.
    /// </summary>
    public virtual async Task DeleteAllAsync(UserNotificationState? state = null, DateTime? startDate = null, DateTime? endDate = null)
    {
        await RequestAsync(nameof(DeleteAllAsync), new ClientProxyRequestTypeValue
        {
            { typeof(UserNotificationState?), state },
            { typeof(DateTime?), startDate },
            { typeof(DateTime?), endDate }
        });
    }

    /// <summary>
    /// skipCount and maxResultCount are both int, so their position alone decides which is which.
    /// For example, GetListAsync(null, 20, 10) sends skip 20 and take 10, and swapping the two
    /// pairs would reverse that.
    /// </summary>
    public virtual async Task<ListResultDto<UserNotificationDto>> GetListAsync(UserNotificationState? state, int skipCount, int maxResultCount, DateTime? startDate = null, DateTime? endDate = null)
    {
        return await RequestAsync<ListResultDto<UserNotificationDto>>(nameof(GetListAsync), new ClientProxyRequestTypeValue
        {
            { typeof(UserNotificationState?), state },
            { typeof(int), skipCount },
            { typeof(int), maxResultCount },
            { typeof(DateTime?), startDate },
            { typeof(DateTime?), endDate },
        });
    }

    public virtual async Task<int> GetCountAsync(UserNotificationState? state = null, DateTime? startDate = null, DateTime? endDate = null)
    {
        // Uses the same three optional filters, in the same order, as DeleteAllAsync, and reads
        // the reply as a plain int.
        return await RequestAsync<int>(nameof(GetCountAsync), new ClientProxyRequestTypeValue
        {
            { typeof(UserNotificationState?), state },
            { typeof(DateTime?), startDate },
            { typeof(DateTime?), endDate }
        });
    }
}
