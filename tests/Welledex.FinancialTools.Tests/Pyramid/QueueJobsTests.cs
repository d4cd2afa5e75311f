/*
 * Tests the jobs that send and check queued invoices, both by status with a row-count limit and by
 * an explicit list of ids. A row in the core InvoiceSendQueue or InvoiceCheckQueue marks an
 * invoice as held by another run. The tests insert such rows directly to show that the jobs pass
 * those invoices over. In these tests a send moves a row from status 0 to 4, and a check moves it
 * from 4 to 1.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Soa.RenderProcess;

namespace Welledex.FinancialTools.Tests.Pyramid;

/// <summary>Sending and checking the queued invoices by status and row count (the worker's jobs, FormMain) and by a list of ids.</summary>
[Collection("Database")]
public class QueueJobsTests
{
    public QueueJobsTests() => PyramidProgram.Use();

    /// <summary>
    /// Inserts a lock row for one invoice into the named core queue table, with a fresh KeyLock and
    /// a UTC creation time. The table name is spliced into the SQL text, so only the two queue
    /// table names are passed in.
    /// </summary>
    private static void QueueRow(long invoiceId, string table) =>
        Db.Execute(Db.Core, $"INSERT INTO \"{table}\" (\"Id\", \"InvoiceId\", \"CreateDateTime\", \"KeyLock\") " +
                            "VALUES (gen_random_uuid(), @p0, (now() AT TIME ZONE 'UTC'), gen_random_uuid())", invoiceId);

    [Fact]
    public void SendInvoices_takes_RowCount_invoices_of_the_status_asked_that_no_one_is_sending()
    {
        // Three rows are at status 0, one of them locked below, and 1012 is at status 6, which the
        // status filter must leave out.
        Db.Queue((1011, 5, 0, null), (5005, 0, 0, null), (1010, 5, 0, null), (1012, 0, 6, "old-reference"));
        QueueRow(1010, "InvoiceSendQueue"); // being sent by another run

        // RowCount 1 over two free status 0 rows means exactly one of 1011 and 5005 is sent. Which
        // one is not fixed, so the assertion sorts the statuses.
        var sent = new SendInvoicesRenderProcessSoa().Run(new SendInvoicesInputRenderModel { Status = new() { 0 }, RowCount = 1 });

        Assert.True(sent.IsSuccess, sent.ErrorMessage);
        Assert.Single(sent.ListItems);
        Assert.Equal(new byte[] { 0, 4 }, Db.Statuses(1011, 5005).OrderBy(s => s));
        // 1010 stays at 0 because its send-queue row marks it busy, and 1012 stays at 6 because
        // status 6 was not asked for.
        Assert.Equal(new byte[] { 0, 6 }, Db.Statuses(1010, 1012));
    }

    [Fact]
    public void CheckInvoices_skips_the_invoices_another_run_is_checking()
    {
        Db.Queue((1011, 5, 0, null), (5005, 0, 0, null));
        PyramidProgram.Send(1011, "4");
        PyramidProgram.Send(5005, "0");
        // Both invoices are now at status 4, and this lock row makes 5005 look busy to the check.
        QueueRow(5005, "InvoiceCheckQueue");

        var checkedInvoices = new CheckInvoicesRenderProcessSoa().Run(new CheckInvoicesInputRenderModel { RowCount = 10 });

        Assert.True(checkedInvoices.IsSuccess, checkedInvoices.ErrorMessage);
        // 1011 is confirmed to status 1 and 5005 stays at 4, even though RowCount 10 would have
        // allowed both.
        Assert.Equal(new byte[] { 1, 4 }, Db.Statuses(1011, 5005));
    }

    [Fact]
    public void Batch_send_and_check_take_the_listed_invoices_only()
    {
        Db.Queue((1011, 5, 0, null), (5005, 0, 0, null), (1012, 0, 0, null));
        var listed = new List<string> { "1011", "5005" };

        var sent = new SendBatchInvoicesRenderProcessSoa().Run(new SendBatchInvoicesInputRenderModel { InvoiceIds = listed });
        // Statuses are read between the two calls so the effect of the send and of the check can
        // each be asserted.
        var sentStatuses = Db.Statuses(1011, 5005, 1012);
        var confirmed = new CheckBatchInvoicesRenderProcessSoa().Run(new CheckBatchInvoicesInputRenderModel { InvoiceIds = listed });

        Assert.Equal((true, 2, true, 2), (sent.IsSuccess, sent.ListItems.Count, confirmed.IsSuccess, confirmed.ListItems.Count));
        Assert.Equal(new byte[] { 4, 4, 0 }, sentStatuses);
        Assert.Equal(new byte[] { 1, 1, 0 }, Db.Statuses(1011, 5005, 1012));
    }

    [Fact]
    public void Batch_send_and_check_report_the_listed_invoice_that_fails()
    {
        // 5005 starts at status 1, and 1012 starts at status 4 with no reference; these are the
        // cases the send and the check refuse.
        Db.Queue((1011, 5, 0, null), (5005, 0, 1, "ref"), (1012, 0, 4, null));

        var sent = new SendBatchInvoicesRenderProcessSoa().Run(new SendBatchInvoicesInputRenderModel { InvoiceIds = new() { "1011", "5005" } });
        var confirmed = new CheckBatchInvoicesRenderProcessSoa().Run(new CheckBatchInvoicesInputRenderModel { InvoiceIds = new() { "1011", "1012" } });

        // The batch send fails on 5005's status and the batch check on 1012's missing reference.
        // Yet 1011, listed in both, ends at status 1, so the other listed invoices are still
        // processed.
        Assert.Equal((false, "وضعیت ردیف برای ارسال  مورد تایید نمی باشد"), (sent.IsSuccess, sent.ErrorMessage));
        Assert.Equal((false, "This Invoice Don't have reference number or uid."), (confirmed.IsSuccess, confirmed.ErrorMessage));
        Assert.Equal(1, Db.Row(1011).Status);
    }
}
