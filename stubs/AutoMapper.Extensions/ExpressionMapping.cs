// Stand-in for the AutoMapper.Extensions.ExpressionMapping package (not served). The program maps no expressions
// through AutoMapper, so turning expression mapping on leaves the configuration as it is.
namespace AutoMapper.Extensions.ExpressionMapping;

public static class MapperConfigurationExpressionExtensions
{
    public static IMapperConfigurationExpression AddExpressionMapping(this IMapperConfigurationExpression configuration)
    {
        return configuration;
    }
}
