// Stand-in for the tax organisation's SDK (TaxCollectData.Library), which cannot be had: local tax id computation.
using System.Globalization;
using System.Text;
using TaxCollectData.Library.Abstraction;

namespace TaxCollectData.Library.Business;

// Tax id (22 chars) = memory id (6) + days since 1970-01-01 UTC in upper-case hex (5) + serial in upper-case hex (10)
// + Verhoeff check digit over the decimal form: each memory id char as itself if a digit, else its ASCII code,
// then the days in decimal left-padded to 6, then the serial in decimal left-padded to 12.
public class TaxIdGenerator : ITaxIdGenerator
{
    private static readonly DateTime Epoch = new(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private readonly VerhoffProvider _verhoff;

    public TaxIdGenerator(VerhoffProvider verhoffProvider) => _verhoff = verhoffProvider;

    public string GenerateTaxId(string memoryId, long serial, DateTime createDate)
    {
        if (string.IsNullOrEmpty(memoryId)) throw new ArgumentException("Memory id is empty.", nameof(memoryId));
        if (serial < 0) throw new ArgumentOutOfRangeException(nameof(serial), "Serial is negative.");
        var utc = createDate.Kind == DateTimeKind.Local ? createDate.ToUniversalTime() : createDate;
        var days = (long)Math.Floor((utc - Epoch).TotalDays);
        var decimalForm = new StringBuilder();
        foreach (var c in memoryId)
            decimalForm.Append(char.IsDigit(c) ? c.ToString() : ((int)c).ToString(CultureInfo.InvariantCulture));
        decimalForm.Append(days.ToString(CultureInfo.InvariantCulture).PadLeft(6, '0'));
        decimalForm.Append(serial.ToString(CultureInfo.InvariantCulture).PadLeft(12, '0'));
        return memoryId + days.ToString("X").PadLeft(5, '0') + serial.ToString("X").PadLeft(10, '0')
               + _verhoff.Checksum(decimalForm.ToString());
    }
}

public class VerhoffProvider
{
    private static readonly int[,] D =
    {
        { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, { 1, 2, 3, 4, 0, 6, 7, 8, 9, 5 }, { 2, 3, 4, 0, 1, 7, 8, 9, 5, 6 },
        { 3, 4, 0, 1, 2, 8, 9, 5, 6, 7 }, { 4, 0, 1, 2, 3, 9, 5, 6, 7, 8 }, { 5, 9, 8, 7, 6, 0, 4, 3, 2, 1 },
        { 6, 5, 9, 8, 7, 1, 0, 4, 3, 2 }, { 7, 6, 5, 9, 8, 2, 1, 0, 4, 3 }, { 8, 7, 6, 5, 9, 3, 2, 1, 0, 4 },
        { 9, 8, 7, 6, 5, 4, 3, 2, 1, 0 }
    };

    private static readonly int[,] P =
    {
        { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 }, { 1, 5, 7, 6, 2, 8, 3, 0, 9, 4 }, { 5, 8, 0, 3, 7, 9, 6, 1, 4, 2 },
        { 8, 9, 1, 6, 0, 4, 3, 5, 2, 7 }, { 9, 4, 5, 3, 1, 2, 6, 8, 7, 0 }, { 4, 2, 8, 6, 5, 7, 3, 9, 0, 1 },
        { 2, 7, 9, 3, 8, 0, 6, 4, 1, 5 }, { 7, 0, 4, 6, 9, 1, 3, 2, 5, 8 }
    };

    private static readonly int[] Inv = { 0, 4, 3, 2, 1, 5, 6, 7, 8, 9 };

    // The Verhoeff check digit to append to a string of decimal digits.
    public int Checksum(string digits)
    {
        var c = 0;
        for (var i = 0; i < digits.Length; i++)
            c = D[c, P[(i + 1) % 8, digits[digits.Length - 1 - i] - '0']];
        return Inv[c];
    }
}
