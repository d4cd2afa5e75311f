/*
 * Lets Quartz build job instances from a service provider. NewJob resolves the job detail's type
 * from the container, and ReturnJob disposes the instance when Quartz hands it back, if it
 * implements IDisposable.
 */
using Quartz;
using Quartz.Spi;

namespace Welledex.FinancialTools.Worker.Scheduler.MetaData;

public class CoreJobFactory : IJobFactory
{
    protected readonly IServiceProvider _serviceProvider;

    public CoreJobFactory(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }

    public IJob NewJob(TriggerFiredBundle bundle, IScheduler scheduler)
    {
        var jobDetailJobType = bundle.JobDetail.JobType;
        try
        {
            // Gives null if the type is not registered or the resolved object is not an IJob.
            // Exceptions from resolution are written to the console and then rethrown to Quartz.
            var job = (_serviceProvider.GetService(jobDetailJobType)) as IJob;
            return job;
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
            throw;
        }
    }

    public void ReturnJob(IJob job)
    {
        var disposable = job as IDisposable;
        disposable?.Dispose();
    }
}
