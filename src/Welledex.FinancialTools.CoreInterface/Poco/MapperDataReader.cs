/*
 * Maps data-reader rows onto new T objects by matching column names to writable properties,
 * ignoring case. Columns without a matching property and database nulls are skipped, so those
 * properties keep their initial values. A failed conversion is logged in CastErrors and the row is
 * still added. The list builds up across calls on one instance, so callers must check it.
 */
using System.Data;

namespace Welledex.FinancialTools.CoreInterface.Poco;

public class MapperDataReader
{
    public List<CastErrorModel> CastErrors { get; } = new();

    public List<T> DataReaderMapToList<T>(IDataReader reader) where T : new()
    {
        var list = new List<T>();
        var properties = typeof(T).GetProperties().Where(p => p.CanWrite)
            .ToDictionary(p => p.Name, StringComparer.OrdinalIgnoreCase);
        while (reader.Read())
        {
            var item = new T();
            for (var i = 0; i < reader.FieldCount; i++)
            {
                if (!properties.TryGetValue(reader.GetName(i), out var property) || reader.IsDBNull(i))
                    continue;
                try
                {
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    // Converts to the underlying type of a Nullable property, so an int column
                    // fills a long? property as long. An enum target cannot be converted this way
                    // and ends up in CastErrors.
                    property.SetValue(item, Convert.ChangeType(reader.GetValue(i), type));
                }
                catch (Exception e)
                {
                    CastErrors.Add(new CastErrorModel { CastPropName = property.Name, CastError = e });
                }
            }
            list.Add(item);
        }
        return list;
    }
}

public class CastErrorModel
{
    public string CastPropName { get; set; }
    public Exception CastError { get; set; }
}
