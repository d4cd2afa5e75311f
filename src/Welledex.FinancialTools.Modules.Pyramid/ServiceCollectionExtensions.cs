using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Welledex.FinancialTools.Modules.Pyramid.Config;

namespace Welledex.FinancialTools.Modules.Pyramid
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddPyramidStartupRunner(this IServiceCollection services)
        {
            return services;
        }

        public static IServiceCollection AddPyramidAutoMapperProfile(this IServiceCollection services)
        {
            // The profile is added through options configuration, so it joins any mapper later
            // built from MapperConfigurationExpression options.
            return services.Configure<MapperConfigurationExpression>(options =>
            {
                options.AddProfile<PyramidMapperProfile>();
            });
        }
    }
}
