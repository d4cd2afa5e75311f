namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Output holding one flag for whether the transactions were created.
/// </summary>
public class CreateSTITransactionsRenderOutputModel
{
    public bool IsSuccessful { get; set; }
}
