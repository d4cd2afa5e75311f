/*
 * Stores tax settings through SetBaseInfoSettingsRenderProcess and builds the worker host as Main
 * does. It then checks that start-up copied the stored URL, memory id and private key into
 * FinancialProgram. It also checks that the JobMetadata list in the container matches the
 * AppSettings:Jobs section, in order, including the tax send job running every 15 seconds.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.RenderProcess;
using Welledex.FinancialTools.Tests.Pyramid;
using Welledex.FinancialTools.Worker.Scheduler;
using Welledex.FinancialTools.Worker.Scheduler.Models;

namespace Welledex.FinancialTools.Tests.Worker;

/// <summary>The worker's start-up: the host of Program.CreateHostBuilder on the worker's appsettings.json, as Main builds it.</summary>
[Collection("Database")]
public class WorkerStartupTests
{
    [Fact]
    public void Start_up_applies_the_stored_tax_settings_and_lists_the_configured_jobs()
    {
        PyramidProgram.Use();
        var stored = new SetBaseInfoSettingsInputRenderModel { BaseUrl = "http://127.0.0.1:5401/requestsmanager/api/", MemoryId = "D4E5F6", PrivateKey = "stored-key" };
        Assert.True(new SetBaseInfoSettingsRenderProcess().Run(stored).IsSuccess);
        PyramidProgram.Cms.AppSettings.Jobs = null; // Main builds the host once a process; another build would add to the bound list
        try
        {
            using var host = Program.CreateHostBuilder(Array.Empty<string>()).Build();

            var program = PyramidProgram.Cms.AppSettings.FinancialProgram;
            // Building the host is what applies the stored rows; comparing them as one tuple
            // reports all three values in a single failure.
            Assert.Equal((stored.BaseUrl, stored.MemoryId, stored.PrivateKey), (program.TaxApiUrl, program.TaxMemoryId, program.TaxPrivateKey));
            var configured = host.Services.GetRequiredService<IConfiguration>().GetSection("AppSettings:Jobs").GetChildren()
                .Select(job => (job["JobType"], job["JobName"], job["CronExpression"])).ToList();
            // JobType is compared by its short type name against the configured JobType string,
            // and Assert.Equal on the lists also checks their order.
            var scheduled = host.Services.GetRequiredService<List<JobMetadata>>().Select(job => ((string?)job.JobType.Name, (string?)job.JobName, (string?)job.CronExpression));
            Assert.Contains(("TaxTransactionSendJob", "Send invoices", "0/15 * * * * ?"), configured);
            Assert.Equal(configured, scheduled);
        }
        finally
        {
            // Removes the three stored rows and reloads the settings, so later tests in the
            // Database collection see the configured values again.
            Db.Execute(Db.Pyramid, "DELETE FROM \"GeneralSettings\" WHERE \"Name\" IN ('BaseUrl', 'MemoryId', 'PrivateKey')");
            PyramidProgram.Use();
        }
    }
}
