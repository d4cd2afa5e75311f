/*
 * Entity for the InvoiceSendHistory table, holding one record per invoice id with its serialized
 * invoice, result and error JSON plus the identifiers used to look it up. Id defaults to a new
 * Guid, and the MaxLength attributes cap the column sizes. InvoiceJson and ResultJson have no
 * length limit.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welledex.FinancialTools.CoreInterface.Entities;

[Table("InvoiceSendHistory")]
public class InvoiceSendHistory
{
    [Key]
    public Guid Id { get; set; } = Guid.NewGuid();

    [MaxLength(1000)]
    public string? Uid { get; set; }

    [MaxLength(1000)]
    public string? ReferenceNumber { get; set; }

    [MaxLength(10000)]
    public string? ErrorsJson { get; set; }

    [MaxLength(1000)]
    public string? InvoiceSerialNumber { get; set; }

    public long InvoiceId { get; set; }

    [MaxLength(1000)]
    public string? InvoiceStiId { get; set; }

    public int Type { get; set; }

    public byte Status { get; set; }

    /// <summary>
    /// The only string property not declared nullable, so a record is expected to carry the invoice
    /// JSON it refers to.
    /// </summary>
    public string InvoiceJson { get; set; }

    public string? ResultJson { get; set; }

    [MaxLength(1000)]
    public string? TaxId { get; set; }

    [MaxLength(1000)]
    public string? IrTaxId { get; set; }
}
