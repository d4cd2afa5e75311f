/*
 * Covers sending one queued invoice to the tax API, and the invalidation send. The checks look at
 * what lands in the Pyramid STITransactions row and in the core InvoiceSendHistory table. Failure
 * cases swap in an unknown private key or point the API URL at a port where nothing listens, then
 * call PyramidProgram.Use to restore the settings. Also checks the row service's Edit, and the
 * messages given when a row or an id refuses a send.
 */
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.Config;
using Welledex.FinancialTools.Modules.Pyramid.RenderProcess;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;
using Welledex.FinancialTools.Soa.RenderProcess;

namespace Welledex.FinancialTools.Tests.Pyramid;

/// <summary>FormMain's "send invoice" (SendInvoiceRenderProcessSoa) and the invalidation send.</summary>
[Collection("Database")]
public class SendInvoiceTests
{
    public SendInvoiceTests() => PyramidProgram.Use();

    /// <summary>
    /// Type defaults to "4", which is used for the invoices queued with type 5; invoices queued
    /// with type 0 are sent with "0" in these tests.
    /// </summary>
    private static ErrorExceptionResult<SendInvoiceOutputRenderModel> Send(string invoiceId, string type = "4") =>
        new SendInvoiceRenderProcessSoa().Run(new SendInvoiceInputRenderModel { InvoiceId = invoiceId, Type = type });

    [Fact]
    public void Invoice_not_sent_is_sent_and_its_row_keeps_what_the_tax_API_answered()
    {
        Db.Queue((1011, 5, 0, null));
        // The history count is taken first because InvoiceSendHistory is in the core database and
        // Queue does not empty it, so earlier tests leave rows there.
        var history = Db.HistoryCount(1011);

        var sent = Send("1011");

        Assert.True(sent.IsSuccess, sent.ErrorMessage);
        var row = Db.Row(1011);
        Assert.Equal(((byte)4, "0000001011"), (row.Status, row.InvoiceNo));
        Assert.False(string.IsNullOrEmpty(row.ResultId) || string.IsNullOrEmpty(row.ResultInvoiceNo));
        // TaxId is the memory id A1B2C3, then fifteen upper-case hex digits, then one decimal
        // digit: 22 characters in all.
        Assert.Matches("^A1B2C3[0-9A-F]{15}[0-9]$", row.TaxId);
        Assert.Equal(history + 1, Db.HistoryCount(1011));
        // The history row found by reference number must carry the same TaxId and Uid as the
        // STITransactions row, which ties both databases to one send.
        var kept = Assert.Single(Db.Query(Db.Core, "SELECT \"TaxId\", \"Uid\" FROM \"InvoiceSendHistory\" WHERE \"ReferenceNumber\" = @p0", row.ResultInvoiceNo));
        Assert.Equal((row.TaxId, row.ResultId), ((string?)kept[0], (string?)kept[1]));
    }

    [Fact]
    public void Invoice_marked_for_resending_is_sent_again_with_a_new_reference()
    {
        // Status 6 with an old reference is the resend case; success requires a new reference to
        // replace it.
        Db.Queue((5005, 0, 6, "old-reference"));

        var sent = Send("5005", "0");

        Assert.True(sent.IsSuccess, sent.ErrorMessage);
        var row = Db.Row(5005);
        Assert.Equal(4, row.Status);
        Assert.NotEqual("old-reference", row.ResultInvoiceNo);
        Assert.NotEmpty(Db.Query(Db.Core, "SELECT 1 FROM \"InvoiceSendHistory\" WHERE \"ReferenceNumber\" = @p0", row.ResultInvoiceNo));
    }

    [Fact]
    public void Invoices_are_marked_failed_with_the_reason_when_the_tax_API_refuses_the_key()
    {
        Db.Queue((1011, 5, 0, null), (5005, 0, 6, "old-reference"));
        using var otherKey = RSA.Create(2048);
        // A fresh 2048-bit RSA key, unknown to the server, replaces the configured one, so both
        // sends are refused.
        PyramidProgram.Cms.AppSettings.FinancialProgram.TaxPrivateKey = otherKey.ExportPkcs8PrivateKeyPem();

        var sent = Send("1011");
        var resent = Send("5005", "0");
        PyramidProgram.Use();

        Assert.Equal((false, false), (sent.IsSuccess, resent.IsSuccess));
        // The not-sent invoice fails to status 3 and the resend to status 7, and the returned
        // error text is kept inside the row's JsonResult.
        Assert.Equal(((byte)3, (byte)7), (Db.Row(1011).Status, Db.Row(5005).Status));
        Assert.Contains(sent.ErrorMessage, Db.Row(1011).JsonResult);
    }

    [Fact]
    public void Edit_saves_the_row_and_returns_the_edited_row()
    {
        Db.Queue((1011, 5, 0, null));
        STITransaction row;
        // Each service instance is disposed after use, so the read and the edit go through
        // separate instances. The edit relies on the Id carried over from the read.
        using (var service = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
            row = service.GetOneByInvoiceId(1011).Item;
        row.Status = 2;

        using (var service = PyramidIocConfig.IocConfig.GetInstance<ISTITransactionService>())
        {
            var edited = service.Edit(row);
            Assert.Equal((true, row.Id, (byte)2), (edited.IsSuccess, edited.Item.Id, edited.Item.Status));
        }
        Assert.Equal(2, Db.Row(1011).Status);
    }

    [Fact]
    public void Invoice_and_invalidation_fail_with_the_reason_when_the_tax_API_cannot_be_reached()
    {
        Db.Queue((1011, 5, 0, null), (1012, 0, 0, null));
        // Loopback.FreeUrl gives a URL where nothing listens, so every HTTP call to the tax API
        // fails.
        PyramidProgram.Cms.AppSettings.FinancialProgram.TaxApiUrl = Loopback.FreeUrl();

        var sent = Send("1011");
        var invalidation = new SendInvalidationInvoicesRenderProcess().Run(new SendInvoiceInputRenderModel { InvoiceId = "1012", Type = "0" });
        PyramidProgram.Use();

        Assert.Equal((false, false), (sent.IsSuccess, invalidation.IsSuccess));
        // For each call, the returned error message equals the JsonResult saved on that invoice's
        // row.
        Assert.Equal((sent.ErrorMessage, invalidation.ErrorMessage), (Db.Row(1011).JsonResult, Db.Row(1012).JsonResult));
    }

    [Theory]
    [InlineData(1011, 0, "ref", "ردیف دارای مشخصات دریافتی از سامانه می باشد.امکان ارسال تکراری نمی باشد")]
    [InlineData(1011, 1, "ref", "وضعیت ردیف برای ارسال  مورد تایید نمی باشد")]
    [InlineData(777777, 0, null, "Inno خالی است")] // queued, yet Pyramid has no such invoice
    public void Invoice_is_not_sent_when_its_row_refuses_it(long invoiceId, byte status, string? reference, string message)
    {
        // Each case queues one type 5 row: status 0 with a reference already set, status 1, or an
        // id Pyramid has no invoice for. The send must fail and leave status and reference as they
        // were queued.
        Db.Queue((invoiceId, 5, status, reference));

        var sent = Send(invoiceId.ToString());

        Assert.Equal((false, message), (sent.IsSuccess, sent.ErrorMessage));
        Assert.Equal((status, reference), (Db.Row(invoiceId).Status, Db.Row(invoiceId).ResultInvoiceNo));
    }

    [Theory]
    [InlineData("abc", "SendInvoiceRenderProcess: EntityNotFound")]
    [InlineData("1011", "Not Find")] // not queued
    public void Invoice_id_that_is_not_a_queued_invoice_is_refused(string invoiceId, string message)
    {
        // With an empty queue, the non-numeric "abc" and the unqueued "1011" fail with different
        // messages.
        Db.Queue();

        var sent = Send(invoiceId);

        Assert.Equal((false, message), (sent.IsSuccess, sent.ErrorMessage));
    }

    [Fact]
    public void SendInvalidationInvoices_sends_the_invoice_with_subject_3()
    {
        Db.Queue((1011, 5, 0, null));

        var sent = new SendInvalidationInvoicesRenderProcess().Run(new SendInvoiceInputRenderModel { InvoiceId = "1011", Type = "4" });

        Assert.True(sent.IsSuccess, sent.ErrorMessage);
        var row = Db.Row(1011);
        Assert.Equal(4, row.Status);
        var json = Assert.Single(Db.Query(Db.Core, "SELECT \"InvoiceJson\" FROM \"InvoiceSendHistory\" WHERE \"ReferenceNumber\" = @p0", row.ResultInvoiceNo))[0];
        // The invalidation send is told apart by Header.Ins being 3 in the invoice JSON kept in
        // history.
        Assert.Equal(3, (int)JObject.Parse((string)json!)["Header"]!["Ins"]!);
    }
}
