/*
 * Checks that ToDto copies a sale-or-return row field by field, and keeps type "5" while mapping
 * "2" to "0", each with its Persian label. It also checks that Gregorian dates become Jalali ones:
 * 2024/03/20 becomes 1403/01/01 and 2024/12/31 becomes 1403/10/11.
 */
using Welledex.FinancialTools.Core.Poco;
using Welledex.FinancialTools.CoreInterface.Models.Tax;

namespace Welledex.FinancialTools.Tests.Core;

public class ToDtoHelperTests
{
    [Theory]
    [InlineData("5", "5", "فروش حسابداری")]
    [InlineData("2", "0", "برگشت حسابداری")]
    public void ToDto_of_sale_and_return_rows_sets_type_and_jalali_dates(string type, string expectedType, string expectedText)
    {
        var rows = new List<SaleAndReturnInvoiceDtoModel>
        {
            new() { InvoiceId = 7, InvoiceNo = "A-7", InvoiceType = type, InvoiceAmount = 1500m, CreatedOn = "2024/03/20", InvoiceDate = "2024/12/31",
                    Description = "d", customer = "c", warehouse = "w", store_code = "s" },
        };

        // Assert.Single also checks that one input row yields exactly one DTO.
        var dto = Assert.Single(rows.ToDto());

        Assert.Equal((7L, "A-7", expectedType, expectedText, 1500m, "1403/01/01", "1403/10/11", "d"),
            (dto.InvoiceId, dto.InvoiceNo, dto.InvoiceType, dto.InvoiceTypeStr, dto.InvoiceAmount, dto.CreatedOn, dto.InvoiceDate, dto.Description));
        Assert.Equal(("c", "w", "s"), (dto.customer, dto.warehouse, dto.store_code));
    }
}
