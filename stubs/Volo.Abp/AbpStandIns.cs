// Stands in for the ABP packages that NuGet does not serve here: only what this project calls of them.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Collections;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore.Mvc.Client
{
    public class AbpAspNetCoreMvcClientCommonModule : AbpModule
    {
    }

    public class RemoteLocalizationContributor
    {
    }
}

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public ITypeList GlobalContributors { get; } = new TypeList();
    }
}

namespace Volo.Abp.VirtualFileSystem
{
    public class AbpVirtualFileSystemOptions
    {
        public VirtualFileSetList FileSets { get; } = new();
    }

    public class VirtualFileSetList : List<Assembly>
    {
        public void AddEmbedded<T>() => Add(typeof(T).Assembly);
    }
}

namespace Volo.Abp.Application.Dtos
{
    public class ListResultDto<T>
    {
        /// <summary>
        /// A null Items stays null here; ABP's ListResultDto returns an empty list instead.
        /// </summary>
        public IReadOnlyList<T> Items { get; set; }
    }
}

namespace Volo.Abp.Http.Client
{
    public static class ServiceCollectionHttpClientProxyExtensions
    {
        internal static readonly Dictionary<Assembly, string> BaseUrls = new();

        public static IServiceCollection AddStaticHttpClientProxies(this IServiceCollection services, Assembly assembly, string remoteServiceConfigurationName)
        {
            // This stub only records the base URL; ABP also registers the assembly's client
            // proxies as services.
            BaseUrls[assembly] = services.GetConfiguration()[$"RemoteServices:{remoteServiceConfigurationName}:BaseUrl"];
            return services;
        }
    }
}

namespace Volo.Abp.Http.Client.ClientProxying
{
    public class ClientProxyRequestTypeValue : List<KeyValuePair<Type, object>>
    {
        public void Add(Type type, object value) => Add(new(type, value));
    }

    public class ClientProxyBase<TService>
    {
        private static readonly HttpClient HttpClient = new();

        protected Task RequestAsync(string methodName, ClientProxyRequestTypeValue arguments = null) => PostAsync(methodName, arguments);

        protected async Task<T> RequestAsync<T>(string methodName, ClientProxyRequestTypeValue arguments = null)
        {
            var response = await PostAsync(methodName, arguments);
            return await response.Content.ReadFromJsonAsync<T>();
        }

        private static async Task<HttpResponseMessage> PostAsync(string methodName, ClientProxyRequestTypeValue arguments)
        {
            var baseUrl = ServiceCollectionHttpClientProxyExtensions.BaseUrls[typeof(TService).Assembly];
            var values = (arguments ?? []).ConvertAll(argument => argument.Value);
            // This stub always POSTs the argument values to /api/{service}/{method}; ABP uses each
            // action's own route and HTTP verb.
            var response = await HttpClient.PostAsJsonAsync($"{baseUrl}/api/{typeof(TService).FullName}/{methodName}", values);
            return response.EnsureSuccessStatusCode();
        }
    }
}
