namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Input holding the date to search, given as a string.
/// </summary>
public class InquiryByTimeInputRenderModel
{
    public string SearchDate { get; set; }
}
