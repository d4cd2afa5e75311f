/*
 * Checks several stored invoices against the tax service in one call. It loads the transactions
 * whose ids appear in the input, then runs a separate single-invoice check for each one and
 * gathers every per-invoice outcome into one combined result.
 */
using System.Linq;
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess
{
    internal class CheckBatchInvoicesRenderProcess : RenderProcessBase<CheckBatchInvoicesInputRenderModel, CheckInvoiceOutputRenderModel>, CoreInterface.Interfaces.ICheckBatchInvoicesRenderProcess
    {
        public CheckBatchInvoicesRenderProcess()
        {

        }

        /// <summary>
        /// batch invoice and check
        /// </summary>
        public override ErrorExceptionResult<CheckInvoiceOutputRenderModel> RenderRun(
                CheckBatchInvoicesInputRenderModel model)
        {
            // Collects one output item per checked invoice, plus the error info of any check that
            // failed.
            var result = new ErrorExceptionResult<CheckInvoiceOutputRenderModel>();
            var invoiceList = new ErrorExceptionResult<STITransaction>();
            using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<PyramidInterface.Interfaces.ISTITransactionService>())
            {
                // Matches by comparing each stored numeric InvoiceId as text with the requested
                // strings, so InvoiceIds {"15","27"} selects the invoices with ids 15 and 27.
                invoiceList = stiTransactionService.GetAll(x => x.Where(y => model.InvoiceIds.Contains(y.InvoiceId.ToString())));
                if (!invoiceList.IsSuccess)
                {
                    invoiceList.HelperErrorExceptionResultInfoCopyto(result);
                    PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(invoiceList.ErrorMessage);
                    return result;
                }

                // An empty match ends the batch early with this message, and no single-invoice
                // check runs.
                if (invoiceList.ListItems == null || invoiceList.ListItems.Count == 0)
                {
                    result.ErrorMessage = "List Is Empty";
                    return result;
                }
            }
            // Runs after the loading service is disposed, using the list already returned.
            foreach (var item in invoiceList.ListItems)
            {
                // A new process instance per invoice, so no state carries from one check to the
                // next.
                var checkInvoiceRenderProcess = new CheckInvoiceRenderProcess();
                var res = checkInvoiceRenderProcess.Run(new CheckInvoiceInputRenderModel() { InvoiceId = item.InvoiceId.ToString() });
                // A failed check copies its error info onto the batch result but does not stop the
                // loop, and its item is still added.
                if (!res.IsSuccess)
                    res.HelperErrorExceptionResultInfoCopyto(result);
                result.ListItems.Add(res.Item);
            }

            return result;
        }
    }
}
