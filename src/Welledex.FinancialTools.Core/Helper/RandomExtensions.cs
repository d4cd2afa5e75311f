#if NETFRAMEWORK
namespace Welledex.FinancialTools.Core.Helper;

public static class RandomExtensions
{
    public static long NextInt64(this Random random, long minValue, long maxValue)
    {
        var buffer = new byte[8];
        random.NextBytes(buffer);
        var range = (ulong)(maxValue - minValue);
        return minValue + (long)(BitConverter.ToUInt64(buffer, 0) % range);
    }
}
#endif
