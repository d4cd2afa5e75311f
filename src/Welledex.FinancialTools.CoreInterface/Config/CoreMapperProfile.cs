/*
 * Profile that maps IDataRecord rows to the invoice header, body and payment DTOs, calling the
 * base CreateMap directly instead of the helper methods.
 */
using System.Data;
using Welledex.FinancialTools.CoreInterface.Models.Tax;

namespace Welledex.FinancialTools.CoreInterface.Config;

public class CoreMapperProfile : AutoMapperConfigProfile
{
    public CoreMapperProfile()
    {
        CreateMap<IDataRecord, InvoiceBodyDtoModel>();
        CreateMap<IDataRecord, InvoiceHeaderDtoModel>();
        CreateMap<IDataRecord, InvoicePaymentDtoModel>();
    }
}
