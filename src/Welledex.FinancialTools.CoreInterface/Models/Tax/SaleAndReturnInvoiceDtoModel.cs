/*
 * Summary row of a sale or return invoice: numeric id, invoice number and type text, amount, and
 * creation and invoice dates kept as strings. It also holds description, warehouse, customer and
 * store code.
 */
namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

public class SaleAndReturnInvoiceDtoModel
{
    public long InvoiceId { get; set; }
    public string InvoiceNo { get; set; }
    public string InvoiceType { get; set; }
    public string InvoiceTypeStr { get; set; }
    public decimal InvoiceAmount { get; set; }
    public string CreatedOn { get; set; }
    public string InvoiceDate { get; set; }
    public string Description { get; set; }
    public string warehouse { get; set; }
    public string customer { get; set; }
    public string store_code { get; set; }
}
