namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// FormMain requires both bounds; neither is parsed here.
/// </summary>
public class InquiryByTimeRangeInputRenderModel
{
    public string SearchDateStart { get; set; }
    public string SearchDateEnd { get; set; }
}
