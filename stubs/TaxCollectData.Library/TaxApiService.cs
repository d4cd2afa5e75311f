// Stand-in for the tax organisation's SDK (TaxCollectData.Library), which cannot be had: the client, over HTTP + JSON.
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TaxCollectData.Library.Abstraction;
using TaxCollectData.Library.Dto;
using TaxCollectData.Library.Dto.Config;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.PacketDtos;
using TaxCollectData.Library.Dto.Properties;
using TaxCollectData.Library.Dto.Transfer;

namespace TaxCollectData.Library.Business;

public sealed class TaxApiService
{
    private TaxApiService() { }

    public static TaxApiService Instance { get; } = new();

    public ITaxApis TaxApis { get; private set; } = new TaxApis(null, null, null);

    public ITaxIdGenerator TaxIdGenerator { get; } = new TaxIdGenerator(new VerhoffProvider());

    // Cheap and never throws: the settings are checked on the first call.
    public void Init(string memoryId, SignatoryConfig signatoryConfig, NormalProperties properties, string? taxApiUrl = null)
        => TaxApis = new TaxApis(memoryId, signatoryConfig, taxApiUrl);
}

internal sealed class TaxApis : ITaxApis
{
    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(30) };
    private readonly string? _memoryId;
    private readonly SignatoryConfig? _signatory;
    private readonly string? _baseUrl;
    private readonly object _sync = new();
    private string? _token;
    private DateTime _tokenValidUntil;

    public TaxApis(string? memoryId, SignatoryConfig? signatory, string? taxApiUrl)
    {
        _memoryId = memoryId;
        _signatory = signatory;
        _baseUrl = string.IsNullOrWhiteSpace(taxApiUrl) ? null : taxApiUrl!.Trim().TrimEnd('/') + "/";
    }

    public ServerInformationModel GetServerInformation() =>
        Call<ServerInformationModel>(HttpMethod.Get, "server-information", null, false);

    public TokenModel RequestToken()
    {
        EnsureUrl();
        if (string.IsNullOrWhiteSpace(_memoryId)) throw new TaxApiException("Tax API: no memory id was given to Init.");
        if (string.IsNullOrWhiteSpace(_signatory?.PrivateKey)) throw new TaxApiException("Tax API: no private key was given to Init.");
        var packet = new TokenRequestPacket { MemoryId = _memoryId, Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
        packet.Signature = Convert.ToBase64String(RsaSigner.Sign(_signatory!.PrivateKey, Encoding.UTF8.GetBytes(packet.CanonicalPayload())));
        var token = Call<TokenModel>(HttpMethod.Post, "token", packet, false);
        lock (_sync)
        {
            _token = token.Token;
            _tokenValidUntil = DateTime.UtcNow.AddSeconds(token.ExpiresIn - 30);
        }
        return token;
    }

    public EconomicCodeModel GetEconomicCodeInformation(string economicCode) =>
        Call<EconomicCodeModel>(HttpMethod.Get, "economic-code-information?economicCode=" + Uri.EscapeDataString(economicCode ?? ""), null, true);

    public FiscalInformationModel GetFiscalInformation(string memoryId) =>
        Call<FiscalInformationModel>(HttpMethod.Get, "fiscal-information?memoryId=" + Uri.EscapeDataString(memoryId ?? ""), null, true);

    public HttpResponse<AsyncResponseModel> SendInvoices(List<InvoiceDto> invoices, Dictionary<string, string>? headers) =>
        new(200, Call<AsyncResponseModel>(HttpMethod.Post, "invoice", invoices, true, headers));

    public List<InquiryResultModel> InquiryByReferenceId(List<string> referenceNumbers) =>
        Call<List<InquiryResultModel>>(HttpMethod.Post, "inquiry-by-reference-number", referenceNumbers, true);

    public List<InquiryResultModel> InquiryByUidAndFiscalId(List<UidAndFiscalId> uidAndFiscalIds) =>
        Call<List<InquiryResultModel>>(HttpMethod.Post, "inquiry-by-uid", uidAndFiscalIds, true);

    public List<InquiryResultModel> InquiryByTime(string persianDate) =>
        Call<List<InquiryResultModel>>(HttpMethod.Get, "inquiry-by-time?time=" + Uri.EscapeDataString(persianDate ?? ""), null, true);

    public List<InquiryResultModel> InquiryByTimeRange(string startPersianDate, string endPersianDate) =>
        Call<List<InquiryResultModel>>(HttpMethod.Get, "inquiry-by-time-range?start=" + Uri.EscapeDataString(startPersianDate ?? "")
                                                       + "&end=" + Uri.EscapeDataString(endPersianDate ?? ""), null, true);

    private string CurrentToken(bool renew)
    {
        lock (_sync)
            if (!renew && _token != null && DateTime.UtcNow < _tokenValidUntil) return _token;
        return RequestToken().Token ?? throw new TaxApiException("Tax API: the token answer holds no token.");
    }

    private T Call<T>(HttpMethod method, string path, object? body, bool withToken, Dictionary<string, string>? headers = null)
    {
        EnsureUrl();
        var (status, text) = Send(method, path, body, withToken ? CurrentToken(false) : null, headers);
        if (status == 401 && withToken) (status, text) = Send(method, path, body, CurrentToken(true), headers);
        if (status < 200 || status > 299)
            throw new TaxApiException($"Tax API {path.Split('?')[0]} answered {status}: {ErrorText(text)}");
        return JsonConvert.DeserializeObject<T>(text) ?? throw new TaxApiException($"Tax API {path.Split('?')[0]} answered nothing.");
    }

    private void EnsureUrl()
    {
        if (_baseUrl == null)
            throw new TaxApiException("Tax API not initialised: call TaxApiService.Instance.Init with a TaxApiUrl first.");
    }

    private (int, string) Send(HttpMethod method, string path, object? body, string? token, Dictionary<string, string>? headers)
    {
        using var request = new HttpRequestMessage(method, _baseUrl + path);
        if (body != null) request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
        if (token != null) request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        if (headers != null)
            foreach (var header in headers) request.Headers.TryAddWithoutValidation(header.Key, header.Value);
        try
        {
            return Task.Run(async () =>
            {
                using var response = await Http.SendAsync(request).ConfigureAwait(false);
                return ((int)response.StatusCode, await response.Content.ReadAsStringAsync().ConfigureAwait(false));
            }).GetAwaiter().GetResult();
        }
        catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
        {
            throw new TaxApiException($"Tax API at {_baseUrl} not reachable ({path.Split('?')[0]}): {e.Message}", e);
        }
    }

    private static string ErrorText(string text)
    {
        try
        {
            if (JToken.Parse(text) is JObject o && o["errors"] is JArray errors)
                return string.Join("; ", errors.Select(e => $"{e["code"]}: {e["message"]}"));
        }
        catch (JsonException)
        {
        }
        return text;
    }
}
