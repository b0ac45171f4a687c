/*
 * Declares an ABP module with no dependencies, configuration or members of its own.
 */
using Volo.Abp.Modularity;

namespace Ralronia.Abp.AspNetCore.Mvc.Contracts;

public class RalroniaAbpAspNetCoreMvcContractsModule : AbpModule
{
}
