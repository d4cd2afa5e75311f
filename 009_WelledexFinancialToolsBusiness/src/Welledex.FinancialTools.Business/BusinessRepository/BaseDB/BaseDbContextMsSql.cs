using Microsoft.EntityFrameworkCore;

namespace Welledex.FinancialTools.BusinessRepository.BaseDB;

/// <summary>
/// Base of the program's contexts. The MsSql name stands for SQL Server, which Pyramid uses; here PostgreSQL (Npgsql)
/// stands in. The connection string is taken by name from the ConnectionStrings the start-up hands on;
/// createTables makes the context create its tables in an empty database.
/// </summary>
public abstract class BaseDbContextMsSql : Microsoft.EntityFrameworkCore.DbContext
{
    public static Dictionary<string, string> ConnectionStrings { get; } = new();

    private static readonly HashSet<string> createdDatabases = new();

    private readonly string connectionName;

    protected BaseDbContextMsSql(string connectionName, bool createTables)
    {
        this.connectionName = connectionName;
        if (createTables)
        {
            lock (createdDatabases)
            {
                if (createdDatabases.Add(connectionName))
                    Database.EnsureCreated();
            }
        }
    }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        optionsBuilder.UseNpgsql(ConnectionStrings[connectionName]);
    }
}
