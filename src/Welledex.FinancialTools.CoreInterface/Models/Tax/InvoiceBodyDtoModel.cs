/*
 * One invoice line item sent to the tax service. CoreMapperProfile maps it from IDataRecord rows.
 * Every property is nullable, so any field can be left unset. Most fields are decimals, and a few
 * are strings.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class InvoiceBodyDtoModel
{
    /// <summary>
    /// The short property names stand as given and have no further meaning defined in this code.
    /// </summary>
    public string? Sstid { get; set; }
    public string? Sstt { get; set; }
    public string? Mu { get; set; }
    public decimal? Am { get; set; }
    public decimal? Fee { get; set; }
    public decimal? Cfee { get; set; }
    public string? Cut { get; set; }
    public decimal? Exr { get; set; }
    public decimal? Prdis { get; set; }
    public decimal? Dis { get; set; }
    public decimal? Adis { get; set; }
    public decimal? Vra { get; set; }
    public decimal? Vam { get; set; }
    public string? Odt { get; set; }
    public decimal? Odr { get; set; }
    public decimal? Odam { get; set; }
    public string? Olt { get; set; }
    public decimal? Olr { get; set; }
    public decimal? Olam { get; set; }
    public decimal? Consfee { get; set; }
    public decimal? Spro { get; set; }
    public decimal? Bros { get; set; }
    public decimal? Tcpbs { get; set; }
    public decimal? Cop { get; set; }
    public decimal? Vop { get; set; }
    public string? Bsrn { get; set; }
    public decimal? Tsstam { get; set; }
    public decimal? Nw { get; set; }
    public decimal? Ssrv { get; set; }
    public decimal? Sscv { get; set; }
}
