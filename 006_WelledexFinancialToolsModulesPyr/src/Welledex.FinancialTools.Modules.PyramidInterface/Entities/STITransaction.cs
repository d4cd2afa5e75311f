using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welledex.FinancialTools.Modules.PyramidInterface.Entities;

/// <summary>
/// One Pyramid invoice queued for the tax API (table STITransactions in the Pyramid database).
/// Status: 0 not sent, 1 sent and confirmed, 2 send error, 3 connection error/timeout while sending,
/// 4 sent, waiting for confirmation, 5 confirmation error, 6 resend with the same number,
/// 7 timeout while resending, 8 timeout while confirming, 20 reading from Pyramid failed, 21 unexpected error.
/// Type: 5 accounting sale, 6 sale return, 9 wholesale, 0 pharmacy sale, 1 pharmacy return
/// (0 and 1 are read with dbo.STIGetInfo, the others with dbo.STIGetInfoAcc).
/// </summary>
[Table("STITransactions")]
public class STITransaction
{
    [Key]
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>The Pyramid invoice id (FactorId of dbo.STIGetInfo / dbo.STIGetInfoAcc).</summary>
    public long InvoiceId { get; set; }

    public short Type { get; set; }

    public byte Status { get; set; }

    public DateTime CreatedOn { get; set; } = DateTime.Now;

    /// <summary>The invoice serial (Inno) Pyramid gave the invoice.</summary>
    [MaxLength(100)]
    public string? InvoiceNo { get; set; }

    [MaxLength(1000)]
    public string? TaxId { get; set; }

    /// <summary>Uid returned by the tax API.</summary>
    [MaxLength(1000)]
    public string? ResultId { get; set; }

    /// <summary>Reference number returned by the tax API.</summary>
    [MaxLength(1000)]
    public string? ResultInvoiceNo { get; set; }

    public DateTime? ResultDate { get; set; }

    public string? ResultMessage { get; set; }

    public string? JsonResult { get; set; }

    [MaxLength(1000)]
    public string? ErrorCode { get; set; }
}
