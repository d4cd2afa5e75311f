using Welledex.FinancialTools.CoreInterface.Config;

namespace Welledex.FinancialTools.Modules.Hatra.Config;

/// <summary>
/// This profile adds no mappings of its own beyond what AutoMapperConfigProfile sets up.
/// </summary>
public class HatraMapperProfile : AutoMapperConfigProfile
{
}
