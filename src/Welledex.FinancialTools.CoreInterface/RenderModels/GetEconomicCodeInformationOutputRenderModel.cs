namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Taxpayer details for an economic code, all strings: trade name, status, type, postal code and
/// address.
/// </summary>
public class GetEconomicCodeInformationOutputRenderModel
{
    public string NameTrade { get; set; }
    public string TaxpayerStatus { get; set; }
    public string TaxpayerType { get; set; }
    public string PostalcodeTaxpayer { get; set; }
    public string AddressTaxpayer { get; set; }
}
