/*
 * Builds the worker's real host, registers the test's JobMetadata list as a singleton, and adds a
 * logger provider that keeps every formatted log line; it then starts the SchedularWorker so
 * Quartz runs the given jobs every second. RunUntil polls the collected lines, and through its
 * predicate the database, until the test's condition holds or 30 seconds pass, then shuts the
 * scheduler down. The tests queue invoice rows with Db.Queue and run the tax send and check jobs,
 * the URL-calling job, and the logger and notification jobs. They assert on row statuses, log
 * lines and the StatusCheckTaxApi and StatusCheckService settings rows.
 */
using System.Collections.Concurrent;
using System.Security.Cryptography;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Quartz;
using Welledex.FinancialTools.Tests.Pyramid;
using Welledex.FinancialTools.Tests.Share;
using Welledex.FinancialTools.Worker.Scheduler;
using Welledex.FinancialTools.Worker.Scheduler.Models;
using Welledex.FinancialTools.Worker.Scheduler.WorkerJob;

namespace Welledex.FinancialTools.Tests.Worker;

/// <summary>
/// The worker's jobs run by Quartz as the service runs them: the host of Program.CreateHostBuilder, whose
/// SchedularWorker schedules each JobMetadata of the test with its cron trigger and job data.
/// </summary>
[Collection("Database")]
public class ScheduledJobTests : IDisposable
{
    /// <summary>
    /// A Quartz cron expression with a seconds field: fire every second.
    /// </summary>
    private const string EverySecond = "* * * * * ?";
    private readonly LogLines log = new();
    /// <summary>
    /// The host resolves this same instance, and RunUntil fills it before it starts the worker.
    /// </summary>
    private readonly List<JobMetadata> jobs = new();
    private readonly IHost host;

    public ScheduledJobTests()
    {
        host = Program.CreateHostBuilder(Array.Empty<string>())
            .ConfigureServices(services => services.AddSingleton(jobs))
            .ConfigureLogging(logging => logging.AddProvider(log))
            .Build();
        PyramidProgram.Use(); // start-up applied appsettings.json and the stored settings; the tests use their own tax API server
        PyramidProgram.Cms.AppMemory.ActionTaxApiConnectionOrderCheck = true;
        // With both status rows deleted, any value found later was written during this test.
        Db.Execute(Db.Pyramid, "DELETE FROM \"GeneralSettings\" WHERE \"Name\" IN ('StatusCheckService', 'StatusCheckTaxApi')");
    }

    private sealed class LogLines : ILoggerProvider, ILogger
    {
        public readonly ConcurrentQueue<string> Lines = new();
        public ILogger CreateLogger(string category) => this;
        public IDisposable? BeginScope<T>(T state) where T : notnull => null;
        public bool IsEnabled(LogLevel level) => true;
        /// <summary>
        /// Keeps the formatted message for every level and category; scopes are ignored.
        /// </summary>
        public void Log<T>(LogLevel level, EventId id, T state, Exception? e, Func<T, Exception?, string> format) => Lines.Enqueue(format(state, e));
        public void Dispose() { }
    }

    private static JobMetadata Job<T>(string name, Dictionary<string, string>? config = null) where T : IJob =>
        new(Guid.NewGuid(), typeof(T), name, EverySecond, config ?? new() { ["RowCount"] = "10", ["TempPerfx"] = "" });

    public void Dispose() => host.Dispose();

    /// <summary>Runs the jobs every second until done(log lines) holds (30 s at most), then stops the worker.</summary>
    private async Task<string[]> RunUntil(Func<string[], bool> done, params JobMetadata[] run)
    {
        jobs.AddRange(run);
        // Single fails unless exactly one SchedularWorker is registered as a hosted service.
        var worker = host.Services.GetServices<IHostedService>().OfType<SchedularWorker>().Single();

        await worker.StartAsync(CancellationToken.None);
        try
        {
            var until = DateTime.UtcNow.AddSeconds(30);
            // Checks a snapshot of the lines every 200 ms. After 30 s it stops waiting without
            // failing and leaves the timeout to the test's own assertions.
            while (!done(log.Lines.ToArray()) && DateTime.UtcNow < until)
                await Task.Delay(200);
        }
        finally
        {
            // waitForJobsToComplete lets a running job finish before the test goes on to read or
            // change the database.
            if (worker.Scheduler != null)
                await worker.Scheduler.Shutdown(waitForJobsToComplete: true);
            await worker.StopAsync(CancellationToken.None);
        }
        return log.Lines.ToArray();
    }

    private static (string? Value, string? Description) TaxApiStatus()
    {
        var row = Db.Query(Db.Pyramid, "SELECT \"Value\", \"Description\" FROM \"GeneralSettings\" WHERE \"Name\" = 'StatusCheckTaxApi'").FirstOrDefault();
        // Value and description are both null when the row is absent.
        return ((string?)row?[0], (string?)row?[1]);
    }

    [Fact]
    public async Task TaxTransactionSendJob_checks_the_tax_API_then_sends_the_queued_invoices()
    {
        Db.Queue((1011, 5, 0, null), (5005, 0, 0, null));

        // The predicate ignores the log and polls both rows until each reaches status 4.
        await RunUntil(_ => Db.Statuses(1011, 5005).All(s => s == 4), Job<TaxTransactionSendJob>("Send invoices"));

        Assert.Equal(new byte[] { 4, 4 }, Db.Statuses(1011, 5005));
        // A successful connection check is stored as the string "True".
        Assert.Equal("True", TaxApiStatus().Value);
    }

    [Fact]
    public async Task TaxTransactionCheckJob_confirms_the_sent_invoices()
    {
        Db.Queue((1011, 5, 0, null));
        // Row 1011 is given status "4" first, so the check job has a sent invoice and is expected
        // to move it to status 1.
        PyramidProgram.Send(1011, "4");

        await RunUntil(_ => Db.Row(1011).Status == 1, Job<TaxTransactionCheckJob>("Check invoices"));

        Assert.Equal(1, Db.Row(1011).Status);
        Assert.Equal(("True", " بررسی شناسه حافظه و  کلید  خصوصی و  اتصال به سامانه مودیان انجام شد"), TaxApiStatus());
    }

    [Fact]
    public async Task TaxTransactionSendJob_with_a_key_the_tax_API_refuses_records_the_failure_and_sends_nothing()
    {
        Db.Queue((1011, 5, 0, null));
        using var otherKey = RSA.Create(2048);
        // A key the server never registered makes the connection check fail. The finally block's
        // Use restores the stored settings even after a timeout.
        PyramidProgram.Cms.AppSettings.FinancialProgram.TaxPrivateKey = otherKey.ExportPkcs8PrivateKeyPem();
        try
        {
            // Waiting for at least three "Start" lines means the job ran several times. So the
            // row's status 0 below is not simply a run that had not reached sending yet.
            await RunUntil(lines => TaxApiStatus().Value == "False" && lines.Count(l => l.Contains("Description:Send invoices Start")) >= 3,
                Job<TaxTransactionSendJob>("Send invoices"));
        }
        finally
        {
            PyramidProgram.Use();
        }

        Assert.Equal(("False", "خطا در بررسی شناسه حافظه و یا کلید  خصوصی و یا  اتصال به سامانه مودیان"), TaxApiStatus());
        Assert.Equal(0, Db.Row(1011).Status);
    }

    [Fact]
    public async Task CallUrlJob_calls_its_url_with_get_or_post()
    {
        using var echo = new EchoServer();

        // Two jobs of the same class with different data. The assertions then require one echoed
        // GET and one echoed POST among the answer lines.
        var lines = await RunUntil(l => l.Count(line => line.StartsWith("CallUrlJob Job")) >= 2,
            Job<CallUrlJob>("get", new() { ["url"] = echo.Url + "echo", ["method"] = "get" }),
            Job<CallUrlJob>("post", new() { ["url"] = echo.Url + "echo", ["method"] = "post" }));

        var answers = lines.Where(line => line.StartsWith("CallUrlJob Job")).ToList();
        Assert.Contains(answers, line => line.Contains("\"Method\":\"GET\""));
        Assert.Contains(answers, line => line.Contains("\"Method\":\"POST\""));
    }

    [Fact]
    public async Task LoggerJob_and_NotificationJob_run_while_the_worker_records_that_it_runs()
    {
        string? serviceWhileRunning = null;

        var lines = await RunUntil(l =>
            {
                // ??= keeps the first non-null value, read while the worker runs; after RunUntil
                // stops the worker, the same row is expected to read "False".
                serviceWhileRunning ??= Db.Setting("StatusCheckService");
                return l.Any(line => line.Contains("Description:Logger Start")) && l.Any(line => line.Contains("Description:Notification Start"));
            },
            Job<LoggerJob>("Logger", new()), Job<NotificationJob>("Notification", new()));

        Assert.Contains(lines, line => line.Contains("Description:Logger Start"));
        Assert.Contains(lines, line => line.Contains("Description:Notification Start"));
        Assert.Equal(("True", "False"), (serviceWhileRunning, Db.Setting("StatusCheckService")));
    }
}
