/*
 * Formats the current local time as a Persian-calendar date, with the year padded to four digits
 * and the month and day to two, followed by 24-hour time.
 */
using System;
using System.Globalization;

namespace Welledex.Cms.Share.Tools.Helper
{
    public static class ClientDateHelper
    {
        public static string PersianDateMarker()
        {
            var now = DateTime.Now;
            var calendar = new PersianCalendar();
            return $"{calendar.GetYear(now):0000}/{calendar.GetMonth(now):00}/{calendar.GetDayOfMonth(now):00} {now:HH:mm:ss}";
        }
    }
}
