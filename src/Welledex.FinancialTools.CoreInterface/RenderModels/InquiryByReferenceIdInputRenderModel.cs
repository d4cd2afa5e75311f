namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Input listing the reference numbers to inquire about.
/// </summary>
public class InquiryByReferenceIdInputRenderModel
{
    public List<string> ReferenceNumbers { get; set; }
}
