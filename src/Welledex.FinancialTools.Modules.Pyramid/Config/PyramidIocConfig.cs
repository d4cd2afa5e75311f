using Welledex.FinancialTools.BusinessInterface.Interfaces;
using Welledex.FinancialTools.BusinessRepository;
using Welledex.FinancialTools.BusinessRepository.Interfaces;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.Modules.Pyramid.DbContext;
using Welledex.FinancialTools.Modules.Pyramid.RenderProcess;
using Welledex.FinancialTools.Modules.Pyramid.Services;
using Welledex.FinancialTools.Modules.PyramidInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Pyramid.Config;

/// <summary>
/// Registration entry point for the Pyramid module. Its services and render processes read
/// dependencies through the static IocConfig.
/// </summary>
public class PyramidIocConfig
{
    public const string ProgramName = "Pyramid";

    public static IWelledexCmsFactoryIocConfig IocConfig { get; private set; }

    /// <summary>
    /// Must run before any Pyramid service or render process is created, because they read
    /// IocConfig statically and it is null until then.
    /// </summary>
    public static void Register(IWelledexCmsFactoryIocConfig ioc)
    {
        // Assigned before the registrations, so IocConfig is already set even if a registration
        // below throws.
        IocConfig = ioc;
        ioc.UseClass<IMsSqlUnitOfWork<PyramidDbContext>, MsSqlUnitOfWork<PyramidDbContext>>();
        ioc.UseClass<ISTITransactionService, STITransactionService>();
        ioc.UseClass<IGeneralSettingService, GeneralSettingService>();

        // Render processes are registered under the ProgramName key, so a lookup must pass
        // "Pyramid" to get these implementations. The three services above are registered without
        // a key.
        ioc.UseClass<ICheckBatchInvoicesRenderProcess, CheckBatchInvoicesRenderProcess>(ProgramName);
        ioc.UseClass<ICheckInvoiceRenderProcess, CheckInvoiceRenderProcess>(ProgramName);
        ioc.UseClass<ICheckInvoicesRenderProcess, CheckInvoicesRenderProcess>(ProgramName);
        ioc.UseClass<ICreateSTITransactionsRenderProcess, CreateSTITransactionsRenderProcess>(ProgramName);
        ioc.UseClass<IGetAllInvoicesRenderProcess, GetAllInvoicesRenderProcess>(ProgramName);
        ioc.UseClass<IGetBaseInfoSettingsRenderProcess, GetBaseInfoSettingsRenderProcess>(ProgramName);
        ioc.UseClass<IGetEconomicCodeInformationRenderProcess, GetEconomicCodeInformationRenderProcess>(ProgramName);
        ioc.UseClass<IGetFiscalInformationRenderProcess, GetFiscalInformationRenderProcess>(ProgramName);
        ioc.UseClass<IGetSaleAndReturnInvoicesRenderProcess, GetSaleAndReturnInvoicesRenderProcess>(ProgramName);
        ioc.UseClass<IGetServerInformationRenderProcess, GetServerInformationRenderProcess>(ProgramName);
        ioc.UseClass<IGetTokenRenderProcess, GetTokenRenderProcess>(ProgramName);
        ioc.UseClass<IInquiryByReferenceIdRenderProcess, InquiryByReferenceIdRenderProcess>(ProgramName);
        ioc.UseClass<IInquiryByTimeRangeRenderProcess, InquiryByTimeRangeRenderProcess>(ProgramName);
        ioc.UseClass<IInquiryByTimeRenderProcess, InquiryByTimeRenderProcess>(ProgramName);
        ioc.UseClass<IInquiryByUidRenderProcess, InquiryByUidRenderProcess>(ProgramName);
        ioc.UseClass<IInvoiceGetAllDbRenderProcess, InvoiceGetAllDbRenderProcess>(ProgramName);
        ioc.UseClass<IInvoiceGetOneDbRenderProcess, InvoiceGetOneDbRenderProcess>(ProgramName);
        ioc.UseClass<ISendBatchInvoicesRenderProcess, SendBatchInvoicesRenderProcess>(ProgramName);
        ioc.UseClass<ISendInvalidationInvoicesRenderProcess, SendInvalidationInvoicesRenderProcess>(ProgramName);
        ioc.UseClass<ISendInvoiceRenderProcess, SendInvoiceRenderProcess>(ProgramName);
        ioc.UseClass<ISendInvoicesRenderProcess, SendInvoicesRenderProcess>(ProgramName);
        ioc.UseClass<ISetBaseInfoSettingsRenderProcess, SetBaseInfoSettingsRenderProcess>(ProgramName);
    }
}
