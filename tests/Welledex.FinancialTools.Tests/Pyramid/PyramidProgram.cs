using Npgsql;
using TaxApiServer;
using Welledex.FinancialTools.Business.IocConfig;
using Welledex.FinancialTools.BusinessInterface.Models;
using Welledex.FinancialTools.BusinessPerformance.Config;
using Welledex.FinancialTools.BusinessPerformance.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Soa.RenderProcess;
using Welledex.FinancialTools.Tests.Data;
using Welledex.FinancialTools.Worker.Scheduler.Config;

namespace Welledex.FinancialTools.Tests.Pyramid;

/// <summary>
/// The program joined once per test run as the worker's start-up joins it (connection strings, one container,
/// AppSettings.FinancialProgram, performance log), with the tax API stand-in on a free port.
/// Use() points FinancialProgram at that server again: call it at the start of each test.
/// </summary>
internal static class PyramidProgram
{
    /// <summary>
    /// Every tax id generated in these tests starts with this memory id, and GetFiscalInformation
    /// knows only this one.
    /// </summary>
    public const string MemoryId = "A1B2C3";
    /// <summary>
    /// One server serves the whole run. Tests needing their own use OwnServer().
    /// </summary>
    private static readonly TaxApiStandInServer Server = new();

    static PyramidProgram()
    {
        // Runs once per run, before any test reaches the containers.
        DatabaseCollection.UseDatabases();
        WorkerSchedulerIocConfig.Register(WelledexCmsFactoryIocConfig.binder);
        BusinessPerformanceIocConfig.Register(WelledexCmsFactoryIocConfig.binder,
            new PerfirmanceConfigModel { ProcessLogOverRun = true, ProcessLogOverMillisecond = 5000 });
        // Port 0 lets the OS choose a free port, which BaseUrl then carries.
        Server.Start(0);
        // A static class has no teardown, so the server is disposed when the process exits.
        AppDomain.CurrentDomain.ProcessExit += (_, _) => Server.Dispose();
    }

    /// <summary>
    /// The key file must be copied to the output directory under keys.
    /// </summary>
    public static string PrivateKey { get; } = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "keys", "test-private.pem"));

    public static CmsConfigurationModel Cms => WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration;

    /// <summary>
    /// Resets all four settings that tests change: the program name selects the module, and the
    /// URL, memory id and key go to the tax API.
    /// </summary>
    public static void Use()
    {
        var program = Cms.AppSettings.FinancialProgram;
        program.ProgramName = "Pyramid";
        program.TaxApiUrl = Server.BaseUrl;
        program.TaxMemoryId = MemoryId;
        program.TaxPrivateKey = PrivateKey;
    }

    /// <summary>A tax API server of the test's own, so that inquiries by date see only what the test sent.</summary>
    public static IDisposable OwnServer() => new OwnTaxApiServer();

    /// <summary>
    /// Dispose stops this server and then calls Use(), so later steps and tests reach the shared
    /// server again.
    /// </summary>
    private sealed class OwnTaxApiServer : IDisposable
    {
        private readonly TaxApiStandInServer server = new();
        public OwnTaxApiServer() { server.Start(0); Cms.AppSettings.FinancialProgram.TaxApiUrl = server.BaseUrl; }
        public void Dispose() { server.Dispose(); Use(); }
    }

    /// <summary>Sends one queued invoice as FormMain's "send invoice" does and returns its row.</summary>
    public static STITransaction Send(long invoiceId, string type)
    {
        var sent = new SendInvoiceRenderProcessSoa().Run(new SendInvoiceInputRenderModel { InvoiceId = invoiceId.ToString(), Type = type });
        Assert.True(sent.IsSuccess, sent.ErrorMessage);
        var row = Db.Row(invoiceId);
        // Status 4 is what a successful send leaves, before any check.
        Assert.Equal(4, row.Status);
        return row;
    }
}

/// <summary>
/// The rows the tests use, read and written with SQL. Tests run one at a time in the Database collection,
/// so Queue() may empty STITransactions and the send and check queues before it queues a test's rows.
/// </summary>
internal static class Db
{
    /// <summary>
    /// Depends on the core connection string naming welledex_core. The Pyramid database differs
    /// only in that name.
    /// </summary>
    public static readonly string Pyramid = DatabaseCollection.Core.Replace("welledex_core", "welledex_pyramid");
    public const string Core = DatabaseCollection.Core;

    public static List<object?[]> Query(string database, string sql, params object?[] values)
    {
        using var connection = new NpgsqlConnection(database);
        connection.Open();
        using var command = new NpgsqlCommand(sql, connection);
        for (int i = 0; i < values.Length; i++)
            command.Parameters.AddWithValue("p" + i, values[i] ?? DBNull.Value);
        using var reader = command.ExecuteReader();
        var rows = new List<object?[]>();
        while (reader.Read())
        {
            var row = new object?[reader.FieldCount];
            for (int i = 0; i < row.Length; i++)
                row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
            rows.Add(row);
        }
        return rows;
    }

    /// <summary>
    /// Any rows a statement returns are read and dropped.
    /// </summary>
    public static void Execute(string database, string sql, params object?[] values) => Query(database, sql, values);

    public static void Queue(params (long InvoiceId, short Type, byte Status, string? Reference)[] rows)
    {
        // Deletes every row, not just the test's. This is only sound because the Database
        // collection runs tests one at a time.
        Execute(Pyramid, "DELETE FROM \"STITransactions\"");
        Execute(Core, "DELETE FROM \"InvoiceSendQueue\"; DELETE FROM \"InvoiceCheckQueue\"");
        foreach (var row in rows)
            Execute(Pyramid, "INSERT INTO \"STITransactions\" (\"Id\", \"InvoiceId\", \"Type\", \"Status\", \"CreatedOn\", \"ResultInvoiceNo\") " +
                             "VALUES (gen_random_uuid(), @p0, @p1, @p2, localtimestamp, @p3)",
                row.InvoiceId, row.Type, (short)row.Status, row.Reference);
    }

    public static STITransaction Row(long invoiceId)
    {
        // Fails unless the invoice has exactly one row.
        var row = Assert.Single(Query(Pyramid, "SELECT \"Type\", \"Status\", \"InvoiceNo\", \"TaxId\", \"ResultId\", \"ResultInvoiceNo\", " +
                                               "\"ResultMessage\", \"JsonResult\" FROM \"STITransactions\" WHERE \"InvoiceId\" = @p0", invoiceId));
        return new STITransaction
        {
            InvoiceId = invoiceId, Type = (short)row[0]!, Status = (byte)(short)row[1]!, InvoiceNo = (string?)row[2], TaxId = (string?)row[3],
            ResultId = (string?)row[4], ResultInvoiceNo = (string?)row[5], ResultMessage = (string?)row[6], JsonResult = (string?)row[7]
        };
    }

    public static byte[] Statuses(params long[] invoiceIds) => invoiceIds.Select(id => Row(id).Status).ToArray();

    public static long HistoryCount(long invoiceId) =>
        (long)Query(Core, "SELECT count(*) FROM \"InvoiceSendHistory\" WHERE \"InvoiceId\" = @p0", invoiceId)[0][0]!;

    public static string? Setting(string name) =>
        Query(Pyramid, "SELECT \"Value\" FROM \"GeneralSettings\" WHERE \"Name\" = @p0", name).FirstOrDefault()?[0] as string;
}
