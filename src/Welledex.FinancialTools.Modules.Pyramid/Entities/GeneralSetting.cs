using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Welledex.FinancialTools.Modules.PyramidInterface.Entities;

/// <summary>
/// Settings are stored as name/value rows. The Name* constants are the names the module uses.
/// </summary>
[Table("GeneralSettings")]
public class GeneralSetting
{
    public const string NameBaseUrl = "BaseUrl";
    public const string NameMemoryId = "MemoryId";
    public const string NamePrivateKey = "PrivateKey";
    public const string NameStatusCheckService = "StatusCheckService";
    public const string NameStatusCheckInternet = "StatusCheckInternet";
    public const string NameStatusCheckTaxApi = "StatusCheckTaxApi";

    [Key]
    public Guid Id { get; set; } = Guid.NewGuid();

    [Required]
    [MaxLength(200)]
    public string Name { get; set; }

    public string? Value { get; set; }

    [MaxLength(4000)]
    public string? Description { get; set; }

    /// <summary>
    /// Local time from DateTime.Now, while the render processes stamp ResultDate in UTC.
    /// </summary>
    public DateTime UpdatedOn { get; set; } = DateTime.Now;
}
