/*
 * Sets up an ABP module through which MVC clients call the Ralronia contracts over HTTP. It
 * creates static proxies for the contracts assembly under one remote service name, embeds this
 * assembly's files, and adds remote localization. It then binds the two notification service
 * interfaces to the hand-written proxies.
 */
using Ralronia.Abp.AspNetCore.Mvc.Contracts;
using Ralronia.Abp.NotificationCenter;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Ralronia.Abp.Notifications;
using Volo.Abp.AspNetCore.Mvc.Client;
using Volo.Abp.Http.Client;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.VirtualFileSystem;

namespace Ralronia.Abp.AspNetCore.Mvc.Client.Common;

[DependsOn(
    typeof(AbpAspNetCoreMvcClientCommonModule),
    typeof(RalroniaAbpAspNetCoreMvcContractsModule))]
public class RalroniaAbpAspNetCoreMvcClientCommonModule : AbpModule
{
    public const string RemoteServiceName = "RalroniaMvcClient";
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        // Each application service interface in the contracts assembly gets a proxy, and its
        // endpoint is looked up in the remote service settings keyed by RemoteServiceName.
        context.Services.AddStaticHttpClientProxies(
           typeof(RalroniaAbpAspNetCoreMvcContractsModule).Assembly,
           RemoteServiceName
        );

        Configure<AbpVirtualFileSystemOptions>(options =>
        {
            options.FileSets.AddEmbedded<RalroniaAbpAspNetCoreMvcClientCommonModule>();
        });

        Configure<AbpLocalizationOptions>(options =>
        {
            options.GlobalContributors.Add<RemoteLocalizationContributor>();
        });

        context.Services.AddTransient<RalroniaNotificationStoreClientProxy>();
        context.Services.AddTransient<RalroniaNotificationsClientProxy>();
        // Both proxies turn off conventional registration, so these calls are what put them in the
        // container; Replace drops the first existing registration of each interface so the
        // interface resolves to the proxy.
        context.Services.Replace(ServiceDescriptor.Transient<INotificationStoreAppService, RalroniaNotificationStoreClientProxy>());
        context.Services.Replace(ServiceDescriptor.Transient<INotificationAppService, RalroniaNotificationsClientProxy>());
    }
}
