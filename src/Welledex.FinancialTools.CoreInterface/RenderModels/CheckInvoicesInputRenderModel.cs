namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Input selecting invoices by status codes, together with a row count.
/// </summary>
public class CheckInvoicesInputRenderModel
{
    public List<int> Status { get; set; }
    public int RowCount { get; set; }
}
