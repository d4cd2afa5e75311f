/*
 * Turns stored STI transactions into invoice-list render models. It copies the IDs and codes
 * across and adds a fixed display label for each numeric status and type code.
 */
using System.Collections.Generic;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.PyramidInterface.Entities;

namespace Welledex.FinancialTools.Modules.Pyramid.Poco;

public static class ToDtoHelper
{
    /// <summary>
    /// Extension method that builds a new list in the same order as the input, with one output item
    /// per transaction, and does not change the input. A null list throws when the loop reads it.
    /// </summary>
    public static List<GetAllInvoicesOutputRenderModel> ToDto(this List<STITransaction> model)
    {
        var result = new List<GetAllInvoicesOutputRenderModel>();
        foreach (var item in model)
        {
            result.Add(new GetAllInvoicesOutputRenderModel
            {
                InvoiceId = item.InvoiceId,
                InvoiceNo = item.InvoiceNo,
                Status = item.Status,
                StatusStr = item.Status == 0 ? "ارسال نشده" :
                    item.Status == 1 ? "با موفقیت ارسال و تایید شده" :
                    item.Status == 2 ? "خطا در ارسال" :
                    item.Status == 3 ? "خطا در ارسال - قطع اینترنت" :
                    item.Status == 4 ? "ارسال موفق در صف تایید" :
                    item.Status == 5 ? "خطا در تایید صورتحساب" :
                    item.Status == 6 ? "صف ارسال مجدد با شماره قبلی" :
                    item.Status == 7 ? "تایم اوت در ارسال مجدد" :
                    item.Status == 8 ? "تایم اوت در تایید صورتحساب" :
                    item.Status == 20 ? "مشکل در واکشی از پیرامید" : 
                    item.Status == 21 ? "خطای فنی" : "",
                Type = item.Type,
                TypeStr = item.Type == 5 ? "فروش" :
                    item.Type == 6 ? "برگشت از فروش" :
                    item.Type == 9 ? "عمده فروشی" :
                    item.Type == 0 ? "فروش داروخانه" :
                    item.Type == 1 ? "برگشت داروخانه" :
                    "",
                TaxId = item.TaxId,
            });
        }

        return result;
    }
}
