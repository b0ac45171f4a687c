/*
 * Runs the client module as a file-based app: it starts an ABP application with the command-line
 * arguments as configuration, subscribes to OrderShipped through the resolved notification
 * service, prints each available notification name with its subscription state, then shuts down.
 */
#:project src/Ralronia.Abp.AspNetCore.Mvc.Client.Common.csproj
#:property PublishAot=false
using System;
using Microsoft.Extensions.DependencyInjection;
using Ralronia.Abp.AspNetCore.Mvc.Client.Common;
using Ralronia.Abp.Notifications;
using Volo.Abp;

using var application = await AbpApplicationFactory.CreateAsync<RalroniaAbpAspNetCoreMvcClientCommonModule>(options =>
    options.Configuration.CommandLineArgs = args);
await application.InitializeAsync();

var notifications = application.ServiceProvider.GetRequiredService<INotificationAppService>();
await notifications.SubscribeAsync("OrderShipped");
foreach (var subscription in (await notifications.GetAllAvailableSubscribeAsync()).Items)
{
    Console.WriteLine($"{subscription.NotificationName}: IsSubscribed {subscription.IsSubscribed}");
}

await application.ShutdownAsync();
