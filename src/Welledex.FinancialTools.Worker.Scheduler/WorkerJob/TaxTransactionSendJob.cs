/*
 * A Quartz job that sends pending invoices to the tax service in batches. It follows the same
 * gating as the check job: a connectivity test, then a tax API recheck with the result cached in
 * the AppMemory fields it shares with TaxTransactionCheckJob, then a guard on the cached status.
 * After that it runs SendInvoicesRenderProcessSoa, using the RowCount from the job data map.
 * Statuses are reported through IGeneralSettingService, and exceptions from the batch are logged,
 * not rethrown.
 */
using Welledex.FinancialTools.CoreInterface.Poco;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using Welledex.FinancialTools.Worker.Scheduler.Config;
using Microsoft.Extensions.Logging;
using Welledex.Cms.Share.Tools.Helper;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Soa.RenderProcess;
using Quartz;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;

namespace Welledex.FinancialTools.Worker.Scheduler.WorkerJob;

[DisallowConcurrentExecution]
public class TaxTransactionSendJob : IJob
{
    private readonly ILogger<TaxTransactionSendJob> _logger;

    public TaxTransactionSendJob(ILogger<TaxTransactionSendJob> logger)
    {
        this._logger = logger;
    }


    public async Task Execute(IJobExecutionContext context)
    {
        this._logger.LogInformation($"JobType:{context.JobDetail.JobType} Description:{context.JobDetail.Description} Start  at {DateTime.Now} ");

        // The only cancellation check; once the run moves past this point, it continues even if
        // cancellation is requested.
        if (context.CancellationToken.IsCancellationRequested)
        {
            context.CancellationToken.ThrowIfCancellationRequested();
        }

        
        // When the connectivity check fails, the internet status is stored as false and no tax API
        // call is made.
        if (!ConnectionToolsHelper.CheckConnectionByPing(""))
        {
            _logger.LogInformation($"JobType:{context.JobDetail.JobType} CheckConnection  End  at {DateTime.Now} ");

            using (var generalSettingService = PyramidIocConfig.IocConfig.GetInstance<IGeneralSettingService>())
            {
                generalSettingService.SetStatusCheckInternet(false);
            }

            return;
        }

        // Marks the internet status true once the cached API check time is more than an hour old,
        // for example 61 minutes.
        if (WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionCheckDate <
            DateTime.UtcNow.AddHours(-1))
        {
            using (var generalSettingService = PyramidIocConfig.IocConfig.GetInstance<IGeneralSettingService>())
            {
                generalSettingService.SetStatusCheckInternet(true);
            }
        }


        // Rechecks the API when a recheck was ordered, the last result was false, or the last
        // check is over an hour old. After a failure, each run retries until a check succeeds.
        if (WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionOrderCheck ||
            !WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionLastStatus ||
            WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionCheckDate <
            DateTime.UtcNow.AddHours(-1))
        {
            using (var taxApiService = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>())
            {
                // Both flags are updated before CheckConnection runs. A call that throws still
                // moves the check time forward, and the false status set in the catch keeps
                // retries going.
                WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppMemory
                        .ActionTaxApiConnectionOrderCheck = false;
                WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppMemory
                    .ActionTaxApiConnectionCheckDate = DateTime.UtcNow;

                var taxModel = PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram;
                try
                {
                    var statusApi =
                        taxApiService.CheckConnection(taxModel.TaxApiUrl, taxModel.TaxMemoryId, taxModel.TaxPrivateKey);
                    WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppMemory
                        .ActionTaxApiConnectionLastStatus = statusApi;
                    // Only the API URL and memory id are logged; the private key is left out.
                    _logger.LogInformation(
                        $"JobType:{context.JobDetail.JobType} CheckConnection  Api Status Is False  at {DateTime.Now} model:" +
                        ClientJsonHelper.JsonHelperSerializeObject(new { taxModel.TaxApiUrl, taxModel.TaxMemoryId }));
                    using (var generalSettingService = PyramidIocConfig.IocConfig.GetInstance<IGeneralSettingService>())
                    {
                        // On success the status is stored with an empty message, and only a
                        // failure carries error text.
                        var msg = "";
                        if (!statusApi)
                            msg = "خطا در بررسی شناسه حافظه و یا کلید  خصوصی و یا  اتصال به سامانه مودیان";
                        generalSettingService.SetStatusCheckTaxApi(statusApi, msg);
                        // A run that has just checked the API ends here and leaves the sending of
                        // invoices to a later run.
                        return;
                    }
                }
                catch (Exception e)
                {
                    // Unlike the check job, this catch does not return. Execution falls through to
                    // the guard below, which ends the run because the cached status is now false.
                    WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppMemory
                        .ActionTaxApiConnectionLastStatus = false;
                    BusinessPerformance.Performances.PerformanceLogToolsHelper.ErrorToolsHelperSaveLogErrorManually(e, this.GetType());
                    using (var generalSettingService = PyramidIocConfig.IocConfig.GetInstance<IGeneralSettingService>())
                    {
                        generalSettingService.SetStatusCheckTaxApi(false,
                            "خطا در بررسی شناسه حافظه و یا کلید  خصوصی و یا  اتصال به سامانه مودیان");
                    }
                }
            }
        }


        // Stops the run, without processing invoices, when the cached API status is false.
        if (!WorkerSchedulerIocConfig.IocConfig.GetCmsConfiguration.AppMemory.ActionTaxApiConnectionLastStatus)
        {
            _logger.LogInformation(
                $"JobType:{context.JobDetail.JobType} CheckConnection  Api Status Is False  at {DateTime.Now} ");

            return;
        }

        JobDataMap data = context.JobDetail.JobDataMap;
        // Zero or negative values become 10; for example, RowCount 0 sends a batch of 10.
        var rowCount = data.GetInt("RowCount");
        if (rowCount <= 0)
        {
            rowCount = 10;
        }

        try
        {
            // Any exception from the send batch is logged and swallowed, so the closing log line
            // below still runs.
            var renderProcess = new SendInvoicesRenderProcessSoa();
            var model = new SendInvoicesInputRenderModel
            {
                RowCount = rowCount
            };
            var result = renderProcess.Run(model);

            this._logger.LogInformation(
                $"JobType:{context.JobDetail.JobType} Description:{context.JobDetail.Description}  End  at {DateTime.Now} " +
                ClientJsonHelper.JsonHelperSerializeObject(result));
        }
        catch (Exception e)
        {
            this._logger.LogInformation(
                $"JobType:{context.JobDetail.JobType} Description:{context.JobDetail.Description} Exception CopyFiles  at {DateTime.Now} " +
                ClientErrorToolsHelper.ClientErrorToolsHelperExceptionConvertorFull(e));
        }


        // Written whether the batch succeeded or threw.
        this._logger.LogInformation(
            $"JobType:{context.JobDetail.JobType} Description:{context.JobDetail.Description}  End  at {DateTime.Now}");
    }
}
