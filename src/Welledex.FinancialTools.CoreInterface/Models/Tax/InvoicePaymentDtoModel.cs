/*
 * Payment entry of an invoice DTO, mapped from IDataRecord; every field is nullable, with Pdt and
 * Pv stored as long.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class InvoicePaymentDtoModel
{
    public string? Iinn { get; set; }
    public string? Acn { get; set; }
    public string? Trmn { get; set; }
    public string? Trn { get; set; }
    public string? Pcn { get; set; }
    public string? Pid { get; set; }
    public long? Pdt { get; set; }
    public int? Pmt { get; set; }
    public long? Pv { get; set; }
}
