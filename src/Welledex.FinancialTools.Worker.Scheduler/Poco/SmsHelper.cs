/*
 * Sends a text message by posting a form-encoded body to a URL the caller supplies. SendSms checks
 * the number and message, removes one leading zero from the number, and fills the $to and $message
 * placeholders of the caller's format with URL-encoded values. Web_Request_post then posts that
 * body and returns the response text. Exceptions raised inside the send are caught and reported
 * through the result's ErrorMessage instead of being thrown.
 */
using Welledex.FinancialTools.CoreInterface.Models;
using System.Net;
using System.Net.Http.Headers;
using System.Text;

namespace Welledex.FinancialTools.Worker.Scheduler.Poco;

internal static class SmsHelper
{
    internal static ErrorExceptionResult<string> SendSms(string toNumber, string message, string url,
        string parameterFormat)
    {
        var rs = new ErrorExceptionResult<string>();
        if (string.IsNullOrEmpty(toNumber))
        {
            rs.IsSuccess = false;
            rs.ErrorMessage = $"Error Empty Number";
        }

        if (string.IsNullOrEmpty(message))
        {
            rs.IsSuccess = false;
            rs.ErrorMessage = $"Error Empty message";
        }

        // Catches a number made only of whitespace, which IsNullOrEmpty lets through.
        if (!string.IsNullOrEmpty(toNumber) && toNumber.Trim().Length == 0)
        {
            rs.IsSuccess = false;
            rs.ErrorMessage = $"Error Empty message";
        }

        // Only one zero is removed: "0123" becomes "123", and "00123" becomes "0123".
        if (!string.IsNullOrEmpty(toNumber) && toNumber[0].ToString() == "0")
            toNumber = toNumber.Substring(1);
        if (rs.IsSuccess)
        {
            try
            {
                var parameter = parameterFormat.Replace("$to", WebUtility.UrlEncode(toNumber))
                    .Replace("$message", WebUtility.UrlEncode(message));
                // Reset before the post, so that if the post throws, the result stays unsuccessful
                // and carries the exception text.
                rs.IsSuccess = false;
                rs.Item = Web_Request_post(url, parameter);
                rs.IsSuccess = true;
            }
            catch (Exception e)
            {
                rs.ErrorMessage = $"{e.ToString()}";
            }
        }

        return rs;
    }

    /// <summary>
    /// Sends the UTF-8 bytes of the parameter string as the request body, with ContentLength set to
    /// their count, and reads the whole response back as UTF-8. An error status makes GetResponse
    /// throw a WebException, which SendSms catches.
    /// </summary>
    private static string Web_Request_post(string URL, string PARAMETER)
    {
        string RESPONSE = "";

        byte[] ByteArray = Encoding.UTF8.GetBytes(PARAMETER);
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(URL);
        req.Method = "POST";
        req.ContentType = "application/x-www-form-urlencoded";
        req.ContentLength = ByteArray.Length;
        Stream stream = req.GetRequestStream();
        stream.Write(ByteArray, 0, ByteArray.Length);
        stream.Close();

        using WebResponse response = req.GetResponse();
        using Stream resStream = response.GetResponseStream();
        using System.IO.StreamReader streamReader = new System.IO.StreamReader(resStream, Encoding.UTF8);
        if (RESPONSE != "") RESPONSE += "\r\n";
        RESPONSE = streamReader.ReadToEnd();
        return RESPONSE;
    }
}
