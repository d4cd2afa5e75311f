namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Type is a string; FormMain sends "0" or "4".
/// </summary>
public class InvoiceGetOneDbInputRenderModel
{
    public string InvoiceNumber { get; set; }
    public string Type { get; set; }
}
