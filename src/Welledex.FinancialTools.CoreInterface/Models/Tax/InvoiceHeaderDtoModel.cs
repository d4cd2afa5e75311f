/*
 * Invoice header DTO for the tax service, mapped from IDataRecord by CoreMapperProfile. It mixes
 * string, long, int and decimal fields that are all nullable, except Tob. This lets a header leave
 * any of those fields unset.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class InvoiceHeaderDtoModel
{
    public string? Taxid { get; set; }
    public long? Indatim { get; set; }
    public long? Indati2m { get; set; }
    public int? Inty { get; set; }
    public string? Inno { get; set; }
    public string? Irtaxid { get; set; }
    public int? Inp { get; set; }
    public int? Ins { get; set; }
    public string? Tins { get; set; }
    /// <summary>
    /// Tob is a non-nullable byte, so it always has a value and is 0 when not set or mapped.
    /// </summary>
    public byte Tob { get; set; }
    public string? Bid { get; set; }
    public string? Tinb { get; set; }
    public string? Sbc { get; set; }
    public string? Bpc { get; set; }
    public string? Bbc { get; set; }
    public int? Ft { get; set; }
    public string? Bpn { get; set; }
    public string? Scln { get; set; }
    public string? Scc { get; set; }
    public string? Crn { get; set; }
    public string? Billid { get; set; }
    public decimal? Tprdis { get; set; }
    public decimal? Tdis { get; set; }
    public decimal? Tadis { get; set; }
    public decimal? Tvam { get; set; }
    public decimal? Todam { get; set; }
    public decimal? Tbill { get; set; }
    public int? Setm { get; set; }
    public decimal? Cap { get; set; }
    public decimal? Insp { get; set; }
    public decimal? Tvop { get; set; }
    public decimal? Tax17 { get; set; }
    public string? Cdcn { get; set; }
    public int? Cdcd { get; set; }
    public decimal? Tonw { get; set; }
    public decimal? Torv { get; set; }
    public decimal? Tocv { get; set; }
}
