/*
 * Exercises the Pyramid invoice list processes against the test databases. It covers the
 * Jalali-date search over Pyramid's invoices, queueing rows picked from that search into
 * STITransactions, listing and counting queued rows by status, reading one queued invoice's
 * header, and storing the base settings. Each test rebuilds the queue through Db.Queue, which
 * first empties STITransactions and the core send and check queues. The tests therefore hold only
 * when run one at a time, as the Database collection arranges. The constructor points the
 * configured program back at Pyramid and the shared tax API server before every test.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.CoreInterface.RenderModels.Tax;
using Welledex.FinancialTools.Modules.Pyramid.RenderProcess;
using Welledex.FinancialTools.Soa.RenderProcess;

namespace Welledex.FinancialTools.Tests.Pyramid;

/// <summary>FrmSaleAndReturnInvoices' search and queueing, the invoice lists, one invoice read from Pyramid, base settings.</summary>
[Collection("Database")]
public class InvoiceListTests
{
    public InvoiceListTests() => PyramidProgram.Use();

    /// <summary>
    /// Runs the date search and fails the test with the process's own error message when it does
    /// not succeed, so callers get the result list directly. Dates are Jalali strings such as
    /// "1403/02/01", and type picks which kind of invoice is listed.
    /// </summary>
    private static List<GetSaleAndReturnInvoicesOutputRenderModel> Search(string from, string to, int type)
    {
        var found = new GetSaleAndReturnInvoicesRenderProcess().Run(new GetSaleAndReturnInvoicesInputRenderModel { FromDate = from, ToDate = to, Type = type });
        Assert.True(found.IsSuccess, found.ErrorMessage);
        return found.Item;
    }

    [Fact]
    public void GetSaleAndReturnInvoices_lists_the_kind_asked_for_in_the_Jalali_date_range()
    {
        // Type 0: sales and their returns; 1004 (wholesale) lies in the range too, 1011/1012 are dated today.
        var found = Search("1403/02/01", "1403/02/31", 0);

        // Order matters: the search must return 1001, 1002 and 1003 in this order, and 1004 must
        // be absent even though its date fits, because its kind was not asked for.
        Assert.Equal(new long[] { 1001, 1002, 1003 }, found.Select(i => i.InvoiceId));
        // InvoiceType comes back as text: 1001 and 1002 carry "5" and 1003 carries "0", so type 0
        // takes in more than one stored kind.
        Assert.Equal(new[] { "5", "5", "0" }, found.Select(i => i.InvoiceType));
        Assert.Equal(("1403/02/01", 4_400_000m), (found[0].InvoiceDate, found[0].InvoiceAmount));
    }

    [Theory]
    [InlineData("", "1403/02/31", "FromDate Is Null")]
    [InlineData("1403/02/01", "", "ToDate Is Null")]
    public void GetSaleAndReturnInvoices_needs_both_dates(string from, string to, string message)
    {
        var found = new GetSaleAndReturnInvoicesRenderProcess().Run(new GetSaleAndReturnInvoicesInputRenderModel { FromDate = from, ToDate = to });

        // An empty FromDate and an empty ToDate each fail with their own message. Type is left at
        // its default here.
        Assert.Equal((false, message), (found.IsSuccess, found.ErrorMessage));
    }

    [Fact]
    public void CreateSTITransactions_queues_the_rows_chosen_in_the_search_as_not_sent()
    {
        // Called with no rows, Queue only empties the queue tables, so any rows found afterwards
        // were inserted by the process under test.
        Db.Queue();
        var chosen = Search("1403/02/01", "1403/02/31", 0).Where(i => i.InvoiceId is 1001 or 1003).ToList();

        // Only 1001 and 1003 are passed in. The asserts below expect each row to keep its search
        // InvoiceType as Type and to start at status 0, and expect 1002 to get no row at all.
        var queued = new CreateSTITransactionsRenderProcess().Run(new CreateSTITransactionsRenderInputModel { Invoices = chosen });

        Assert.True(queued.IsSuccess && queued.Item.IsSuccessful, queued.ErrorMessage);
        // Db.Row asserts exactly one row per invoice, so a duplicated insert would also fail here.
        Assert.Equal(((short)5, (byte)0), (Db.Row(1001).Type, Db.Row(1001).Status));
        Assert.Equal(((short)0, (byte)0), (Db.Row(1003).Type, Db.Row(1003).Status));
        Assert.Empty(Db.Query(Db.Pyramid, "SELECT 1 FROM \"STITransactions\" WHERE \"InvoiceId\" = 1002"));
    }

    [Fact]
    public void GetAllInvoices_lists_the_queued_invoices_of_a_status_with_their_names()
    {
        // 1011 sits at status 0 and 5005 at status 4 with a reference; only 1011 may come back
        // when Status 0 is asked for.
        Db.Queue((1011, 5, 0, null), (5005, 0, 4, "R"));

        var all = new GetAllInvoicesRenderProcess().Run(new GetAllInvoicesInputRenderModel
        {
            Status = 0, FromDate = DateTime.Now.AddDays(-1), ToDate = DateTime.Now.AddDays(1)
        });

        Assert.True(all.IsSuccess, all.ErrorMessage);
        var invoice = Assert.Single(all.Item);
        // StatusStr and TypeStr are the Persian names the program gives status 0 and type 5.
        Assert.Equal((1011L, "ارسال نشده", "فروش"), (invoice.InvoiceId, invoice.StatusStr, invoice.TypeStr));
        // Without FromDate and ToDate the list still finds 1011, so the date bounds narrow the
        // result only when they are given.
        var undated = new GetAllInvoicesRenderProcess().Run(new GetAllInvoicesInputRenderModel { Status = 0 });
        Assert.Equal(1011L, Assert.Single(undated.Item).InvoiceId);
    }

    [Fact]
    public void InvoiceGetAllDb_counts_the_invoices_not_sent()
    {
        // Two rows are at status 0 and one at status 4, and the expected count is 2, so only
        // status 0 rows are counted.
        Db.Queue((1011, 5, 0, null), (1012, 0, 0, null), (5005, 0, 4, "R"));

        var count = new InvoiceGetAllDbRenderProcess().Run(new InvoiceGetAllDbInputRenderModel());

        Assert.Equal(2, count.TotalRowCount);
    }

    [Fact]
    public void InvoiceGetOneDb_reads_the_header_of_a_queued_invoice_from_Pyramid()
    {
        Db.Queue((1011, 4, 0, null));

        var invoice = new InvoiceGetOneDbRenderProcessSoa().Run(new InvoiceGetOneDbInputRenderModel { InvoiceNumber = "1011", Type = "4" });

        Assert.True(invoice.IsSuccess, invoice.ErrorMessage);
        // Inno is the invoice number padded with zeros to ten digits, so 1011 becomes
        // "0000001011". Tins and Tadis come from the Pyramid test data for that invoice.
        Assert.Equal(("0000001011", "14003778990", (decimal?)5_250_000), (invoice.Item.Header.Inno, invoice.Item.Header.Tins, invoice.Item.Header.Tadis));
    }

    [Fact]
    public void InvoiceGetOneDb_of_an_invoice_not_queued_answers_Not_Find()
    {
        // The queue is left empty, so 999999 has no row and the read fails with "Not Find".
        Db.Queue();

        var invoice = new InvoiceGetOneDbRenderProcessSoa().Run(new InvoiceGetOneDbInputRenderModel { InvoiceNumber = "999999", Type = "4" });

        Assert.Equal((false, "Not Find"), (invoice.IsSuccess, invoice.ErrorMessage));
    }

    [Fact]
    public void SetBaseInfoSettings_stores_and_replaces_what_GetBaseInfoSettings_reads()
    {
        // Deleting the three settings first makes the first Set an insert and the second one a
        // replace, whatever an earlier run left behind.
        Db.Execute(Db.Pyramid, "DELETE FROM \"GeneralSettings\" WHERE \"Name\" IN ('BaseUrl', 'MemoryId', 'PrivateKey')");
        // There are two rounds of Set, and the read must see only the second round's values, so a
        // later Set overwrites the earlier one.
        foreach (var (url, memoryId) in new[] { ("http://first/", "AAAAAA"), ("http://second/", "BBBBBB") })
        {
            var set = new SetBaseInfoSettingsRenderProcess().Run(new SetBaseInfoSettingsInputRenderModel { BaseUrl = url, MemoryId = memoryId, PrivateKey = "key-" + memoryId });
            Assert.True(set.IsSuccess && set.Item.IsSuccessful, set.ErrorMessage);
        }

        var read = new GetBaseInfoSettingsRenderProcess().Run(new GetBaseInfoSettingsInputRenderModel());

        Assert.True(read.IsSuccess, read.ErrorMessage);
        Assert.Equal(("http://second/", "BBBBBB", "key-BBBBBB"), (read.Item.BaseUrl, read.Item.MemoryId, read.Item.PrivateKey));
    }
}
