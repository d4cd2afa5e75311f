using Welledex.FinancialTools.CoreInterface.Config;

namespace Welledex.FinancialTools.Modules.Pyramid.Config;

/// <summary>
/// Empty profile: Pyramid adds no mappings beyond the base AutoMapperConfigProfile.
/// </summary>
public class PyramidMapperProfile : AutoMapperConfigProfile
{
}
