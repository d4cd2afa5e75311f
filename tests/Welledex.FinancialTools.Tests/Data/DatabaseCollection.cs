using Welledex.FinancialTools.BusinessRepository;
using Microsoft.Extensions.DependencyInjection;

namespace Welledex.FinancialTools.Tests.Data;

/// <summary>
/// Tests that share process-wide state run one at a time in this collection: the PostgreSQL databases
/// (which CI empties with db/setup.sh --reset) and TaxApiService.Instance, the tax API client that every
/// CoreTaxApiService.Init replaces.
/// </summary>
[CollectionDefinition("Database", DisableParallelization = true)]
public class DatabaseCollection
{
    /// <summary>
    /// Pyramid and Hatra use the same server and credentials. Only the database name changes, to
    /// welledex_pyramid and welledex_hatra.
    /// </summary>
    public const string Core = "Host=127.0.0.1;Port=5432;Database=welledex_core;Username=welledex;Password=welledex";

    /// <summary>Hands the connection strings to the program as its start-up does.</summary>
    public static void UseDatabases() => new ServiceCollection().AddBusinessRepositoryStartupRunner(new Dictionary<string, string>
    {
        ["Core"] = Core,
        ["Pyramid"] = Core.Replace("welledex_core", "welledex_pyramid"),
        ["Hatra"] = Core.Replace("welledex_core", "welledex_hatra")
    });
}
