/*
 * Tests ICoreTaxApiService instances from CoreContainer against a local tax API server, which the
 * fixture starts on a free port and pairs with a PEM key read from beside the test assembly. The
 * helpers follow the required call order. CheckConnection must succeed first, then GenerateTaxId
 * gives the invoice its tax id. Send or SetInvalidation returns a single packet's reference
 * number. InquiryByReferenceId and ProcessTaxApiInquiryData then turn that number into a success
 * or a list of error codes. The tests cover wrong keys, unreachable URLs, valid and invalid
 * invoices, invalidation, and calls made out of order.
 */
using System.Security.Cryptography;
using TaxApiServer;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.Tests.Core;

namespace Welledex.FinancialTools.Tests.TaxApi;

/// <summary>The tax API stand-in server on a free port, with the key registered for memory id A1B2C3.</summary>
public sealed class TaxApiServerFixture : IDisposable
{
    public const string MemoryId = "A1B2C3";
    private readonly TaxApiStandInServer _server = new();

    /// <summary>
    /// Port 0 lets the server choose a free port; Url then reads the resulting BaseUrl.
    /// </summary>
    public TaxApiServerFixture() => _server.Start(0);

    public string Url => _server.BaseUrl;
    /// <summary>
    /// Read in the fixture's constructor, so a missing keys/test-private.pem fails every test in
    /// the class.
    /// </summary>
    public string PrivateKey { get; } = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "keys", "test-private.pem"));

    public void Dispose() => _server.Dispose();
}

// In the "Database" collection because Init replaces the process-wide TaxApiService.Instance client.
[Collection("Database")]
public class CoreTaxApiServiceServerTests : IClassFixture<TaxApiServerFixture>
{
    private const string MemoryId = TaxApiServerFixture.MemoryId;
    private readonly TaxApiServerFixture _api;

    public CoreTaxApiServiceServerTests(TaxApiServerFixture api) => _api = api;

    /// <summary>
    /// The assertion stops any test that uses this helper when the registered key or the server is
    /// not accepted; callers dispose the returned service.
    /// </summary>
    private ICoreTaxApiService Connected()
    {
        var service = CoreContainer.Get<ICoreTaxApiService>();
        Assert.True(service.CheckConnection(_api.Url, MemoryId, _api.PrivateKey));
        return service;
    }

    /// <summary>
    /// A minimal header: Indatim is the current time in Unix milliseconds. A null taxId triggers
    /// the "Generate Tax Id" refusal, and a null inno triggers the server's header.inno error.
    /// </summary>
    private static InvoiceDtoModel Invoice(string? taxId, string? inno = "1001") => new()
    {
        Header =
        {
            Taxid = taxId, Indatim = DateTimeOffset.Now.ToUnixTimeMilliseconds(), Inty = 1, Inno = inno, Inp = 1, Ins = 1,
            Tins = "10101234567"
        }
    };

    private static string NewTaxId(ICoreTaxApiService service)
    {
        // The serial is random in [1, 2^39), that is up to 549755813887, so tax ids from different
        // tests and runs are unlikely to collide.
        var result = service.GenerateTaxId(DateTime.Now, MemoryId, Random.Shared.NextInt64(1, 1L << 39));
        Assert.True(result.IsSuccess, result.ErrorMessage);
        return result.Item.TaxId!;
    }

    private static string Send(ICoreTaxApiService service, InvoiceDtoModel invoice, bool invalidation = false)
    {
        var sent = invalidation ? service.SetInvalidation(invoice) : service.Send(invoice);
        Assert.True(sent.IsSuccess, sent.ErrorMessage);
        // Assert.Single fails if the response carries zero or several packets for the one invoice
        // sent.
        var packet = Assert.Single(sent.Item.Response.Body.Result);
        return packet.ReferenceNumber!;
    }

    private static InquiryObjectResultModel Inquire(ICoreTaxApiService service, string referenceNumber)
    {
        var inquiry = service.InquiryByReferenceId(new List<string> { referenceNumber });
        Assert.True(inquiry.IsSuccess, inquiry.ErrorMessage);
        var item = Assert.Single(inquiry.ListItems);
        // When Data is null, null is passed on as the data string.
        return service.ProcessTaxApiInquiryData(item.PacketType!, item.Status!, item.Data?.ToString()!);
    }

    [Fact]
    public void CheckConnection_is_true_only_with_the_registered_key_and_a_listening_server()
    {
        using var otherKey = RSA.Create(2048);
        // Connected first proves that the registered key works on this same service, so the false
        // result comes from the other key alone.
        using (var service = Connected())
            Assert.False(service.CheckConnection(_api.Url, MemoryId, otherKey.ExportPkcs8PrivateKeyPem()));

        var deadUrl = Loopback.FreeUrl();
        using (var service = CoreContainer.Get<ICoreTaxApiService>())
        {
            // The SDK throws when the server cannot be reached; the callers catch it and count it as no connection.
            bool? connected = null;
            // connected stays null if CheckConnection throws; the next assertion accepts either a
            // false result or an exception.
            var error = Record.Exception(() => connected = service.CheckConnection(deadUrl, MemoryId, _api.PrivateKey));
            Assert.True(connected == false || error != null, "a URL where nothing listens was reported connected");
        }
    }

    [Fact]
    public void GetServerInformation_refuses_another_key()
    {
        using var otherKey = RSA.Create(2048);
        using var service = CoreContainer.Get<ICoreTaxApiService>();
        // Here the refused key is passed as PKCS#1 PEM, while the connection test passes PKCS#8.
        var refused = service.GetServerInformation(_api.Url, MemoryId, otherKey.ExportRSAPrivateKeyPem());
        Assert.Equal((false, "Invalid Tax Api Configs..."), (refused.IsSuccess, refused.ErrorMessage));
    }

    [Theory]
    [InlineData("valid", null)]
    [InlineData("no Inno", "header.inno")]
    public void Sent_invoice_is_confirmed_or_refused_with_its_error_code_on_inquiry(string invoiceCase, string? errorCode)
    {
        using var service = Connected();
        // The "no Inno" case sends Inno as null, and the server's error codes are expected to
        // include header.inno.
        var sent = Send(service, Invoice(NewTaxId(service), invoiceCase == "no Inno" ? null : "1001"));
        var result = Inquire(service, sent);

        if (errorCode == null)
        {
            // The failure message joins the returned error codes, so a failing run shows why the
            // invoice was refused.
            Assert.True(result.Success, string.Join("; ", result.Error.Select(e => e.code)));
            Assert.False(string.IsNullOrEmpty(result.ConfirmationReferenceId));
        }
        else
        {
            Assert.False(result.Success);
            Assert.Contains(errorCode, result.Error.Select(e => e.code));
        }
    }

    [Fact]
    public void SetInvalidation_sends_the_invoice_again_with_subject_3()
    {
        using var service = Connected();
        var invoice = Invoice(NewTaxId(service));
        var first = Send(service, invoice);

        // The same invoice object is sent again, and the assertion on Ins shows that
        // SetInvalidation changes it in place.
        var invalidation = Send(service, invoice, invalidation: true);

        Assert.Equal(3, invoice.Header.Ins);
        // The invalidation gets its own reference number, and its inquiry must succeed on its own.
        Assert.NotEqual(first, invalidation);
        Assert.True(Inquire(service, invalidation).Success);
    }

    [Fact]
    public void Calls_before_Init_or_without_a_tax_id_are_refused()
    {
        // This service has never been connected, so each of the seven calls below is expected to
        // get the same refusal.
        using var fresh = CoreContainer.Get<ICoreTaxApiService>();
        var calls = new Func<ICoreTaxApiService, ErrorExceptionResult>[]
        {
            s => s.GenerateTaxId(DateTime.Now, MemoryId, 1), s => s.Send(Invoice("x")), s => s.SetInvalidation(Invoice("x")),
            s => s.InquiryByReferenceId(new List<string> { "r" }), s => s.InquiryByUid("u", MemoryId),
            s => s.InquiryByTime(Loopback.Jalali(DateTime.Now)), s => s.InquiryByTimeRange(Loopback.Jalali(DateTime.Now), Loopback.Jalali(DateTime.Now))
        };
        foreach (var call in calls)
        {
            var result = call(fresh);
            Assert.Equal((false, "Tax Api Not Initialized..."), (result.IsSuccess, result.ErrorMessage));
        }

        using var service = Connected();
        // Once connected, an invoice with a null tax id is still refused by both Send and
        // SetInvalidation.
        foreach (var result in new ErrorExceptionResult[] { service.Send(Invoice(null)), service.SetInvalidation(Invoice(null)) })
            Assert.Equal((false, "Generate Tax Id Before Sending Invoice..."), (result.IsSuccess, result.ErrorMessage));
    }
}
