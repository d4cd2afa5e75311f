namespace Welledex.FinancialTools.Modules.PyramidInterface.Config;

/// <summary>
/// Invoice status codes that gate the send and check operations.
/// </summary>
public static class PyramidConstValue
{
    /// <summary>
    /// An invoice may be sent only from status 0 or 6, and checked only from 4.
    /// </summary>
    public static readonly List<int> InvoceAllowSendStatus = new() { 0, 6 };

    public static readonly List<int> InvoceAllowCheckStatus = new() { 4 };
}
