using Welledex.FinancialTools.CoreInterface.Models.Tax;

namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Check outcome: a success flag plus separate error and warning detail lists, both null until
/// assigned.
/// </summary>
public class CheckInvoiceOutputRenderModel
{
    public bool Success { get; set; }
    public List<InquiryObjectResultDetailModel> Errors { get; set; }
    public List<InquiryObjectResultDetailModel> Warnings { get; set; }
}
