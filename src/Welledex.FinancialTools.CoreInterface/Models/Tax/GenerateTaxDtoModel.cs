namespace Welledex.FinancialTools.CoreInterface.Models.Tax;

/// <summary>
/// Holds a single tax id, declared nullable.
/// </summary>
public class GenerateTaxDtoModel
{
    public string? TaxId { get; set; }
}
