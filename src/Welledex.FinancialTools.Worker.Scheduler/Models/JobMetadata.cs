/*
 * Describes one scheduled job: an id, the job class to run, a name, a cron schedule string and
 * string key/value settings. Only JobId can be changed after construction.
 */
namespace Welledex.FinancialTools.Worker.Scheduler.Models;

public class JobMetadata
{
    public Guid JobId { get; set; }

    public Type JobType { get; }


    public string JobName { get; }


    public string CronExpression { get; }

    public Dictionary<string, string> JobConfig { get; }

    public JobMetadata(Guid Id, Type jobType, string jobName, string cronExpression,
        Dictionary<string, string> jobConfig)
    {
        this.JobId = Id;
        this.JobType = jobType;
        this.JobName = jobName;
        this.CronExpression = cronExpression;
        this.JobConfig = jobConfig;
    }
}
