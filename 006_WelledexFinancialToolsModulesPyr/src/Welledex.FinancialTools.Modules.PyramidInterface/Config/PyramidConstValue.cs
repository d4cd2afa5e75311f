namespace Welledex.FinancialTools.Modules.PyramidInterface.Config;

public static class PyramidConstValue
{
    /// <summary>Not sent, and resend with the same number.</summary>
    public static readonly List<int> InvoceAllowSendStatus = new() { 0, 6 };

    /// <summary>Sent, waiting for confirmation.</summary>
    public static readonly List<int> InvoceAllowCheckStatus = new() { 4 };
}
