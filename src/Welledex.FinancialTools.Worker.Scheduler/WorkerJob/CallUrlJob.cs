/*
 * Quartz job that reads "url" and "method" from its JobDataMap and makes one HTTP call through
 * ApiServerBase, then logs the response text. It posts an empty CallUrlJobPostModel only when
 * method is exactly "post" and sends a GET otherwise. DisallowConcurrentExecution keeps two runs
 * of the same job detail from overlapping.
 */
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Welledex.Cms.Share.Tools.Poco;
using Quartz;

namespace Welledex.FinancialTools.Worker.Scheduler.WorkerJob
{
    /// <summary>
    /// فراخوانی آدرس وب
    /// </summary>
    [DisallowConcurrentExecution]
    public class CallUrlJob : IJob
    {

        private readonly ILogger<CallUrlJob> _logger;
        public CallUrlJob(ILogger<CallUrlJob> logger) => _logger = logger;
        public async Task Execute(IJobExecutionContext context)
        {
            _logger.LogInformation($"JobType:{context.JobDetail.JobType} Description:{context.JobDetail.Description} Start  at {DateTime.Now} ");

            if (context.CancellationToken.IsCancellationRequested)
            {
                // Ends the run with an OperationCanceledException before any request is sent.
                context.CancellationToken.ThrowIfCancellationRequested();
            }

            var dataMap = context.JobDetail.JobDataMap;
            var url = dataMap.GetString("url");
            var method = dataMap.GetString("method");


            ApiServerBase apiServerBase = new ApiServerBase("");
            string retApi = "";

            // Comparison is case-sensitive, so "POST" or a missing key results in a GET.
            if (method == "post")
            {
                // Result blocks the Quartz worker thread until the call returns, and a failure
                // surfaces wrapped in an AggregateException.
                retApi = apiServerBase.CallApiPostAsync(url, new CallUrlJobPostModel(), null).Result;
            }
            else
            {
                retApi = apiServerBase.CallApiGetAsync(url, null).Result;
            }


            _logger.LogInformation($"CallUrlJob Job: Notify User at {DateTime.Now} and Jobtype: {context.JobDetail.JobType}  retApi: {retApi}");

        }
    }
}
