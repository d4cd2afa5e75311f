using System.Text.RegularExpressions;

namespace Welledex.FinancialTools.Worker.Scheduler.Poco;

public static class StringHelper
{
    /// <summary>
    /// Extension checks for whether a string holds only ASCII letters and digits, or only ASCII
    /// digits. The anchored patterns use *, so an empty string returns true, and a null string
    /// makes IsMatch throw.
    /// </summary>
    public static bool OnlyEnglishChraAndNumber(this string str)
    {
        Regex r = new Regex("^[a-zA-Z0-9]*$");
        if (r.IsMatch(str))
        {
            return true;
        }

        return false;
    }

    public static bool OnlyEnglishNumber(this string str)
    {
        Regex r = new Regex("^[0-9]*$");
        if (r.IsMatch(str))
        {
            return true;
        }

        return false;
    }
}
