/*
 * Sends a batch of invoices by finding the STI transactions whose invoice ids appear in the input
 * list and running SendInvoiceRenderProcess once for each. The lookup runs inside a scoped
 * ISTITransactionService that is disposed before any send begins. A failed lookup or an empty
 * match returns early. Every per-invoice result item goes into one shared output list, and
 * failures are folded into the same result without stopping the batch.
 */
using Welledex.FinancialTools.Core.BaseProcess;
using Welledex.FinancialTools.CoreInterface.Enums;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.RenderProcess;

public  class SendBatchInvoicesRenderProcess : RenderProcessBase<SendBatchInvoicesInputRenderModel, SendInvoiceOutputRenderModel>, ISendBatchInvoicesRenderProcess
{
    public override ErrorExceptionResult<SendInvoiceOutputRenderModel> RenderRun(SendBatchInvoicesInputRenderModel inputModel)
    {


        var res = new ErrorExceptionResult<SendInvoiceOutputRenderModel>();
        var stiTransactionsResult = new ErrorExceptionResult<STITransaction>();


        using (var stiTransactionService = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
        {
            // Ids are matched as text: each transaction's numeric InvoiceId is turned into a
            // string and looked up in InvoiceIds, so "1024" matches 1024 but "01024" does not.
            stiTransactionsResult = stiTransactionService.GetAll(q=>q.Where(y=>inputModel.InvoiceIds.Contains(y.InvoiceId.ToString())));

            if (!stiTransactionsResult.IsSuccess)
            {
                stiTransactionsResult.HelperErrorExceptionResultInfoCopyto(res);
                PyramidIocConfig.IocConfig.InstancePerformanceLog.SaveLogWarn(res.ErrorMessage);
                return res;
            }

            if (stiTransactionsResult.ListItems == null || stiTransactionsResult.ListItems.Count == 0)
            {
                res.ErrorMessage = "List Is Empty";
                return res;
            }
        }
        // A failed send has its error info copied into res, but the loop goes on and that send's
        // Item is still appended.
        foreach (var stiTransaction in stiTransactionsResult.ListItems)
        {
            var sendInvoiceResult = new SendInvoiceRenderProcess().Run(new SendInvoiceInputRenderModel()
            {
                InvoiceId= stiTransaction.InvoiceId.ToString(),
                Type=stiTransaction.Type.ToString()
            });
            if (!sendInvoiceResult.IsSuccess)
                sendInvoiceResult.HelperErrorExceptionResultInfoCopyto(res);
            res.ListItems.Add(sendInvoiceResult.Item);
        }


        return res;
    }

}
