/*
 * Converts between DateTime and Unix time counted in milliseconds, using the local time zone in
 * both directions.
 */
namespace Welledex.FinancialTools.Core.Helper;

public static class DateTimeHelper
{
    public static DateTime UnixTimestampToDateTime(long? unixTimestamp)
    {
        // A null timestamp yields the current time rather than an error.
        return unixTimestamp == null
            ? DateTime.Now
            : DateTimeOffset.FromUnixTimeMilliseconds(unixTimestamp.Value).LocalDateTime;
    }

    /// <summary>
    /// A DateTime of Unspecified kind is treated as local time when the offset is built.
    /// </summary>
    public static long DateTimeToUnixTimestamp(DateTime dateTime)
    {
        return new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();
    }
}
