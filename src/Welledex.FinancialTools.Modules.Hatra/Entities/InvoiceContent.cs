using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welledex.FinancialTools.Modules.HatraInterface.Entities;

/// <summary>
/// The database assigns Id on insert, so a new entity should leave it at 0.
/// </summary>
[Table("InvoiceContents")]
public class InvoiceContent
{
    [Key]
    [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
    public int Id { get; set; }
}
