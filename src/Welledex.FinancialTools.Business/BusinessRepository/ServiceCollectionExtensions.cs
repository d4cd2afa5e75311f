/*
 * Copies the startup connection strings into the static table that BaseDbContextMsSql reads by
 * name. A later call overwrites keys already present, and the services are returned unchanged for
 * chaining.
 */
using Microsoft.Extensions.DependencyInjection;
using Welledex.FinancialTools.BusinessRepository.BaseDB;

namespace Welledex.FinancialTools.BusinessRepository;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection AddBusinessRepositoryStartupRunner(this IServiceCollection services, Dictionary<string, string> connectionStrings)
    {
        foreach (var connectionString in connectionStrings)
            BaseDbContextMsSql.ConnectionStrings[connectionString.Key] = connectionString.Value;
        return services;
    }
}
