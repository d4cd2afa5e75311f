/*
 * Selects a batch of STI transactions whose status is in the requested set, claims them in a
 * shared invoice check queue under a fresh lock key, and runs CheckInvoiceRenderProcess on each
 * claimed invoice. The constructor must run first, because it initialises the TaxApiService
 * singleton with the configured memory id, private-key signatory and endpoint. RenderRun reads the
 * queue to skip invoices claimed within the last ten minutes and writes its own claims. It removes
 * each claim in a background task once that invoice has been checked, collects the check outputs
 * and writes progress to the performance log.
 */
using Microsoft.EntityFrameworkCore;
using MongoDB.Bson;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Poco;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.Pyramid.Poco;
using Welledex.FinancialTools.Modules.PyramidInterface.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Enums;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess
{
    public class CheckInvoicesRenderProcess : RenderProcessBase<CheckInvoicesInputRenderModel, CheckInvoiceOutputRenderModel>, ICheckInvoicesRenderProcess
    {
        #region PropertyMembers

        /// <summary>
        /// Taken from the TaxApiService singleton after Init has been called, so it points at
        /// whichever endpoint the constructor chose.
        /// </summary>
        private readonly ITaxApis _api;

        private readonly ITaxIdGenerator _taxIdGenerator =
            new TaxIdGenerator(new VerhoffProvider());

        #endregion

        #region ConstructorMembers

        public CheckInvoicesRenderProcess()
        {
            // A null or empty configured TaxApiUrl falls back to a fixed default endpoint; both
            // branches use the same memory id, private key and SelfTsp client type.
            if (!string.IsNullOrEmpty(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl))
            {
                TaxApiService.Instance.Init(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId, new SignatoryConfig(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey), new NormalProperties(ClientType.SelfTsp), PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl);
            }
            else
            {
                TaxApiService.Instance.Init(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId, new SignatoryConfig(PyramidIocConfig.IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey), new NormalProperties(ClientType.SelfTsp), "http://master.nta.local/requestsmanager/api/");
            }

            _api = TaxApiService.Instance.TaxApis;
        }

        #endregion

        #region ActionMembers

        public override ErrorExceptionResult<CheckInvoiceOutputRenderModel> RenderRun(CheckInvoicesInputRenderModel model)
        {
            #region ValidationRegion

            var result = new ErrorExceptionResult<CheckInvoiceOutputRenderModel>();
            if (model == null)
            {
                result.ErrorMessage = "Model Is Empty";
                return result;
            }

            #endregion

            #region DeclareRegion

            // One lock key per run; every queue row this run adds carries it, which lets the queue
            // service tell this run's claims apart from those of other runs.
            var keyLock = Guid.NewGuid();
            #endregion
            var invoiceResultFromPyramid = new ErrorExceptionResult<STITransaction>();

            // A null or empty status list is replaced by PyramidConstValue.InvoceAllowCheckStatus,
            // and that replacement is written back onto the caller's model.
            if (model.Status == null || model.Status.Count == 0)
            {
                model.Status = PyramidConstValue.InvoceAllowCheckStatus;
            }
            var invoiceCheckQueuesIds = new List<long>();
            using (var iocCheckQueuesInvoices = CoreIocConfig.IocConfig.GetInstance<ICoreInvoiceCheckQueueService>())
            {
                // Invoice ids queued in the last ten minutes, compared in UTC, are excluded below;
                // older queue rows no longer block an invoice.
                invoiceCheckQueuesIds = iocCheckQueuesInvoices.GetAll(x => x.Where(y => y.CreateDateTime > DateTime.UtcNow.AddMinutes(-10)))
                        .ListItems.Select(x => x.InvoiceId).ToList();
            }
            using (var iocPyramidInvoices = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
            {
                // The exclusion is applied before Take, so queued invoices do not use up the row
                // count: with RowCount 5 and eight matching transactions of which three are
                // queued, the five unqueued ones are returned.
                invoiceResultFromPyramid = iocPyramidInvoices.GetAll(x => x.Where(y => model.Status.Contains((int)y.Status) && invoiceCheckQueuesIds.All(l => l != y.InvoiceId)).Take(model.RowCount));


                if (invoiceResultFromPyramid.IsSuccess == false)
                {
                    invoiceResultFromPyramid.HelperErrorExceptionResultInfoCopyto(result);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
                    return result;
                }


                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"تعداد {invoiceResultFromPyramid?.ListItems?.Count} برای بررسی یافت شد.");

                // An empty batch is reported through ErrorMessage with no items, even though the
                // query itself succeeded.
                if (invoiceResultFromPyramid.ListItems == null || invoiceResultFromPyramid.ListItems.Count == 0)
                {
                    result.ErrorMessage = "List Is Empty";
                    return result;
                }

                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo(
                    string.Join(", ", invoiceResultFromPyramid.ListItems.Select(x => x.InvoiceId)) + " برای بررسی یافت شد.");
            }

            var postResult = new ErrorExceptionResult<InvoiceCheckQueue>();

            using (var iocCheckQueues = CoreIocConfig.IocConfig.GetInstance<ICoreInvoiceCheckQueueService>())
            {
                var queuesItem = invoiceResultFromPyramid.ListItems.Select(x => new InvoiceCheckQueue()
                { InvoiceId = x.InvoiceId, KeyLock = keyLock }).ToList();
                // All claims are written in one call tagged with keyLock; a failed add stops the
                // run before any invoice is checked.
                postResult = iocCheckQueues.Add(queuesItem, keyLock);

                if (postResult.IsSuccess == false)
                {
                    postResult.HelperErrorExceptionResultInfoCopyto(result);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(result.ErrorMessage);
                    return result;
                }
            }

            // Expired queue rows are purged in a fire-and-forget task; the run neither waits for
            // it nor sees its errors.
            Task.Run(() =>
            {
                using (var iocCheckQueues = CoreIocConfig.IocConfig.GetInstance<ICoreInvoiceCheckQueueService>())
                {
                    iocCheckQueues.DeleteExpired();
                }
            });

            foreach (var item in invoiceResultFromPyramid.ListItems)
            {
                // Only invoices returned in postResult.ListItems are checked; a selected invoice
                // that the Add call did not return is skipped and left out of the result.
                if (postResult.ListItems.Select(x => x.InvoiceId).Contains(item.InvoiceId))
                {

                    // Invoices are checked one at a time, each with a new
                    // CheckInvoiceRenderProcess, so the run lasts as long as all checks together.
                    var resultFromPyramid = new CheckInvoiceRenderProcess().Run(new CheckInvoiceInputRenderModel()
                    {
                        InvoiceId = item.InvoiceId.ToString()
                    });
                    if (resultFromPyramid.IsSuccess)
                    {
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"صورت حساب {item.InvoiceId} با موفقیت بررسی شد.");
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo(resultFromPyramid.ErrorMessage);
                    }
                    else
                    {
                        PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogInfo($"خطا در بررسی صورت حساب {item.InvoiceId}." +
                                                           $"خطا : " + resultFromPyramid.ErrorMessage);
                    }

                    // The item is added whether the check succeeded or failed, so the list has one
                    // entry per checked invoice.
                    result.ListItems.Add(resultFromPyramid.Item);

                    // Releasing the claim in the background lets a later run pick the invoice
                    // again without waiting out the ten-minute window; each task captures its own
                    // iteration's item.
                    Task.Run(() =>
                    {
                        using (var iocCheckQueues = CoreIocConfig.IocConfig.GetInstance<ICoreInvoiceCheckQueueService>())
                        {
                            iocCheckQueues.DeleteInvoiceId(item.InvoiceId);
                        }
                    });
                }
            }

            #region EndRegion

            // Per-invoice failures are only logged and do not change the error state of the
            // returned result.
            return result;

            #endregion
        }


        #endregion
    }
}
