// Stand-in for the AutoMapper.Data package (not served): maps an IDataRecord onto a model, column by property name.
using System.Data;
using AutoMapper.Internal;

namespace AutoMapper.Data;

public static class MapperConfigurationExpressionExtensions
{
    public static IMapperConfigurationExpression AddDataReaderMapping(this IMapperConfigurationExpression configuration)
    {
        configuration.Internal().ForAllMaps((typeMap, map) =>
        {
            if (typeof(IDataRecord).IsAssignableFrom(typeMap.SourceType))
                map.ConvertUsing(typeof(DataRecordConverter<>).MakeGenericType(typeMap.DestinationType));
        });
        return configuration;
    }
}

public class DataRecordConverter<TDestination> : ITypeConverter<IDataRecord, TDestination> where TDestination : new()
{
    public TDestination Convert(IDataRecord source, TDestination destination, ResolutionContext context)
    {
        destination ??= new TDestination();
        for (var i = 0; i < source.FieldCount; i++)
        {
            var property = typeof(TDestination).GetProperty(source.GetName(i));
            if (property == null || !property.CanWrite || source.IsDBNull(i))
                continue;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(destination, System.Convert.ChangeType(source.GetValue(i), type));
        }
        return destination;
    }
}
