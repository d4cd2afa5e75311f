/*
 * A Quartz job that only logs its job type, description and start time, and throws if cancellation
 * was already requested. DisallowConcurrentExecution keeps runs of the same job detail from
 * overlapping.
 */
using Microsoft.Extensions.Logging;
using Quartz;

namespace Welledex.FinancialTools.Worker.Scheduler.WorkerJob;

[DisallowConcurrentExecution]
public class NotificationJob : IJob
{
    private readonly ILogger<NotificationJob> _logger;

    public NotificationJob(ILogger<NotificationJob> logger)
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

        return Task.CompletedTask;
    }
}
