/*
 * Single error or warning entry. ToString joins code and message with " - " and leaves out Detail.
 * A null code or message becomes an empty segment.
 */
#pragma warning disable CS8618

namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class InquiryObjectResultDetailModel
{
    public string? code { get; set; }
    public string? message { get; set; }
    public List<string>? Detail { get; set; }

    public override string ToString()
    {
        return $"{code} - {message}";
    }
}
