using System.Text.RegularExpressions;

namespace Welledex.FinancialTools.Core.Helper;

public static class StringHelper
{
    /// <summary>
    /// The key as the settings hold it, PEM or bare, without its BEGIN/END lines and white space.
    /// </summary>
    public static string CleanKey(string? key)
    {
        if (string.IsNullOrEmpty(key))
            return key;
        key = Regex.Replace(key, "-----(BEGIN|END)[^-]*-----", "");
        return Regex.Replace(key, @"\s|\\n", "");
    }
}
