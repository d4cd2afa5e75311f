/*
 * Picks a batch of pending STI transactions, claims them in the shared invoice send queue, and
 * sends each one through SendInvoiceRenderProcess. The constructor sets up the process-wide
 * TaxApiService from configuration. RenderRun first reads the queue entries from the last 30
 * minutes so it can skip invoices already being sent. It then loads up to RowCount transactions in
 * the wanted statuses, adds queue rows for them under one lock key, and sends only the invoices
 * that the queue add returned. Expired queue rows, and the row of each invoice once sent, are
 * removed on background tasks, so the queue is state shared between runs.
 */
using AutoMapper;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Poco;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Enums;
// ReSharper disable PossibleMultipleEnumeration

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public class SendInvoicesRenderProcess : RenderProcessBase<SendInvoicesInputRenderModel, SendInvoiceOutputRenderModel>, ISendInvoicesRenderProcess
{
    private readonly ITaxApis _api;
    private readonly ITaxIdGenerator _taxIdGenerator = new TaxIdGenerator(new VerhoffProvider());

    public SendInvoicesRenderProcess()
    {
        // Every construction re-initializes the shared TaxApiService instance with the memory ID
        // and private key from settings. It uses the configured TaxApiUrl when that is non-empty,
        // and a fixed local endpoint otherwise.
        if (!string.IsNullOrEmpty(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl))
        {
            TaxApiService.Instance.Init(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId,
                new SignatoryConfig(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey),
                new NormalProperties(ClientType.EndPoint, ""), PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl);
        }
        else
        {
            TaxApiService.Instance.Init(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId,
                new SignatoryConfig(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey),
                new NormalProperties(ClientType.EndPoint, ""), "http://master.nta.local/requestsmanager/api/");
        }

        // _api is read only after Init, so it reflects the configuration just applied.
        _api = TaxApiService.Instance.TaxApis;
    }

    public override ErrorExceptionResult<SendInvoiceOutputRenderModel> RenderRun(SendInvoicesInputRenderModel model)
    {
        if (model == null)
        {
            return new ErrorExceptionResult<SendInvoiceOutputRenderModel>
            {
                ErrorMessage = "Model Is Empty",
            };
        }
        var result = new ErrorExceptionResult<SendInvoiceOutputRenderModel>();

        // One lock key per run; each queue row this run creates carries it, and Add also receives
        // it.
        var keyLock = Guid.NewGuid();
        // A null or empty status filter falls back to the default set of sendable statuses.
        if (model.Status == null || model.Status.Count == 0)
        {
                model.Status = PyramidConstValue.InvoceAllowSendStatus;
        }

        var modelDataFromDb = new ErrorExceptionResult<STITransaction>();
        var invoiceSendQueuesIds = new List<long>();
        using (var serviceInvoiceSendQueue = CoreIocConfig.IocConfig.GetInstance<ICoreInvoiceSendQueueService>())
        {
            // Gets the IDs of invoices queued in the last 30 minutes, by UTC creation time; the
            // query below treats them as in progress and excludes them. Rows older than that do
            // not block a resend.
            invoiceSendQueuesIds = serviceInvoiceSendQueue.GetAll(x => x.Where(y => y.CreateDateTime > DateTime.UtcNow.AddMinutes(-30))).ListItems.Select(x => x.InvoiceId)
                    .ToList();
        }

        using (var serviceInvoices = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
        {
            // Keeps transactions whose status is in the filter and whose ID is not in the recent
            // queue list, capped at model.RowCount. For example, RowCount 10 with 25 matches
            // returns 10.
            modelDataFromDb = serviceInvoices.GetAll(x => x.Where(y => model.Status.Contains((int)y.Status) &&
                                                                   invoiceSendQueuesIds.All(l => l != y.InvoiceId)).Take(model.RowCount)
            );
            if (!modelDataFromDb.IsSuccess)
            {
                modelDataFromDb.HelperErrorExceptionResultInfoCopyto(result);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
                return result;
            }

            PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"تعداد {modelDataFromDb?.ListItems?.Count} برای ارسال یافت شد.");

            // An empty batch stops here, before any queue rows are written.
            if (modelDataFromDb.ListItems == null || modelDataFromDb.ListItems.Count == 0)
            {
                result.ErrorMessage = "List Is Empty";
                return result;
            }

            PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo(
                $"{string.Join(", ", modelDataFromDb.ListItems.Select(x => x.InvoiceId))} برای ارسال یافت شد.");
        }

        var modelDataFromInvoiceSendQueue = new ErrorExceptionResult<InvoiceSendQueue>();
        using (var serviceInvoiceSendQueue = CoreIocConfig.IocConfig.GetInstance<ICoreInvoiceSendQueueService>())
        {
            // Builds one queue row per selected invoice, all sharing this run's keyLock.
            var invoiceSendQueues = modelDataFromDb.ListItems.Select(x => new InvoiceSendQueue
            {
                InvoiceId = x.InvoiceId,
                KeyLock = keyLock
            }).ToList();
            modelDataFromInvoiceSendQueue = serviceInvoiceSendQueue.Add(invoiceSendQueues, keyLock);
            if (!modelDataFromInvoiceSendQueue.IsSuccess)
            {
                modelDataFromInvoiceSendQueue.HelperErrorExceptionResultInfoCopyto(result);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
                return result;
            }
        }

        // Expired queue rows are purged on a background task that is not awaited, so sending
        // starts without waiting for the purge.
        Task.Run(() =>
        {
            using var serviceInvoiceSendQueue = CoreIocConfig.IocConfig.GetInstance<ICoreInvoiceSendQueueService>();
            serviceInvoiceSendQueue.DeleteExpired();
        });

        // Only transactions whose ID appears in the list returned by Add are sent. A selected
        // invoice missing from that list is skipped in this run.
        foreach (var item in modelDataFromDb.ListItems.Where(item => modelDataFromInvoiceSendQueue.ListItems.Select(x => x.InvoiceId).Contains(item.InvoiceId)))
        {
            // Each invoice is sent by a new SendInvoiceRenderProcess, which gets the ID and Type
            // as strings.
            var returnResult = new SendInvoiceRenderProcess().Run(new SendInvoiceInputRenderModel
            {
                InvoiceId = item.InvoiceId.ToString(),
                Type = item.Type.ToString()
            });
            // On success the ErrorMessage from the send is also logged, as a second info entry.
            if (returnResult.IsSuccess)
            {
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"صورت حساب {item.InvoiceId} با موفقیت ارسال شد.");
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo(returnResult.ErrorMessage);
            }
            else
            {
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"خطا در ارسال صورت حساب {item.InvoiceId}." +
                                                                        $"خطا : {returnResult.ErrorMessage}");
            }
            // The returned item is collected whether the send succeeded or failed, so the output
            // follows the order of the sent transactions.
            result.ListItems.Add(returnResult.Item);
            // After each send, successful or not, the invoice's queue row is deleted on a
            // background task, which frees the invoice for a later run.
            Task.Run(() =>
            {
                using var serviceInvoiceSendQueue = CoreIocConfig.IocConfig.GetInstance<ICoreInvoiceSendQueueService>();
                serviceInvoiceSendQueue.DeleteInvoiceId(item.InvoiceId);
            });
        }

        return result;
    }
}
