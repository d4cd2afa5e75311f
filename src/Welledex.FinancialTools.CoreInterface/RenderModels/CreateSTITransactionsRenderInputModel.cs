namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Input carrying sale and return invoice rows to turn into transactions.
/// </summary>
public class CreateSTITransactionsRenderInputModel
{
    public List<GetSaleAndReturnInvoicesOutputRenderModel> Invoices { get; set; }
}
