/*
 * Tests the tax API calls other than sending: inquiries by reference number, by uid, by Jalali day
 * and by Jalali date range, plus server information, token, fiscal information and economic-code
 * lookups. Inquiry tests first send invoices through PyramidProgram.Send so the server has
 * something to answer. The date inquiries use PyramidProgram.OwnServer, a server private to the
 * test, so invoices sent by other tests do not appear. Disposing it restores the shared server
 * URL.
 */
using Newtonsoft.Json.Linq;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Soa.RenderProcess;

namespace Welledex.FinancialTools.Tests.Pyramid;

/// <summary>FormMain's tax API actions: inquiries of sent invoices and the taxpayer's information.</summary>
[Collection("Database")]
public class TaxApiJobsTests
{
    public TaxApiJobsTests() => PyramidProgram.Use();

    [Fact]
    public void InquiryByReferenceId_answers_the_sent_invoice_and_keeps_the_answer_in_its_row()
    {
        Db.Queue((1002, 5, 0, null));
        // Send asserts status 4 and returns the row, whose ResultInvoiceNo is the reference used
        // for the inquiry.
        var row = PyramidProgram.Send(1002, "4");

        var inquiry = new InquiryByReferenceIdRenderProcessSoa().Run(new InquiryByReferenceIdInputRenderModel { ReferenceNumbers = new() { row.ResultInvoiceNo! } });

        Assert.True(inquiry.IsSuccess, inquiry.ErrorMessage);
        var item = Assert.Single(inquiry.ListItems);
        // The inquiry's Uid must equal the ResultId saved at send time.
        Assert.Equal(("SUCCESS", true, row.ResultId), (item.Status, item.IsSucces, item.Uid));
        // The inquiry's answer is written back into the row's JsonResult.
        Assert.Contains("confirmationReferenceId", Db.Row(1002).JsonResult);
    }

    [Fact]
    public void InquiryByReferenceId_of_an_invoice_the_tax_API_refused_gives_its_error_codes_as_JSON()
    {
        // A Pyramid invoice dated at the Unix epoch: its Indatim is 0, which the tax API refuses.
        Db.Execute(Db.Pyramid, "INSERT INTO dbo.\"AccInvoice\" (\"InvoiceId\", \"InvoiceNo\", \"InvoiceType\", \"InvoiceDate\", \"CreatedOn\") " +
                               "VALUES (9001, '9001', 5, '1970-01-01', localtimestamp) ON CONFLICT DO NOTHING; " +
                               "INSERT INTO dbo.\"AccInvoiceItem\" (\"InvoiceId\", \"Row\", \"ServiceId\", \"Title\", \"UnitCode\", \"Quantity\", \"UnitPrice\") " +
                               "VALUES (9001, 1, '2720000114542', 'item', '164', 1, 1000) ON CONFLICT DO NOTHING");
        // Queue runs after the insert because it empties only STITransactions and the core queues.
        // ON CONFLICT DO NOTHING lets the Pyramid invoice rows survive reruns.
        Db.Queue((9001, 5, 0, null));
        // The send itself still reaches status 4; the refusal shows only in the later inquiry.
        var row = PyramidProgram.Send(9001, "4");

        var inquiry = new InquiryByReferenceIdRenderProcessSoa().Run(new InquiryByReferenceIdInputRenderModel { ReferenceNumbers = new() { row.ResultInvoiceNo! } });

        Assert.True(inquiry.IsSuccess, inquiry.ErrorMessage);
        var item = Assert.Single(inquiry.ListItems);
        Assert.Equal(("FAILED", false), (item.Status, item.IsSucces));
        // Errors is a JSON array held as a string, and one entry's code must be "header.indatim".
        Assert.Contains("header.indatim", JArray.Parse(item.Errors).Select(e => (string?)e["code"]));
    }

    [Fact]
    public void InquiryByUid_answers_the_sent_invoice_of_the_memory_id()
    {
        Db.Queue((1002, 5, 0, null));
        var row = PyramidProgram.Send(1002, "4");

        // MemoryId must match the configured A1B2C3 for the uid to be found.
        var inquiry = new InquiryByUidRenderProcessSoa().Run(new InquiryByUidInputRenderModel { Uid = row.ResultId!, MemoryId = PyramidProgram.MemoryId });

        Assert.True(inquiry.IsSuccess, inquiry.ErrorMessage);
        Assert.Equal((row.ResultInvoiceNo, "SUCCESS", true), (inquiry.Item.ReferenceNumber, inquiry.Item.Status, inquiry.Item.IsSucces));
    }

    [Fact]
    public void InquiryByTime_answers_the_invoices_of_the_Jalali_day()
    {
        // The using keeps the private server in place to the end of the test, then restores the
        // shared URL.
        using var server = PyramidProgram.OwnServer();
        Db.Queue((1008, 5, 0, null)); // dated 2024-09-22, 1403/07/01
        var row = PyramidProgram.Send(1008, "4");

        var inquiry = new InquiryByTimeRenderProcessSoa().Run(new InquiryByTimeInputRenderModel { SearchDate = "1403/07/01" });

        Assert.True(inquiry.IsSuccess, inquiry.ErrorMessage);
        // The single result is 1008's reference, and it is marked successful.
        Assert.Equal((row.ResultInvoiceNo, true), (Assert.Single(inquiry.ListItems).ReferenceNumber, inquiry.ListItems[0].IsSucces));
    }

    [Fact]
    public void InquiryByTimeRange_answers_the_invoices_between_the_Jalali_days()
    {
        using var server = PyramidProgram.OwnServer();
        Db.Queue((1004, 5, 0, null), (1005, 0, 0, null), (1008, 5, 0, null)); // 1403/02/26, 1403/02/29, 1403/07/01
        // The three invoices are sent in order, so the references line up with 1004, 1005 and
        // 1008.
        var references = new[] { (1004L, "4"), (1005L, "4"), (1008L, "4") }.Select(i => PyramidProgram.Send(i.Item1, i.Item2).ResultInvoiceNo).ToList();

        var inquiry = new InquiryByTimeRangeRenderProcessSoa().Run(new InquiryByTimeRangeInputRenderModel { SearchDateStart = "1403/02/20", SearchDateEnd = "1403/03/01" });

        Assert.True(inquiry.IsSuccess, inquiry.ErrorMessage);
        // The range 1403/02/20 to 1403/03/01 covers 1004 and 1005 but not 1008, dated 1403/07/01,
        // so only the first two references are expected. Both sides are sorted because result
        // order is not fixed.
        Assert.Equal(references.Take(2).OrderBy(r => r), inquiry.ListItems.Select(i => i.ReferenceNumber).OrderBy(r => r));
    }

    [Fact]
    public void GetServerInformation_answers_the_server_time_and_keys()
    {
        var program = PyramidProgram.Cms.AppSettings.FinancialProgram;

        // The URL, memory id and key are passed in explicitly; here they are the same values that
        // Use set.
        var info = new GetServerInformationRenderProcessSoa().Run(new GetServerInformationInputRenderModel
        {
            TaxApiUrl = program.TaxApiUrl, TaxMemoryId = program.TaxMemoryId, TaxPrivateKey = program.TaxPrivateKey
        });

        Assert.True(info.IsSuccess, info.ErrorMessage);
        // ServerTime is in Unix milliseconds and must lie within a minute of this machine's clock
        // either way.
        Assert.InRange(info.Item.ServerTime, DateTimeOffset.UtcNow.AddMinutes(-1).ToUnixTimeMilliseconds(), DateTimeOffset.UtcNow.AddMinutes(1).ToUnixTimeMilliseconds());
        Assert.Single(info.Item.PublicKeys);
    }

    [Fact]
    public void GetToken_gets_a_token_with_the_configured_key()
    {
        // The input is empty, so the token is fetched with the key configured in FinancialProgram.
        var token = new GetTokenRenderProcessSoa().Run(new GetTokenInputRenderModel());

        Assert.True(token.IsSuccess, token.ErrorMessage);
        Assert.False(string.IsNullOrEmpty(token.Item.Token));
    }

    [Fact]
    public void GetFiscalInformation_answers_the_memory_id_and_refuses_an_unknown_one()
    {
        // ZZZZZZ is a memory id the server does not know, so that call must fail.
        var known = new GetFiscalInformationRenderProcessSoa().Run(new GetFiscalInformationInputRenderModel { MemoryId = PyramidProgram.MemoryId });
        var unknown = new GetFiscalInformationRenderProcessSoa().Run(new GetFiscalInformationInputRenderModel { MemoryId = "ZZZZZZ" });

        Assert.True(known.IsSuccess, known.ErrorMessage);
        Assert.Equal(("شرکت نمونه ولدکس", "فعال", "10101234567"), (known.Item.NameTrade, known.Item.FiscalStatus, known.Item.EconomicCode));
        Assert.False(unknown.IsSuccess);
        // The failure message carries the server's error code taxpayer.not-found.
        Assert.Contains("taxpayer.not-found", unknown.ErrorMessage);
    }

    [Fact]
    public void GetEconomicCodeInformation_answers_the_taxpayer_and_refuses_an_unknown_code()
    {
        var known = new GetEconomicCodeInformationRenderProcessSoa().Run(new GetEconomicCodeInformationInputRenderModel { EconomicCode = "10101234567" });
        var unknown = new GetEconomicCodeInformationRenderProcessSoa().Run(new GetEconomicCodeInformationInputRenderModel { EconomicCode = "1" });

        Assert.True(known.IsSuccess, known.ErrorMessage);
        Assert.Equal(("شرکت نمونه ولدکس", "حقوقی", "1234567890"), (known.Item.NameTrade, known.Item.TaxpayerType, known.Item.PostalcodeTaxpayer));
        Assert.False(unknown.IsSuccess);
        Assert.Contains("taxpayer.not-found", unknown.ErrorMessage);
    }

    [Fact]
    public void Facade_refuses_to_run_when_no_module_has_the_program_name()
    {
        // No module is registered under this name, so the facade cannot resolve an implementation.
        PyramidProgram.Cms.AppSettings.FinancialProgram.ProgramName = "Sepidar";

        var sent = new SendInvoicesRenderProcessSoa().Run(new SendInvoicesInputRenderModel { RowCount = 10 });

        PyramidProgram.Use();
        // The message names the interface and the program name that could not be resolved.
        Assert.Equal((false, "WELLEDEX Custom Error IocConfig Class: ISendInvoicesRenderProcess Sepidar"), (sent.IsSuccess, sent.ErrorMessage));
    }
}
