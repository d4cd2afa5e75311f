/*
 * A Quartz job that logs its job type, description and start time, then completes. It throws
 * OperationCanceledException if cancellation was already requested. DisallowConcurrentExecution
 * stops Quartz from running two instances of the same job detail at once.
 */
using Microsoft.Extensions.Logging;
using Quartz;

namespace Welledex.FinancialTools.Worker.Scheduler.WorkerJob;

[DisallowConcurrentExecution]
public class LoggerJob : IJob
{
    private readonly ILogger<LoggerJob> _logger;

    public LoggerJob(ILogger<LoggerJob> logger)
    {
        this._logger = logger;
    }


    public Task Execute(IJobExecutionContext context)
    {
        this._logger.LogInformation($"JobType:{context.JobDetail.JobType} Description:{context.JobDetail.Description} Start  at {DateTime.Now} ");

        if (context.CancellationToken.IsCancellationRequested)
        {
            context.CancellationToken.ThrowIfCancellationRequested();
        }


        if (context.CancellationToken.IsCancellationRequested)
        {
            context.CancellationToken.ThrowIfCancellationRequested();
        }

        return Task.CompletedTask;
    }
}
