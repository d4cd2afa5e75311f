using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welledex.FinancialTools.Modules.PyramidInterface.Entities;

/// <summary>
/// Tracks the tax submission state of one invoice. Status holds the byte codes labelled in
/// ToDtoHelper.
/// </summary>
[Table("STITransactions")]
public class STITransaction
{
    [Key]
    public Guid Id { get; set; } = Guid.NewGuid();

    public long InvoiceId { get; set; }

    public short Type { get; set; }

    public byte Status { get; set; }

    public DateTime CreatedOn { get; set; } = DateTime.Now;

    [MaxLength(100)]
    public string? InvoiceNo { get; set; }

    [MaxLength(1000)]
    public string? TaxId { get; set; }

    [MaxLength(1000)]
    public string? ResultId { get; set; }

    [MaxLength(1000)]
    public string? ResultInvoiceNo { get; set; }

    /// <summary>
    /// Set with DateTime.UtcNow by the render processes, unlike CreatedOn, which is local time.
    /// </summary>
    public DateTime? ResultDate { get; set; }

    public string? ResultMessage { get; set; }

    public string? JsonResult { get; set; }

    [MaxLength(1000)]
    public string? ErrorCode { get; set; }
}
