#pragma warning disable CS8618

namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class InquiryModel
{
    public string? Uid { get; set; }
    public string? ReferenceNumber { get; set; }
    public string? Status { get; set; }
    /// <summary>
    /// Data is typed object, so consumers must cast or deserialize it themselves.
    /// </summary>
    public object? Data { get; set; }
    public string? PacketType { get; set; }
    public string? FiscalId { get; set; }
}
