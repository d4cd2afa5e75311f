/*
 * Hosted service that gets a Quartz scheduler from the injected factory, schedules one job and one
 * cron trigger per JobMetadata, and then starts it. StartAsync sets the service status flag
 * through IGeneralSettingService before the base class launches ExecuteAsync. StopAsync first
 * shuts the scheduler down, waiting for running jobs, and only then clears the flag.
 */
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.Worker.Scheduler.Config;
using Welledex.FinancialTools.Worker.Scheduler.Models;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using Quartz;
using Quartz.Spi;

namespace Welledex.FinancialTools.Worker.Scheduler
{
    public class SchedularWorker : BackgroundService
    {
        private readonly ILogger<SchedularWorker> _logger;
        private readonly IJobFactory jobFactory;
        private readonly List<JobMetadata> jobMetadatas;
        private readonly ISchedulerFactory schedulerFactory;
        /// <summary>
        /// Stays null until ExecuteAsync runs; StopAsync uses a null-conditional call so stopping
        /// before scheduling does not throw.
        /// </summary>
        public IScheduler Scheduler { get; set; }
        public SchedularWorker(ILogger<SchedularWorker> logger, ISchedulerFactory schedulerFactory, List<JobMetadata> jobMetadatas, IJobFactory jobFactory)
        {
            _logger = logger;
            this.jobFactory = jobFactory;
            this.schedulerFactory = schedulerFactory;
            this.jobMetadatas = jobMetadatas;
        }

        public override Task StartAsync(CancellationToken cancellationToken)
        {
            _logger.LogInformation("Worker Schedular StartAsync: {time}", ClientDateHelper.PersianDateMarker());
            using (IGeneralSettingService generalSettingService = PyramidIocConfig.IocConfig.GetInstance<IGeneralSettingService>())
            {
                generalSettingService.SetStatusCheckService(true);
            }
            return base.StartAsync(cancellationToken);
        }

        public override Task StopAsync(CancellationToken cancellationToken)
        {
            // Passing true waits for running jobs to finish, and the call blocks synchronously
            // until they do.
            Scheduler?.Shutdown(true, cancellationToken).GetAwaiter().GetResult();
            using (IGeneralSettingService generalSettingService = PyramidIocConfig.IocConfig.GetInstance<IGeneralSettingService>())
            {
                generalSettingService.SetStatusCheckService(false);
            }
            return base.StopAsync(cancellationToken);
        }

        protected override async Task ExecuteAsync(CancellationToken cancellationToken)
        {
            Scheduler = await schedulerFactory.GetScheduler();
            // Set before scheduling, so job instances for this scheduler come from the registered
            // CoreJobFactory.
            Scheduler.JobFactory = jobFactory;


            // Every job is scheduled synchronously before Start; an invalid cron expression throws
            // here, leaves ExecuteAsync, and the scheduler is never started.
            jobMetadatas?.ForEach(jobMetadata =>
            {

                var job = CreateJob(jobMetadata);
                var trigger = CreateTrigger(jobMetadata);
                Scheduler.ScheduleJob(job, trigger, cancellationToken).GetAwaiter().GetResult();
            });

            await Scheduler.Start(cancellationToken);
        }
        private ITrigger CreateTrigger(JobMetadata jobMetadata)
        {
            // Trigger and job share the same Guid string as their names; Quartz keeps trigger keys
            // and job keys separate, so they do not clash.
            return TriggerBuilder.Create()
                             .WithIdentity(jobMetadata.JobId.ToString())
                             .WithCronSchedule(jobMetadata.CronExpression)
                                   .WithDescription(jobMetadata.JobName)
                             .Build();
        }

        private IJobDetail CreateJob(JobMetadata jobMetadata)
        {
            var jobBuilder = JobBuilder
                .Create(jobMetadata.JobType)
                .WithIdentity(jobMetadata.JobId.ToString())
                .WithDescription(jobMetadata.JobName);
            // Each JobConfig pair goes into the JobDataMap, which is where CallUrlJob reads its
            // "url" and "method" keys.
            if (jobMetadata.JobConfig != null)
            {
                foreach (var config in jobMetadata.JobConfig)
                {
                    jobBuilder.UsingJobData(config.Key, config.Value);
                }
            }
            return jobBuilder
                .Build();
        }
    }
}
