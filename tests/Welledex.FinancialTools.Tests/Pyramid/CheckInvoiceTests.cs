/*
 * Tests the check-invoice facade against the Pyramid database and the tax API that
 * PyramidProgram.Use sets up. A confirmed send should turn the row's status to 1 and add one
 * history row, and a uid alone should be enough to check. A refused invoice should get status 5
 * and an unknown reference status 6. A row with neither a reference nor a uid should not be
 * checked and should turn to 0.
 */
using Welledex.FinancialTools.Core.Config;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Soa.RenderProcess;

namespace Welledex.FinancialTools.Tests.Pyramid;

/// <summary>FormMain's "check invoice" (CheckInvoiceRenderProcessSoa): the tax API's answer sets the row's status.</summary>
[Collection("Database")]
public class CheckInvoiceTests
{
    public CheckInvoiceTests() => PyramidProgram.Use();

    private static ErrorExceptionResult<CheckInvoiceOutputRenderModel> Check(long invoiceId) =>
        new CheckInvoiceRenderProcessSoa().Run(new CheckInvoiceInputRenderModel { InvoiceId = invoiceId.ToString() });

    /// <summary>The reference of an invoice the tax API keeps as FAILED: it has no seller's economic code (Tins).</summary>
    private static string RefusedReference()
    {
        var program = PyramidProgram.Cms.AppSettings.FinancialProgram;
        using var api = CoreIocConfig.IocConfig.GetInstance<ICoreTaxApiService>();
        // CheckConnection is asserted first, so a failure there is reported plainly rather than as
        // a failed Send below.
        Assert.True(api.CheckConnection(program.TaxApiUrl, program.TaxMemoryId, program.TaxPrivateKey));
        var date = new DateTime(2020, 1, 1, 12, 0, 0);
        var invoice = new InvoiceDtoModel
        {
            Header = { Indatim = new DateTimeOffset(date).ToUnixTimeMilliseconds(), Inty = 1, Inno = "0000000001", Inp = 1, Ins = 1 }
        };
        // The tax id is generated for the same date and memory id as the header, with serial 1, so
        // the only thing the tax API can refuse is the missing economic code.
        invoice.Header.Taxid = api.GenerateTaxId(date, program.TaxMemoryId, 1).Item.TaxId;
        // Only the reference number of the first result is kept; the later check is expected to
        // find this invoice FAILED.
        return api.Send(invoice).Item.Response.Body.Result[0].ReferenceNumber!;
    }

    [Fact]
    public void Sent_invoice_the_tax_API_confirmed_turns_to_1()
    {
        Db.Queue((1011, 5, 0, null));
        PyramidProgram.Send(1011, "4");
        // Counted before the check, so the assertion below sees exactly the one history row the
        // check adds.
        var history = Db.HistoryCount(1011);

        var result = Check(1011);

        Assert.True(result.IsSuccess && result.Item.Success, result.ErrorMessage);
        Assert.Equal(((byte)1, "ارسال و تایید ارسال موفقیت آمیز"), (Db.Row(1011).Status, Db.Row(1011).ResultMessage));
        Assert.Equal(history + 1, Db.HistoryCount(1011));
    }

    [Fact]
    public void Sent_invoice_with_a_uid_and_no_reference_number_is_checked_by_its_uid()
    {
        Db.Queue((1011, 5, 0, null));
        PyramidProgram.Send(1011, "4");
        // Clearing the reference number leaves only the uid, so the check has to confirm the
        // invoice by its uid.
        Db.Execute(Db.Pyramid, "UPDATE \"STITransactions\" SET \"ResultInvoiceNo\" = NULL WHERE \"InvoiceId\" = 1011");

        var result = Check(1011);

        Assert.True(result.IsSuccess && result.Item.Success, result.ErrorMessage);
        Assert.Equal(1, Db.Row(1011).Status);
    }

    [Theory]
    [InlineData(true, 5, "header.tins")]  // FAILED: confirmation error
    [InlineData(false, 6, "NOT_FOUND")]   // unknown reference: resend with the same number
    public void Sent_invoice_the_tax_API_refused_or_does_not_know_gets_its_status(bool refused, byte status, string code)
    {
        // A refused reference comes from a real send through RefusedReference, while an unknown
        // one is a fresh GUID that the tax API never gave out.
        Db.Queue((1011, 5, 4, refused ? RefusedReference() : Guid.NewGuid().ToString()));

        var result = Check(1011);

        Assert.False(result.Item.Success);
        Assert.Contains(code, result.Item.Errors.Select(e => e.code));
        Assert.Equal(status, Db.Row(1011).Status);
    }

    [Fact]
    public void Invoice_without_a_reference_is_not_checked_and_turns_to_0()
    {
        // With no reference and no uid, the check must fail with the fixed message and still reset
        // the row's status to 0.
        Db.Queue((1011, 5, 4, null));

        var result = Check(1011);

        Assert.Equal((false, "This Invoice Don't have reference number or uid."), (result.IsSuccess, result.ErrorMessage));
        Assert.Equal(0, Db.Row(1011).Status);
    }
}
