/*
 * Calls the Soa render-process facades after the configured program name is switched to Hatra, to
 * check that inquiries and taxpayer information answer through the Hatra classes. The constructor
 * and Dispose both call PyramidProgram.Use, so each test starts from the Pyramid settings and the
 * Hatra name does not carry over to the next test. The invoice is sent under Pyramid before the
 * switch; only the calls that follow run as Hatra.
 */
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Hatra.Config;
using Welledex.FinancialTools.Soa.RenderProcess;
using Welledex.FinancialTools.Tests.Pyramid;

namespace Welledex.FinancialTools.Tests.Hatra;

/// <summary>The Soa facades with ProgramName "Hatra": they answer from the Hatra classes, which list every inquiry answer.</summary>
[Collection("Database")]
public class HatraJobsTests : IDisposable
{
    public HatraJobsTests() => PyramidProgram.Use();

    public void Dispose() => PyramidProgram.Use();

    private static void UseHatra() => PyramidProgram.Cms.AppSettings.FinancialProgram.ProgramName = HatraIocConfig.ProgramName;

    [Fact]
    public void Inquiries_answer_the_sent_invoice_through_the_Hatra_classes()
    {
        // Invoice 1011 is sent while the program is still Pyramid, giving a row whose ResultId
        // (the uid) and ResultInvoiceNo (the reference number) the inquiries then look up.
        Db.Queue((1011, 5, 0, null));
        var row = PyramidProgram.Send(1011, "4");
        var today = Loopback.Jalali(DateTime.Now);
        UseHatra();

        var byUid = new InquiryByUidRenderProcessSoa().Run(new InquiryByUidInputRenderModel { Uid = row.ResultId!, MemoryId = PyramidProgram.MemoryId });
        var byReference = new InquiryByReferenceIdRenderProcessSoa().Run(new InquiryByReferenceIdInputRenderModel { ReferenceNumbers = new() { row.ResultInvoiceNo! } });
        var byTime = new InquiryByTimeRenderProcessSoa().Run(new InquiryByTimeInputRenderModel { SearchDate = today });
        // Today's Jalali date serves both as the single search date and as both ends of the range.
        var byRange = new InquiryByTimeRangeRenderProcessSoa().Run(new InquiryByTimeRangeInputRenderModel { SearchDateStart = today, SearchDateEnd = today });

        // The uid inquiry must return the reference number and the reference inquiry must return
        // the uid, each as a single SUCCESS item. The time inquiries may list other invoices as
        // well, so they only need to contain this one.
        Assert.Equal(("SUCCESS", row.ResultInvoiceNo), (Assert.Single(byUid.ListItems).Status, byUid.ListItems[0].ReferenceNumber));
        Assert.Equal(("SUCCESS", row.ResultId), (Assert.Single(byReference.ListItems).Status, byReference.ListItems[0].Uid));
        Assert.Contains(byTime.ListItems, i => i.ReferenceNumber == row.ResultInvoiceNo);
        Assert.Contains(byRange.ListItems, i => i.ReferenceNumber == row.ResultInvoiceNo);
    }

    [Fact]
    public void Taxpayer_information_answers_through_the_Hatra_classes()
    {
        UseHatra();
        var program = PyramidProgram.Cms.AppSettings.FinancialProgram;

        var server = new GetServerInformationRenderProcessSoa().Run(new GetServerInformationInputRenderModel());
        var token = new GetTokenRenderProcessSoa().Run(new GetTokenInputRenderModel());
        var fiscal = new GetFiscalInformationRenderProcessSoa().Run(new GetFiscalInformationInputRenderModel { MemoryId = program.TaxMemoryId });
        var economicCode = new GetEconomicCodeInformationRenderProcessSoa().Run(new GetEconomicCodeInformationInputRenderModel { EconomicCode = "10101234567" });

        // All four calls are checked in one assertion whose message joins their error messages, so
        // a failure shows which call broke.
        Assert.True(server.IsSuccess && token.IsSuccess && fiscal.IsSuccess && economicCode.IsSuccess,
            string.Join(" | ", server.ErrorMessage, token.ErrorMessage, fiscal.ErrorMessage, economicCode.ErrorMessage));
        Assert.Single(server.Item.PublicKeys);
        Assert.False(string.IsNullOrEmpty(token.Item.Token));
        // The fiscal information for the configured memory id is expected to carry the same
        // economic code that the economic-code inquiry asks about.
        Assert.Equal("10101234567", fiscal.Item.EconomicCode);
        Assert.False(string.IsNullOrEmpty(economicCode.Item.NameTrade));
    }
}
