/*
 * Runs one generic set of tests against the send queue service and the check queue service, and
 * tests the send history service on its own, all against the Core database. Each helper resolves a
 * new service from the container and disposes it before returning, so each step sees only what
 * earlier steps saved. Queue rows and service calls go through dynamic, so a member name that does
 * not exist fails only when the test runs, not at compile time.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Welledex.FinancialTools.Core.Interfaces;
using Welledex.FinancialTools.CoreInterface.Entities;
using Welledex.FinancialTools.CoreInterface.Models;
using Welledex.FinancialTools.Tests.Core;

namespace Welledex.FinancialTools.Tests.Data;

/// <summary>
/// The send and check queues have the same jobs (and the same columns) but separate code and expiry times.
/// Rows use random invoice ids, so the tests do not depend on what other tests left in the tables.
/// </summary>
public abstract class QueueServiceTests<TRow, TService> where TRow : class, new() where TService : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so the connection strings are handed over before
    /// any service in that test is resolved.
    /// </summary>
    protected QueueServiceTests() => DatabaseCollection.UseDatabases();

    /// <summary>
    /// This is the age in minutes past which DeleteExpired should remove a row; each subclass sets
    /// it to match its own queue.
    /// </summary>
    protected abstract int ExpiryMinutes { get; }

    // The services share their method names but no interface: they are called through dynamic.
    private static TService Open() => CoreContainer.Get<TService>();

    /// <summary>
    /// The upper bound is exclusive, so ids fall in [2^50, 2^60).
    /// </summary>
    private static long NewInvoiceId() => Random.Shared.NextInt64(1L << 50, 1L << 60);

    /// <summary>
    /// Sets only the invoice id, the key lock and the creation time. ageMinutes backdates the
    /// creation time: for example, 31 gives a row created 31 minutes ago, which lies past the send
    /// queue's 30-minute expiry.
    /// </summary>
    private static TRow Row(long invoiceId, Guid keyLock, int ageMinutes = 0)
    {
        dynamic row = new TRow();
        row.InvoiceId = invoiceId;
        row.KeyLock = keyLock;
        row.CreateDateTime = DateTime.UtcNow.AddMinutes(-ageMinutes);
        return row;
    }

    private static long InvoiceIdOf(TRow row) => ((dynamic)row).InvoiceId;

    private static void Queue(TRow row)
    {
        using var service = Open();
        ErrorExceptionResult result = ((dynamic)service).Add(row);
        Assert.True(result.IsSuccess, result.ErrorMessage);
    }

    private static long Count(params long[]? invoiceIds)
    {
        // A null array means no filter, so GetCount counts the whole table. Otherwise the filter
        // keeps the rows whose InvoiceId is in the list, read through EF.Property because TRow is
        // only known to be a class.
        Expression<Func<IQueryable<TRow>, IQueryable<TRow>>>? filter = null;
        var ids = invoiceIds?.ToList(); // a list: C# 14 binds array.Contains to a span overload EF Core 3.1 cannot read
        if (ids != null) filter = q => q.Where(r => ids.Contains(EF.Property<long>(r, "InvoiceId")));
        using var service = Open();
        ErrorExceptionResult result = ((dynamic)service).GetCount(filter);
        Assert.True(result.IsSuccess, result.ErrorMessage);
        return result.TotalRowCount;
    }

    [Fact]
    public void Add_of_a_list_keeps_queued_invoices_out_and_returns_the_rows_of_its_key_lock()
    {
        long queued = NewInvoiceId(), b = NewInvoiceId(), c = NewInvoiceId();
        Queue(Row(queued, Guid.NewGuid()));
        var keyLock = Guid.NewGuid();

        ErrorExceptionResult<TRow> result;
        using (var service = Open())
            result = ((dynamic)service).Add(new List<TRow> { Row(queued, keyLock), Row(b, keyLock), Row(c, keyLock) }, keyLock);

        Assert.True(result.IsSuccess, result.ErrorMessage);
        // Both sides are sorted because the order of the returned rows is not part of the
        // contract. The invoice already queued under another key lock must be left out, so only b
        // and c come back and the queued invoice keeps exactly one row.
        Assert.Equal(new[] { b, c }.OrderBy(x => x), result.ListItems.Select(InvoiceIdOf).OrderBy(x => x));
        Assert.Equal(1, Count(queued));
    }

    [Fact]
    public void DeleteInvoiceId_and_DeleteId_remove_only_their_row_and_then_answer_not_found()
    {
        long invoiceId = NewInvoiceId(), byId = NewInvoiceId(), other = NewInvoiceId();
        Queue(Row(invoiceId, Guid.NewGuid()));
        var row = Row(byId, Guid.NewGuid());
        Queue(row);
        Queue(Row(other, Guid.NewGuid()));

        using (var service = Open())
        {
            Assert.True(((dynamic)service).DeleteInvoiceId(invoiceId).IsSuccess);
            // row.Id is read after Queue, so Add is expected to write the database id back into
            // the same object.
            Assert.True(((dynamic)service).DeleteId(((dynamic)row).Id).IsSuccess);
        }
        Assert.Equal((0L, 0L, 1L), (Count(invoiceId), Count(byId), Count(other)));

        using (var service = Open())
        {
            // Deleting the same row a second time is expected to fail with "Not Find" rather than
            // succeed silently.
            ErrorExceptionResult again = ((dynamic)service).DeleteInvoiceId(invoiceId);
            Assert.Equal((false, "Not Find"), (again.IsSuccess, again.ErrorMessage));
            again = ((dynamic)service).DeleteId(((dynamic)row).Id);
            Assert.Equal((false, "Not Find"), (again.IsSuccess, again.ErrorMessage));
        }
    }

    [Fact]
    public void DeleteExpired_removes_only_rows_older_than_the_queue_expiry()
    {
        long expired = NewInvoiceId(), young = NewInvoiceId();
        // The rows sit one minute either side of the expiry (31 and 29 minutes old for the send
        // queue), which keeps the result clear of the exact boundary and of the seconds the test
        // itself takes.
        Queue(Row(expired, Guid.NewGuid(), ExpiryMinutes + 1));
        Queue(Row(young, Guid.NewGuid(), ExpiryMinutes - 1));

        using (var service = Open())
            ((dynamic)service).DeleteExpired();

        Assert.Equal((0L, 1L), (Count(expired), Count(young)));
    }

    [Fact]
    public void GetCount_counts_all_rows_without_a_filter_and_the_matching_rows_with_one()
    {
        long a = NewInvoiceId(), b = NewInvoiceId();
        // The count is taken before adding because rows from earlier tests may be in the table.
        // The Database collection runs these tests one at a time, so no other test adds rows in
        // between.
        var before = Count(null);

        Queue(Row(a, Guid.NewGuid()));
        Queue(Row(b, Guid.NewGuid()));

        Assert.Equal(before + 2, Count(null));
        Assert.Equal(1, Count(a));
    }
}

/// <summary>
/// Both queue test classes share the Database collection and the same tables. They differ only in
/// the expiry, which is 30 minutes for the send queue and 10 for the check queue.
/// </summary>
[Collection("Database")]
public class CoreInvoiceSendQueueServiceTests : QueueServiceTests<InvoiceSendQueue, ICoreInvoiceSendQueueService>
{
    protected override int ExpiryMinutes => 30;
}

[Collection("Database")]
public class CoreInvoiceCheckQueueServiceTests : QueueServiceTests<InvoiceCheckQueue, ICoreInvoiceCheckQueueService>
{
    protected override int ExpiryMinutes => 10;
}

[Collection("Database")]
public class CoreInvoiceSendHistoryServiceTests
{
    public CoreInvoiceSendHistoryServiceTests() => DatabaseCollection.UseDatabases();

    private static ICoreInvoiceSendHistoryService Open() => CoreContainer.Get<ICoreInvoiceSendHistoryService>();

    /// <summary>
    /// Uses a random invoice id, uid and reference number, so each lookup can match only this row.
    /// Status starts at 4, so the edit test can see it change to 5.
    /// </summary>
    private static InvoiceSendHistory Added()
    {
        var row = new InvoiceSendHistory
        {
            InvoiceId = Random.Shared.NextInt64(1L << 50, 1L << 60), Uid = Guid.NewGuid().ToString(),
            ReferenceNumber = Guid.NewGuid().ToString(), InvoiceJson = "{}", Status = 4, Type = 1
        };
        using var service = Open();
        var result = service.Add(row);
        Assert.True(result.IsSuccess, result.ErrorMessage);
        return row;
    }

    [Fact]
    public void Added_row_is_found_by_invoice_id_reference_number_and_uid()
    {
        var row = Added();

        using var service = Open();
        // All three lookups must return the row that Add saved, compared by the Id that Add filled
        // in.
        foreach (var found in new[] { service.GetOneByInvoiceId(row.InvoiceId), service.GetOneByReferenceNumber(row.ReferenceNumber!), service.GetOneByUid(row.Uid!) })
        {
            Assert.True(found.IsSuccess, found.ErrorMessage);
            Assert.Equal(row.Id, found.Item.Id);
        }
    }

    [Fact]
    public void Edit_saves_the_result_and_the_errors()
    {
        var edited = Added(); // a model the editing service does not track
        using (var service = Open())
        {
            edited.ResultJson = "{\"success\":false}";
            edited.ErrorsJson = "[{\"code\":\"E1\"}]";
            edited.Status = 5;
            // The result must already carry the new status before anything is read back.
            var result = service.Edit(edited);
            Assert.Equal((true, edited.Id, (byte)5), (result.IsSuccess, result.Item.Id, result.Item.Status));
        }

        // A fresh service reads the row back, so the check sees what was saved to the database
        // rather than what the editing service holds in memory.
        using (var service = Open())
        {
            var saved = service.GetOneByInvoiceId(edited.InvoiceId).Item;
            Assert.Equal(("{\"success\":false}", "[{\"code\":\"E1\"}]", (byte)5), (saved.ResultJson, saved.ErrorsJson, saved.Status));
        }
    }

    [Fact]
    public void Unknown_rows_answer_not_found()
    {
        var unknown = Guid.NewGuid().ToString();
        using var service = Open();
        // 1L << 61 lies above the range that Added draws invoice ids from, so no row made by these
        // tests has it.
        foreach (var result in new[] { service.GetOneByInvoiceId(1L << 61), service.GetOneByReferenceNumber(unknown), service.GetOneByUid(unknown) })
            Assert.Equal((false, "Not Find"), (result.IsSuccess, result.ErrorMessage));

        // A new model keeps the default Id, which is expected to match no row, so Edit reports
        // "item Not Find".
        var edit = service.Edit(new InvoiceSendHistory { InvoiceJson = "{}" });
        Assert.Equal((false, "item Not Find"), (edit.IsSuccess, edit.ErrorMessage));
    }
}
