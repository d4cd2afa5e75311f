using TaxCollectData.Library.Dto.Content;

namespace Welledex.FinancialTools.CoreInterface.RenderModels;

/// <summary>
/// Uses TaxCollectData header, body and payment DTOs directly.
/// </summary>
public class InvoiceGetOneDbOutputRenderModel
{
    public InvoiceHeaderDto Header { get; set; }
    public List<InvoiceBodyDto> Body { get; set; }
    public List<PaymentDto> Payments { get; set; }
}
