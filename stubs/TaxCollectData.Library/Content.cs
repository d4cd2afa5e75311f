// Stand-in for the tax organisation's SDK (TaxCollectData.Library), which cannot be had: content models.
namespace TaxCollectData.Library.Dto.Content;

public class InvoiceDto
{
    public InvoiceHeaderDto? Header { get; set; }
    public List<InvoiceBodyDto> Body { get; set; } = new();
    public List<PaymentDto> Payments { get; set; } = new();
}

public class InvoiceHeaderDto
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
    public int? Tob { get; set; }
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

public class InvoiceBodyDto
{
    public string? Sstid { get; set; }
    public string? Sstt { get; set; }
    public string? Mu { get; set; }
    public decimal? Am { get; set; }
    public decimal? Fee { get; set; }
    public decimal? Cfee { get; set; }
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

public class PaymentDto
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

public class UidAndFiscalId
{
    public UidAndFiscalId(string uid, string fiscalId)
    {
        Uid = uid;
        FiscalId = fiscalId;
    }

    public string Uid { get; set; }
    public string FiscalId { get; set; }
}

public class InquiryResultModel
{
    public string? Uid { get; set; }
    public string? ReferenceNumber { get; set; }
    public string? Status { get; set; }
    // A JSON object (JObject once read): Data.ToString() gives its JSON text.
    public object? Data { get; set; }
    public string? PacketType { get; set; }
    public string? FiscalId { get; set; }
}

public class ServerInformationModel
{
    public long ServerTime { get; set; }
    public List<KeyDto> PublicKeys { get; set; } = new();
}

public class KeyDto
{
    public string? Key { get; set; }
    public string? Id { get; set; }
    public string? Algorithm { get; set; }
    public int Purpose { get; set; }
}

public class TokenModel
{
    public string? Token { get; set; }
    public long ExpiresIn { get; set; }
}

public class EconomicCodeModel
{
    public string? NameTrade { get; set; }
    public string? TaxpayerStatus { get; set; }
    public string? TaxpayerType { get; set; }
    public string? PostalcodeTaxpayer { get; set; }
    public string? AddressTaxpayer { get; set; }
}

public class FiscalInformationModel
{
    public string? NameTrade { get; set; }
    public string? FiscalStatus { get; set; }
    public string? EconomicCode { get; set; }
}
