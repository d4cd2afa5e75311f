/*
 * Removes PEM BEGIN/END marker lines, all whitespace and literal backslash-n sequences from a key,
 * leaving one unbroken body; null or empty input comes back as is.
 */
using System.Text.RegularExpressions;

namespace Welledex.FinancialTools.Core.Helper;

public static class StringHelper
{
    public static string CleanKey(string? key)
    {
        if (string.IsNullOrEmpty(key))
            return key;
        key = Regex.Replace(key, "-----(BEGIN|END)[^-]*-----", "");
        return Regex.Replace(key, @"\s|\\n", "");
    }
}
