/*
 * Tests ApiServerBase's GET and POST helpers against a local HttpListener that echoes each request
 * back as JSON. This lets a test see the method, path, body, content type and Authorization header
 * that actually arrived. Each ApiServerBase instance keeps IsSuccess and ErrorMessage from its
 * latest call, and the tests read them after each call. Also checks how URLs with doubled slashes,
 * backslashes, question marks or ampersands are folded.
 */
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Welledex.Cms.Share.Tools.Poco;

namespace Welledex.FinancialTools.Tests.Share;

/// <summary>
/// The JSON shape the echo server returns and the tests deserialize; the POST tests also send it as
/// the model.
/// </summary>
public class Echo
{
    public string? Method { get; set; }
    public string? Path { get; set; }
    public string? Body { get; set; }
    public string? ContentType { get; set; }
    /// <summary>
    /// Holds the raw Authorization header value as received.
    /// </summary>
    public string? Token { get; set; }
}

/// <summary>HttpListener on 127.0.0.1: "/echo" answers 200 with what it got, any other path 404.</summary>
internal sealed class EchoServer : IDisposable
{
    private readonly HttpListener listener = new();
    public string Url { get; }

    public EchoServer()
    {
        // The URL from Loopback.FreeUrl becomes the listener prefix. A prefix must end with "/",
        // so tests can append "echo" directly, while appending "/echo" instead checks that the
        // doubled slash is folded.
        Url = Loopback.FreeUrl();
        listener.Prefixes.Add(Url);
        listener.Start();
        // Serving runs in the background, and the listener has already started, so requests may be
        // sent as soon as the constructor returns.
        _ = Task.Run(Serve);
    }

    private async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            // Close in Dispose makes GetContextAsync throw, and returning here ends the loop.
            try { ctx = await listener.GetContextAsync(); } catch { return; }
            var request = ctx.Request;
            var echo = new Echo
            {
                Method = request.HttpMethod, Path = request.Url!.PathAndQuery, ContentType = request.ContentType,
                Body = new StreamReader(request.InputStream).ReadToEnd(), Token = request.Headers["Authorization"],
            };
            byte[] answer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(echo));
            // The echo body is written for every path; only the status code tells /echo apart from
            // other paths, so a 404 still carries JSON.
            ctx.Response.StatusCode = request.Url.AbsolutePath == "/echo" ? 200 : 404;
            ctx.Response.OutputStream.Write(answer);
            ctx.Response.Close();
        }
    }

    public void Dispose() => listener.Close();
}

public class ApiServerBaseTests
{
    [Fact]
    public async Task Get_sends_headers_to_the_corrected_url_and_reads_the_answer()
    {
        using var server = new EchoServer();
        var api = new ApiServerBase("");
        var headers = new Dictionary<string, string> { ["Authorization"] = "Bearer t1" };

        // The doubled slash, "??" and "&&" must all be folded so the request reaches the server as
        // /echo?a=1&b=2.
        string text = await api.CallApiGetAsync(server.Url + "/echo??a=1&&b=2", headers);
        Echo typed = await api.CallApiGetAsync<Echo>(server.Url + "echo", headers);

        Assert.True(api.IsSuccess);
        var echo = JsonConvert.DeserializeObject<Echo>(text)!;
        Assert.Equal(("GET", "/echo?a=1&b=2", "Bearer t1"), (echo.Method, echo.Path, echo.Token));
        Assert.Equal(("GET", "/echo"), (typed.Method, typed.Path));
    }

    [Fact]
    public async Task Post_sends_the_model_as_json()
    {
        using var server = new EchoServer();
        var api = new ApiServerBase("");
        var model = new Echo { Body = "سلام" };

        // Null headers are accepted, and the model is sent as JSON.
        string text = await api.CallApiPostAsync(server.Url + "echo", model, null);
        Echo typed = await api.CallApiPostAsync<Echo, Echo>(server.Url + "echo", model, null);

        Assert.True(api.IsSuccess);
        var echo = JsonConvert.DeserializeObject<Echo>(text)!;
        Assert.Equal("POST", echo.Method);
        // The server must receive exactly the Newtonsoft serialization of the model, non-ASCII
        // text included.
        Assert.Equal(JsonConvert.SerializeObject(model), echo.Body);
        Assert.StartsWith("application/json", echo.ContentType);
        Assert.Equal(echo.Body, typed.Body);
    }

    [Fact]
    public async Task Non_ok_status_and_unreachable_server_set_the_error_and_return_empty()
    {
        string closedUrl;
        using (var server = new EchoServer())
        {
            closedUrl = server.Url + "echo";
            var get = new ApiServerBase("");
            // A 404 answer returns empty text and sets the error to the status code's name.
            Assert.Equal("", await get.CallApiGetAsync(server.Url + "missing", null));
            Assert.Equal((false, "StatusCode: NotFound"), (get.IsSuccess, get.ErrorMessage));
            // A later successful call on the same instance sets IsSuccess back to true.
            await get.CallApiGetAsync(server.Url + "echo", null);
            Assert.True(get.IsSuccess);

            var post = new ApiServerBase("");
            Assert.Equal("", await post.CallApiPostAsync(server.Url + "missing", new Echo(), null));
            Assert.Equal((false, "StatusCode: NotFound"), (post.IsSuccess, post.ErrorMessage));
            await post.CallApiPostAsync<Echo, Echo>(server.Url + "echo", new Echo(), null);
            Assert.True(post.IsSuccess);
        }

        // The listener is closed after the using block, so this call cannot connect; it returns
        // empty text with some error message.
        var down = new ApiServerBase("");
        Assert.Equal("", await down.CallApiGetAsync(closedUrl, null));
        Assert.False(down.IsSuccess);
        Assert.False(string.IsNullOrEmpty(down.ErrorMessage));
    }

    [Theory]
    [InlineData("http://h//a\\b??x=1&&y=2", "http://h/a/b?x=1&y=2")]
    [InlineData("https://h/a?&x=1&?y=2", "https://h/a?x=1?y=2")]
    [InlineData("", "")]
    public void CorectPathUrlChar_folds_doubled_separators_but_keeps_the_scheme(string url, string expected)
    {
        Assert.Equal(expected, ApiServerBase.CorectPathUrlChar(url));
    }
}
