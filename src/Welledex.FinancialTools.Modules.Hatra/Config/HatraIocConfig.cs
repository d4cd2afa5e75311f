using Welledex.FinancialTools.BusinessInterface.Interfaces;
using Welledex.FinancialTools.BusinessRepository;
using Welledex.FinancialTools.BusinessRepository.Interfaces;
using Welledex.FinancialTools.CoreInterface.Interfaces;
using Welledex.FinancialTools.Modules.Hatra.DbContext;
using Welledex.FinancialTools.Modules.Hatra.RenderProcess;
using Welledex.FinancialTools.Modules.Hatra.Services;
using Welledex.FinancialTools.Modules.HatraInterface.Interfaces;

namespace Welledex.FinancialTools.Modules.Hatra.Config;

/// <summary>
/// Registers the Hatra module's services and keeps the container for later lookups through
/// IocConfig.
/// </summary>
public class HatraIocConfig
{
    public const string ProgramName = "Hatra";

    public static IWelledexCmsFactoryIocConfig IocConfig { get; private set; }

    public static void Register(IWelledexCmsFactoryIocConfig ioc)
    {
        IocConfig = ioc;
        // The unit of work and content services are registered without a key.
        ioc.UseClass<IMsSqlUnitOfWork<HatraDbContext>, MsSqlUnitOfWork<HatraDbContext>>();
        ioc.UseClass<IInvoiceContentService, InvoiceContentService>();
        ioc.UseClass<IProductContentService, ProductContentService>();

        // Render processes are keyed by ProgramName, so they are resolved by the name "Hatra"
        // rather than by interface alone.
        ioc.UseClass<ICheckInvoiceRenderProcess, CheckInvoiceRenderProcess>(ProgramName);
        ioc.UseClass<ICheckInvoicesRenderProcess, CheckInvoicesRenderProcess>(ProgramName);
        ioc.UseClass<IGetEconomicCodeInformationRenderProcess, GetEconomicCodeInformationRenderProcess>(ProgramName);
        ioc.UseClass<IGetFiscalInformationRenderProcess, GetFiscalInformationRenderProcess>(ProgramName);
        ioc.UseClass<IGetServerInformationRenderProcess, GetServerInformationRenderProcess>(ProgramName);
        ioc.UseClass<IGetTokenRenderProcess, GetTokenRenderProcess>(ProgramName);
        ioc.UseClass<IInquiryByReferenceIdRenderProcess, InquiryByReferenceIdRenderProcess>(ProgramName);
        ioc.UseClass<IInquiryByTimeRangeRenderProcess, InquiryByTimeRangeRenderProcess>(ProgramName);
        ioc.UseClass<IInquiryByTimeRenderProcess, InquiryByTimeRenderProcess>(ProgramName);
        ioc.UseClass<IInquiryByUidRenderProcess, InquiryByUidRenderProcess>(ProgramName);
    }
}
