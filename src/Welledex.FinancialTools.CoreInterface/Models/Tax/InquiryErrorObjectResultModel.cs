namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

/// <summary>
/// Wraps inquiry detail entries under error, starting as an empty list rather than null.
/// </summary>
public class InquiryErrorObjectResultModel
{
    public List<InquiryObjectResultDetailModel> error { get; set; } = new();
}
