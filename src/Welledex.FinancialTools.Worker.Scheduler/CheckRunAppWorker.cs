using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.Worker.Scheduler.Config;
using System.Diagnostics;

namespace Welledex.FinancialTools.Worker.Scheduler
{
    /// <summary>
    /// Every ten minutes, starts the desktop tooltip executable if no process with a matching name
    /// is running.
    /// </summary>
    public class CheckRunAppWorker : BackgroundService
    {
        private readonly ILogger<CheckRunAppWorker> _logger;

        private Process[] runningProcesses;

        private bool Loop = false;

        public CheckRunAppWorker(ILogger<CheckRunAppWorker> logger)
        {
            _logger = logger;
        }

        public override Task StartAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Worker CheckRunAppWorker StartAsync: {time}", ClientDateHelper.PersianDateMarker());

            // Set before base.StartAsync, which runs ExecuteAsync up to its first await; with Loop
            // still false the while test would fail and the worker would end at once.
            Loop = true;
            return base.StartAsync(cancellationToken);
        }
        public override Task StopAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Worker CheckRunAppWorker StopAsync: {time}", ClientDateHelper.PersianDateMarker());
            Loop = false;
            return base.StopAsync(cancellationToken);
        }
        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            try
            {
                while (!stoppingToken.IsCancellationRequested && Loop)
                {
                    // The wait comes first, so the first check happens ten minutes after start;
                    // cancelling the token ends the wait with OperationCanceledException.
                    await Task.Delay(TimeSpan.FromMinutes(10), stoppingToken);
                    runningProcesses = Process.GetProcesses();
                    // Case-insensitive substring match, so any process whose name merely contains
                    // this text also counts as running.
                    if (!runningProcesses.Any(p => p.ProcessName.Contains("Welledex.FinancialTools.DesktopTooltip", StringComparison.OrdinalIgnoreCase)))
                    {
                        Process runApp = new Process();
                        runApp.StartInfo.FileName = "Welledex.FinancialTools.DesktopTooltip.exe";
                        runApp.StartInfo.Arguments = "";
                        runApp.Start();
                    }

                }
            }
            catch (OperationCanceledException)
            {
                // When the stopping token is canceled, for example, a call made from services.msc,
                // we shouldn't exit with a non-zero exit code. In other words, this is expected...
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "{Message}", ex.Message);

                // Terminates this process and returns an exit code to the operating system.
                // This is required to avoid the 'BackgroundServiceExceptionBehavior', which
                // performs one of two scenarios:
                // 1. When set to "Ignore": will do nothing at all, errors cannot be seen anywhere.
                // 2. When set to "StopHost": will cleanly stop the host, and log errors.
                //
                // In order for the Windows Service Management system to leverage configured
                // recovery options, we need to terminate the process with a non-zero exit code.
                Environment.Exit(1);
            }
        }
    }


}
