/*
 * Extension methods on IServiceCollection for core setup. One registers nothing and returns the
 * collection unchanged. The other adds an options action that puts the core AutoMapper profile
 * into MapperConfigurationExpression whenever those options are resolved.
 */
using Microsoft.Extensions.DependencyInjection;
using Welledex.FinancialTools.Core.Services;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.CoreInterface.Config;
using Welledex.FinancialTools.BusinessRepository.Interfaces;
using Welledex.FinancialTools.Core.DbContext;
using Microsoft.EntityFrameworkCore;

namespace Welledex.FinancialTools.Core
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddCoreStartupRunner(this IServiceCollection services)
        {

            // Nothing is registered here, and returning the collection keeps the call chainable.
            return services;
        }

        public static IServiceCollection AddCoreAutoMapperProfile(this IServiceCollection services)
        {
            return services.Configure<AutoMapper.MapperConfigurationExpression>(options =>
            {
                options.AddProfile<CoreMapperProfile>();
            });
        }

    }
}
