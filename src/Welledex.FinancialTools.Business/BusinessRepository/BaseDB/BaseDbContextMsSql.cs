/*
 * Base EF Core context that takes its connection string by name from a static table filled at
 * startup. It can also create the schema the first time a context for that name is constructed in
 * the process.
 */
using Microsoft.EntityFrameworkCore;

namespace Welledex.FinancialTools.BusinessRepository.BaseDB;

// MsSql stands for SQL Server, which Pyramid uses; PostgreSQL (Npgsql) stands in for it here
public abstract class BaseDbContextMsSql : Microsoft.EntityFrameworkCore.DbContext
{
    /// <summary>
    /// Filled by AddBusinessRepositoryStartupRunner, and OnConfiguring throws KeyNotFoundException
    /// for a name that was never added.
    /// </summary>
    public static Dictionary<string, string> ConnectionStrings { get; } = new();

    private static readonly HashSet<string> createdDatabases = new();

    private readonly string connectionName;

    protected BaseDbContextMsSql(string connectionName, bool createTables)
    {
        // Must be set before Database is used below, because that triggers OnConfiguring, which
        // reads this name.
        this.connectionName = connectionName;
        if (createTables)
        {
            // The lock makes EnsureCreated run once per name per process even when contexts are
            // constructed concurrently. A name is recorded only after EnsureCreated returns, so a
            // failure lets the next construction try again.
            lock (createdDatabases)
            {
                if (!createdDatabases.Contains(connectionName))
                {
                    Database.EnsureCreated();
                    createdDatabases.Add(connectionName);
                }
            }
        }
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseNpgsql(ConnectionStrings[connectionName]);
    }
}
