namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Same shape as CheckInvoicesInputRenderModel.
/// </summary>
public class SendInvoicesInputRenderModel
{
    public List<int> Status { get; set; }
    public int RowCount { get; set; }
}
