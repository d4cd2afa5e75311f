/*
 * Writes each sample's bytes to a temporary file and checks that
 * ClientEncodingDetector.DetectTextFileEncoding finds the expected encoding. The samples are a
 * UTF-8 or UTF-16 byte order mark, UTF-8 multibyte Persian text with no mark (one sample includes
 * a four-byte emoji), and an HTML meta charset in plain ASCII.
 */
using System.Text;
using Welledex.Cms.Share.Tools.Helper;

namespace Welledex.FinancialTools.Tests.Share;

public class ClientEncodingDetectorTests
{
    [Theory]
    [InlineData("utf8-bom", "utf-8")]
    [InlineData("utf8", "utf-8")]
    [InlineData("utf8-four-byte", "utf-8")]
    [InlineData("utf16-bom", "utf-16")]
    [InlineData("charset", "iso-8859-1")]
    public void DetectTextFileEncoding_reads_bom_byte_pattern_or_charset(string content, string expected)
    {
        // The "charset" case falls to the default arm, so any other case name would also get the
        // ASCII HTML sample.
        byte[] bytes = content switch
        {
            "utf8-bom" => Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes("فاکتور فروش 12")).ToArray(),
            "utf8" => Encoding.UTF8.GetBytes("فاکتور فروش شماره ۱۲ برای مشتری"),
            "utf8-four-byte" => Encoding.UTF8.GetBytes("فاکتور 😀 فروش شماره ۱۲"),
            "utf16-bom" => Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("invoice 12")).ToArray(),
            _ => Encoding.ASCII.GetBytes("<html><head><meta content=\"text/html; charset=iso-8859-1\"></head></html>"),
        };
        string path = Path.GetTempFileName();
        try
        {
            File.WriteAllBytes(path, bytes);
            // GetEncoding("utf-8") is Encoding.UTF8, which differs from .NET's Encoding.Default (UTF-8 without BOM), the fall-back.
            Assert.Equal(Encoding.GetEncoding(expected), ClientEncodingDetector.DetectTextFileEncoding(path));
        }
        finally
        {
            // Runs even when the assertion fails, so no temporary file is left behind.
            File.Delete(path);
        }
    }
}
