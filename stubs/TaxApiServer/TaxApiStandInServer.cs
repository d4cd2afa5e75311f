// Stand-in for the tax organisation's invoice API server (the "tax API"), for tries and tests: HttpListener on 127.0.0.1.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TaxCollectData.Library.Business;
using TaxCollectData.Library.Dto.Content;
using TaxCollectData.Library.Dto.PacketDtos;
using TaxCollectData.Library.Dto.Transfer;

namespace TaxApiServer;

public sealed class TaxApiStandInServer : IDisposable
{
    private const string PacketType = "receive_invoice_confirm";
    private const int TokenSeconds = 3600;
    private readonly object _sync = new();
    private readonly Dictionary<string, (string MemoryId, DateTime ValidUntil)> _tokens = new();
    private readonly List<StoredInvoice> _invoices = new();
    private readonly TaxIdGenerator _taxIdGenerator = new(new VerhoffProvider());
    private readonly RSA _serverKey = RSA.Create(2048);
    private List<Taxpayer> _taxpayers = new();
    private HttpListener? _listener;

    public string BaseUrl { get; private set; } = "";
    public TextWriter? Log { get; set; }

    // port 0 takes a free port; taxpayersJsonPath null takes taxpayers.json beside the assembly.
    public void Start(int port, string? taxpayersJsonPath = null)
    {
        var path = taxpayersJsonPath ?? Path.Combine(AppContext.BaseDirectory, "taxpayers.json");
        _taxpayers = JsonConvert.DeserializeObject<List<Taxpayer>>(File.ReadAllText(path)) ?? new List<Taxpayer>();
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        BaseUrl = $"http://127.0.0.1:{port}/";
        _listener = new HttpListener();
        _listener.Prefixes.Add(BaseUrl);
        _listener.Start();
        _ = Task.Run(Loop);
    }

    public void Stop()
    {
        var listener = _listener;
        _listener = null;
        if (listener is { IsListening: true }) listener.Stop();
        listener?.Close();
    }

    public void Dispose()
    {
        Stop();
        _serverKey.Dispose();
    }

    private async Task Loop()
    {
        while (_listener is { IsListening: true } listener)
        {
            HttpListenerContext context;
            try
            {
                context = await listener.GetContextAsync();
            }
            catch (Exception)
            {
                if (_listener == null || !listener.IsListening) break;
                continue;
            }
            _ = Task.Run(() => Handle(context));
        }
    }

    private void Handle(HttpListenerContext context)
    {
        var request = context.Request;
        int status = 200;
        object body;
        try
        {
            body = Route(request);
        }
        catch (ApiError e)
        {
            status = e.Status;
            body = Errors(new ErrorModel { Code = e.Code, Message = e.Message });
        }
        catch (Exception e) when (e is JsonException || e is FormatException)
        {
            status = 400;
            body = Errors(new ErrorModel { Code = "request.invalid", Message = e.Message });
        }
        catch (Exception e)
        {
            status = 500;
            body = Errors(new ErrorModel { Code = "server.error", Message = e.Message });
        }
        Log?.WriteLine($"{DateTime.Now:HH:mm:ss} {request.HttpMethod} {request.Url?.PathAndQuery} -> {status}");
        try
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
        catch (Exception)
        {
            // the client went away
        }
    }

    private static object Errors(ErrorModel error) => new { errors = new[] { new { code = error.Code, message = error.Message } } };

    private object Route(HttpListenerRequest request)
    {
        var path = request.Url!.AbsolutePath.TrimEnd('/');
        var name = path.Substring(path.LastIndexOf('/') + 1).ToLowerInvariant();
        var query = request.QueryString;
        switch (request.HttpMethod + " " + name)
        {
            case "GET server-information":
                return new ServerInformationModel
                {
                    ServerTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                    PublicKeys = new List<KeyDto>
                    {
                        new() { Id = "stand-in-1", Algorithm = "RSA", Purpose = 1, Key = Convert.ToBase64String(_serverKey.ExportSubjectPublicKeyInfo()) }
                    }
                };
            case "POST token":
                return IssueToken(Read<TokenRequestPacket>(request));
            case "GET economic-code-information":
            {
                Authorize(request);
                var code = query["economicCode"];
                var t = _taxpayers.FirstOrDefault(p => p.EconomicCode == code)
                        ?? throw new ApiError(404, "taxpayer.not-found", $"No taxpayer has economic code '{code}'.");
                return new EconomicCodeModel
                {
                    NameTrade = t.NameTrade, TaxpayerStatus = t.TaxpayerStatus, TaxpayerType = t.TaxpayerType,
                    PostalcodeTaxpayer = t.PostalCode, AddressTaxpayer = t.Address
                };
            }
            case "GET fiscal-information":
            {
                Authorize(request);
                var memoryId = query["memoryId"];
                var t = _taxpayers.FirstOrDefault(p => p.MemoryId == memoryId)
                        ?? throw new ApiError(404, "taxpayer.not-found", $"No taxpayer has memory id '{memoryId}'.");
                return new FiscalInformationModel { NameTrade = t.NameTrade, FiscalStatus = t.FiscalStatus, EconomicCode = t.EconomicCode };
            }
            case "POST invoice":
                return TakeInvoices(Authorize(request), Read<List<InvoiceDto>>(request));
            case "POST inquiry-by-reference-number":
            {
                var memoryId = Authorize(request);
                return Read<List<string>>(request).Select(r =>
                    Find(i => i.ReferenceNumber == r && i.MemoryId == memoryId) ?? NotFound(null, r, memoryId)).ToList();
            }
            case "POST inquiry-by-uid":
            {
                var memoryId = Authorize(request);
                return Read<List<UidAndFiscalId>>(request).Select(u =>
                    Find(i => i.Uid == u.Uid && i.MemoryId == u.FiscalId && i.MemoryId == memoryId) ?? NotFound(u.Uid, null, u.FiscalId)).ToList();
            }
            case "GET inquiry-by-time":
            {
                var memoryId = Authorize(request);
                var day = JalaliDay(query["time"]);
                return Where(i => i.MemoryId == memoryId && i.JalaliDate == day);
            }
            case "GET inquiry-by-time-range":
            {
                var memoryId = Authorize(request);
                string start = JalaliDay(query["start"]), end = JalaliDay(query["end"]);
                return Where(i => i.MemoryId == memoryId && string.CompareOrdinal(i.JalaliDate, start) >= 0 && string.CompareOrdinal(i.JalaliDate, end) <= 0);
            }
            default:
                throw new ApiError(404, "request.unknown", $"No such call: {request.HttpMethod} {path}");
        }
    }

    private static T Read<T>(HttpListenerRequest request)
    {
        using var reader = new StreamReader(request.InputStream, Encoding.UTF8);
        return JsonConvert.DeserializeObject<T>(reader.ReadToEnd()) ?? throw new ApiError(400, "request.empty", "The request has no body.");
    }

    private TokenModel IssueToken(TokenRequestPacket packet)
    {
        var taxpayer = _taxpayers.FirstOrDefault(p => p.MemoryId == packet.MemoryId)
                       ?? throw new ApiError(401, "token.unknown-taxpayer", $"Memory id '{packet.MemoryId}' is not registered.");
        if (Math.Abs(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - packet.Timestamp) > 10 * 60 * 1000)
            throw new ApiError(401, "token.timestamp", "The token request timestamp is more than 10 minutes off the server time.");
        using var rsa = RSA.Create();
        rsa.ImportFromPem(taxpayer.PublicKey);
        if (!rsa.VerifyData(Encoding.UTF8.GetBytes(packet.CanonicalPayload()), Convert.FromBase64String(packet.Signature ?? ""),
                HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1))
            throw new ApiError(401, "token.signature", $"The request is not signed with the key registered for memory id '{packet.MemoryId}'.");
        var token = Guid.NewGuid().ToString("N");
        lock (_sync) _tokens[token] = (taxpayer.MemoryId!, DateTime.UtcNow.AddSeconds(TokenSeconds));
        return new TokenModel { Token = token, ExpiresIn = TokenSeconds };
    }

    // The memory id the request's bearer token was issued to.
    private string Authorize(HttpListenerRequest request)
    {
        var header = request.Headers["Authorization"] ?? "";
        var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : "";
        lock (_sync)
            if (_tokens.TryGetValue(token, out var t) && t.ValidUntil > DateTime.UtcNow) return t.MemoryId;
        throw new ApiError(401, "token.invalid", "A valid token is needed: request one first.");
    }

    private AsyncResponseModel TakeInvoices(string memoryId, List<InvoiceDto> invoices)
    {
        if (invoices.Count == 0) throw new ApiError(400, "invoice.empty", "No invoice was sent.");
        var response = new AsyncResponseModel { Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
        foreach (var invoice in invoices)
        {
            var errors = Check(invoice, memoryId);
            var date = ToDate(invoice.Header?.Indatim) ?? DateTime.Now;
            var stored = new StoredInvoice
            {
                Uid = Guid.NewGuid().ToString(), ReferenceNumber = Guid.NewGuid().ToString(), MemoryId = memoryId,
                Status = errors.Count == 0 ? "SUCCESS" : "FAILED", JalaliDate = Jalali(date),
                Data = DataObject(errors.Count == 0 ? Guid.NewGuid().ToString() : null, errors)
            };
            lock (_sync) _invoices.Add(stored);
            response.Result.Add(new PacketResponse { Uid = stored.Uid, ReferenceNumber = stored.ReferenceNumber });
        }
        return response;
    }

    private List<ErrorModel> Check(InvoiceDto invoice, string memoryId)
    {
        var errors = new List<ErrorModel>();
        void Add(string code, string message) => errors.Add(new ErrorModel { Code = code, Message = message });
        var h = invoice.Header;
        if (h == null)
        {
            Add("header.missing", "The invoice has no header.");
            return errors;
        }
        var taxId = h.Taxid ?? "";
        if (!Regex.IsMatch(taxId, "^[0-9A-Z]{6}[0-9A-F]{15}[0-9]$"))
            Add("taxid.format", $"Tax id '{taxId}' is not 6 memory id chars + 5 hex day chars + 10 hex serial chars + a check digit.");
        else
        {
            if (taxId.Substring(0, 6) != memoryId)
                Add("taxid.memory-id", $"Tax id '{taxId}' does not start with the sender's memory id '{memoryId}'.");
            var days = Convert.ToInt64(taxId.Substring(6, 5), 16);
            var serial = Convert.ToInt64(taxId.Substring(11, 10), 16);
            var expected = _taxIdGenerator.GenerateTaxId(taxId.Substring(0, 6), serial, new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddDays(days));
            if (expected != taxId)
                Add("taxid.check-digit", $"Tax id '{taxId}' has a wrong Verhoeff check digit (expected {expected[21]}).");
        }
        if (h.Indatim is null or <= 0) Add("header.indatim", "Indatim (invoice date) is required.");
        if (h.Inty == null) Add("header.inty", "Inty (invoice type) is required.");
        if (string.IsNullOrWhiteSpace(h.Inno)) Add("header.inno", "Inno (invoice serial) is required.");
        if (h.Inp == null) Add("header.inp", "Inp (invoice pattern) is required.");
        if (h.Ins == null) Add("header.ins", "Ins (invoice subject) is required.");
        if (string.IsNullOrWhiteSpace(h.Tins)) Add("header.tins", "Tins (seller's economic code) is required.");
        return errors;
    }

    // The Data of an inquiry item, in the shape CoreTaxApiService.ProcessTaxApiInquiryData reads.
    private static JObject DataObject(string? confirmationReferenceId, List<ErrorModel> errors) => new()
    {
        ["confirmationReferenceId"] = confirmationReferenceId,
        ["success"] = errors.Count == 0,
        ["error"] = new JArray(errors.Select(e => new JObject { ["code"] = e.Code, ["message"] = e.Message })),
        ["warning"] = new JArray()
    };

    private InquiryResultModel? Find(Func<StoredInvoice, bool> match)
    {
        lock (_sync) return _invoices.Where(match).Select(Item).LastOrDefault();
    }

    private List<InquiryResultModel> Where(Func<StoredInvoice, bool> match)
    {
        lock (_sync) return _invoices.Where(match).Select(Item).ToList();
    }

    private static InquiryResultModel Item(StoredInvoice i) => new()
    {
        Uid = i.Uid, ReferenceNumber = i.ReferenceNumber, Status = i.Status, PacketType = PacketType, FiscalId = i.MemoryId, Data = i.Data
    };

    private static InquiryResultModel NotFound(string? uid, string? referenceNumber, string? fiscalId) => new()
    {
        Uid = uid, ReferenceNumber = referenceNumber, Status = "NOT_FOUND", PacketType = PacketType, FiscalId = fiscalId,
        Data = DataObject(null, new List<ErrorModel> { new() { Code = "NOT_FOUND", Message = "No such invoice." } })
    };

    // Indatim is Unix time in milliseconds (values below 1e11 are taken as seconds).
    private static DateTime? ToDate(long? unix) => unix is null or <= 0
        ? null
        : (unix < 100_000_000_000L ? DateTimeOffset.FromUnixTimeSeconds(unix.Value) : DateTimeOffset.FromUnixTimeMilliseconds(unix.Value)).LocalDateTime;

    private static string Jalali(DateTime date)
    {
        var pc = new PersianCalendar();
        return $"{pc.GetYear(date):0000}{pc.GetMonth(date):00}{pc.GetDayOfMonth(date):00}";
    }

    // Accepts yyyyMMdd (separators such as '/' are dropped).
    private static string JalaliDay(string? text)
    {
        var digits = new string((text ?? "").Where(char.IsDigit).ToArray());
        if (digits.Length != 8) throw new ApiError(400, "inquiry.date", $"'{text}' is not a Jalali date yyyyMMdd.");
        return digits;
    }

    private sealed class ApiError : Exception
    {
        public ApiError(int status, string code, string message) : base(message)
        {
            Status = status;
            Code = code;
        }

        public int Status { get; }
        public string Code { get; }
    }

    private sealed class Taxpayer
    {
        public string? MemoryId { get; set; }
        public string? EconomicCode { get; set; }
        public string? NameTrade { get; set; }
        public string? TaxpayerType { get; set; }
        public string? TaxpayerStatus { get; set; }
        public string? FiscalStatus { get; set; }
        public string? PostalCode { get; set; }
        public string? Address { get; set; }
        public string PublicKey { get; set; } = "";
    }

    private sealed class StoredInvoice
    {
        public string Uid { get; set; } = "";
        public string ReferenceNumber { get; set; } = "";
        public string MemoryId { get; set; } = "";
        public string Status { get; set; } = "";
        public string JalaliDate { get; set; } = "";
        public JObject Data { get; set; } = new();
    }
}
