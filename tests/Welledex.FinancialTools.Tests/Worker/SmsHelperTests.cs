/*
 * Sends an SMS through SmsHelper.SendSms to a local echo server and parses the echoed body as a
 * form. The number is expected without its leading zero, and the message, with its &, = and +
 * characters, is expected to decode back unchanged.
 */
using System.Web;
using Newtonsoft.Json;
using Welledex.FinancialTools.Tests.Share;
using Welledex.FinancialTools.Worker.Scheduler.Poco;

namespace Welledex.FinancialTools.Tests.Worker;

public class SmsHelperTests
{
    [Fact]
    public void SendSms_posts_the_number_without_its_zero_and_the_message_form_encoded()
    {
        using var server = new EchoServer();
        const string message = "فاکتور 12 & مبلغ=1+2";

        var result = SmsHelper.SendSms("09120000000", message, server.Url + "echo", "to=$to&text=$message");

        Assert.True(result.IsSuccess, result.ErrorMessage);
        var form = HttpUtility.ParseQueryString(JsonConvert.DeserializeObject<Echo>(result.Item)!.Body!);
        Assert.Equal(("9120000000", message), (form["to"], form["text"]));
    }
}
