/*
 * Registers Hatra module services. AddHatraStartupRunner returns the collection unchanged, and
 * AddHatraAutoMapperProfile adds an options callback that puts HatraMapperProfile into the
 * AutoMapper MapperConfigurationExpression.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Welledex.FinancialTools.Modules.Hatra.Config;

namespace Welledex.FinancialTools.Modules.Hatra
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddHatraStartupRunner(this IServiceCollection services)
        {
            return services;
        }

        public static IServiceCollection AddHatraAutoMapperProfile(this IServiceCollection services)
        {
            return services.Configure<MapperConfigurationExpression>(options =>
            {
                options.AddProfile<HatraMapperProfile>();
            });
        }
    }
}
