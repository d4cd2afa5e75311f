/*
 * Entity for the InvoiceCheckQueue table. Each new instance gets a fresh Guid key and the current
 * UTC time, while KeyLock stays Guid.Empty until it is assigned.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welledex.FinancialTools.CoreInterface.Entities;

[Table("InvoiceCheckQueue")]
public class InvoiceCheckQueue
{
    [Key]
    public Guid Id { get; set; } = Guid.NewGuid();

    public long InvoiceId { get; set; }

    public DateTime CreateDateTime { get; set; } = DateTime.UtcNow;

    public Guid KeyLock { get; set; }
}
