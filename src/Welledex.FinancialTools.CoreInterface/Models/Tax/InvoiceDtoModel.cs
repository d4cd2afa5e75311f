/*
 * Complete invoice DTO made of one header, a list of body lines and a list of payments. The
 * constructor creates all three, so none is null after construction.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class InvoiceDtoModel
{
    public InvoiceDtoModel()
    {
        Header = new InvoiceHeaderDtoModel();
        Bodys = new List<InvoiceBodyDtoModel>();
        Payments = new List<InvoicePaymentDtoModel>();
    }
    public InvoiceHeaderDtoModel Header { get; set; }
    public List<InvoiceBodyDtoModel> Bodys { get; set; }
    public List<InvoicePaymentDtoModel> Payments { get; set; }
}
