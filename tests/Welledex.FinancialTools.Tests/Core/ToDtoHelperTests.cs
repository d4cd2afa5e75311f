using Welledex.FinancialTools.Core.Poco;
using Welledex.FinancialTools.CoreInterface.Models.Tax;

namespace Welledex.FinancialTools.Tests.Core;

public class ToDtoHelperTests
{
    [Theory]
    [InlineData("2024/03/20", "1403/01/01")]
    [InlineData("2024/12/31", "1403/10/11")]
    public void ConvertStringDateToPersianDate_gives_padded_jalali_date(string date, string expected)
    {
        Assert.Equal(expected, ToDtoHelper.ConvertStringDateToPersianDate(date));
    }

    [Theory]
    [InlineData("5", "5", "فروش حسابداری")]
    [InlineData("9", "5", "فروش حسابداری")]
    [InlineData("7", "5", "فروش حسابداری")]
    [InlineData("2", "0", "برگشت حسابداری")]
    public void ToDto_of_sale_and_return_rows_sets_type_and_jalali_dates(string type, string expectedType, string expectedText)
    {
        var rows = new List<SaleAndReturnInvoiceDtoModel>
        {
            new() { InvoiceId = 7, InvoiceNo = "A-7", InvoiceType = type, InvoiceAmount = 1500m,
                    CreatedOn = "2024/03/20", InvoiceDate = "2024/12/31", Description = "d", customer = "c" },
        };

        var dto = Assert.Single(rows.ToDto());

        Assert.Equal((7L, "A-7", expectedType, expectedText, 1500m, "1403/01/01", "1403/10/11", "d", "c"),
            (dto.InvoiceId, dto.InvoiceNo, dto.InvoiceType, dto.InvoiceTypeStr, dto.InvoiceAmount, dto.CreatedOn, dto.InvoiceDate, dto.Description, dto.customer));
    }
}
