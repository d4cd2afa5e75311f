/*
 * Converts the app's tax-invoice models into the TaxCollectData library's DTOs and into render
 * models through extension methods that copy fields one by one. Only the header conversion
 * rebuilds values: it passes both of its Unix timestamps through DateTimeHelper and back. The
 * payment conversion turns empty strings into null. The sale/return conversion folds invoice type
 * codes into two groups and rewrites its dates as Persian-calendar strings via
 * ConvertStringDateToPersianDate. The methods share no state and can be called in any order.
 */
using Welledex.FinancialTools.Core.Helper;
using Welledex.FinancialTools.CoreInterface.Models.Tax;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using TaxCollectData.Library.Dto.Content;

namespace Welledex.FinancialTools.Core.Poco
{
    public static class ToDtoHelper
    {
        /// <summary>
        /// Builds the header DTO. A null model gives a header whose Indatim is the current local
        /// time and whose other fields come from a new, default InvoiceHeaderDtoModel.
        /// </summary>
        public static InvoiceHeaderDto ToDto(this InvoiceHeaderDtoModel model)
        {
            // The null test has to come before the next line replaces model, or the current-time
            // fallback would never be taken.
            var dt = model is null ? DateTime.Now.ToLocalTime() : DateTimeHelper.UnixTimestampToDateTime(model.Indatim);
            model ??= new InvoiceHeaderDtoModel();
            // Indati2m goes through UnixTimestampToDateTime and back instead of being copied, so
            // the DTO holds whatever DateTimeHelper's round trip yields. On a null model this uses
            // the default model's Indati2m.
            long unixTimestamp  = DateTimeHelper.DateTimeToUnixTimestamp(DateTimeHelper.UnixTimestampToDateTime(model.Indati2m));
            long indatim        = DateTimeHelper.DateTimeToUnixTimestamp(dt);
            return new InvoiceHeaderDto
            {
                Bbc = model.Bbc,
                Bid = model.Bid,
                Billid = model.Billid,
                Bpc = model.Bpc,
                Bpn = model.Bpn,
                Cap = model.Cap,
                Cdcd = model.Cdcd,
                Cdcn = model.Cdcn,
                Crn = model.Crn,
                Ft = model.Ft,
                Indati2m = unixTimestamp,
                Indatim = indatim,
                Inno = model.Inno,
                Inp = model.Inp,
                Insp = model.Insp,
                Ins = model.Ins,
                Inty = model.Inty,
                Irtaxid = model.Irtaxid,
                Sbc = model.Sbc,
                Scc = model.Scc,
                Scln = model.Scln,
                Setm = model.Setm,
                Tadis = model.Tadis,
                Tax17 = model.Tax17,
                Taxid = model.Taxid,
                Tbill = model.Tbill,
                Tdis = model.Tdis,
                Tinb = model.Tinb,
                Tins = model.Tins,
                Tob = model.Tob,
                Tocv = model.Tocv,
                Todam = model.Todam,
                Tonw = model.Tonw,
                Torv = model.Torv,
                Tprdis = model.Tprdis,
                Tvam = model.Tvam,
                Tvop = model.Tvop,
            };

        }
        /// <summary>
        /// Copies each body item field for field, keeping list order. An empty list gives an empty
        /// list, and a null list throws at the foreach.
        /// </summary>
        public static List<InvoiceBodyDto> ToDto(this List<InvoiceBodyDtoModel> model) {
            var bodies = new List<InvoiceBodyDto>();
            foreach (var body in model)
            {
                bodies.Add(new InvoiceBodyDto
                {
                    Adis = body.Adis,
                    Am = body.Am,
                    Bros = body.Bros,
                    Bsrn = body.Bsrn,
                    Cfee = body.Cfee,
                    Consfee = body.Consfee,
                    Cop = body.Cop,
                    Dis = body.Dis,
                    Exr = body.Exr,
                    Fee = body.Fee,
                    Mu = body.Mu,
                    Nw = body.Nw,
                    Odam = body.Odam,
                    Odr = body.Odr,
                    Odt = body.Odt,
                    Olam = body.Olam,
                    Olr = body.Olr,
                    Olt = body.Olt,
                    Prdis = body.Prdis,
                    Spro = body.Spro,
                    Sscv = body.Sscv,
                    Ssrv = body.Ssrv,
                    Sstid = body.Sstid,
                    Sstt = body.Sstt,
                    Tcpbs = body.Tcpbs,
                    Tsstam = body.Tsstam,
                    Vam = body.Vam,
                    Vop = body.Vop,
                    Vra = body.Vra,
                });
            }
            return bodies;
        }
        /// <summary>
        /// Copies payments the same way, keeping list order. The string fields Acn, Iinn, Pcn, Pid,
        /// Trmn and Trn map null or empty to null, while Pdt, Pmt and Pv pass through unchanged.
        /// </summary>
        public static List<PaymentDto> ToDto(this List<InvoicePaymentDtoModel> model)
        {
            var payments = new List<PaymentDto>();
            foreach (var payment in model)
            {
                payments.Add(new PaymentDto
                {
                    Acn = string.IsNullOrEmpty(payment.Acn)? null: payment.Acn,
                    Iinn = string.IsNullOrEmpty(payment.Iinn) ? null : payment.Iinn,
                    Pcn = string.IsNullOrEmpty(payment.Pcn) ? null : payment.Pcn,
                    Pdt = payment.Pdt,
                    Pid = string.IsNullOrEmpty(payment.Pid) ? null : payment.Pid,
                    Pmt = payment.Pmt,
                    Pv = payment.Pv,
                    Trmn = string.IsNullOrEmpty(payment.Trmn) ? null : payment.Trmn,
                    Trn = string.IsNullOrEmpty(payment.Trn) ? null : payment.Trn,
                });
            }
            return payments;
        }
        /// <summary>
        /// Copies the library's inquiry result into InquiryModel field by field; a null model
        /// throws on the first member access.
        /// </summary>
        public static InquiryModel ToDto(this TaxCollectData.Library.Dto.Content.InquiryResultModel model)
        {
            return new InquiryModel
            {
                Uid = model.Uid,
                ReferenceNumber = model.ReferenceNumber,
                Status = model.Status,
                Data = model.Data,
                PacketType = model.PacketType,
                FiscalId = model.FiscalId
            };
        }
        /// <summary>
        /// Maps each sale or return invoice to a render model, keeping list order; a null list
        /// throws at the foreach.
        /// </summary>
        public static List<GetSaleAndReturnInvoicesOutputRenderModel> ToDto(this List<SaleAndReturnInvoiceDtoModel> model)
        {
            var invoices = new List<GetSaleAndReturnInvoicesOutputRenderModel>();
            foreach (var invoice in model)
            {
                // Types "5", "9" and "7" all become "5" with the first Persian label, and any
                // other value, null included, becomes "0" with the second label. Both dates go
                // through ConvertStringDateToPersianDate, so each must be a valid year/month/day
                // string.
                invoices.Add(new GetSaleAndReturnInvoicesOutputRenderModel
                {
                    InvoiceId   = invoice.InvoiceId,
                    InvoiceNo   = invoice.InvoiceNo,
                    InvoiceType = invoice.InvoiceType == "5" || invoice.InvoiceType == "9" || invoice.InvoiceType == "7" ? "5" : "0",
                    InvoiceTypeStr = invoice.InvoiceType == "5" || invoice.InvoiceType == "9" || invoice.InvoiceType == "7" ? "فروش حسابداری" :"برگشت حسابداری",
                    InvoiceAmount = invoice.InvoiceAmount,
                    CreatedOn     = ConvertStringDateToPersianDate(invoice.CreatedOn),
                    InvoiceDate   = ConvertStringDateToPersianDate(invoice.InvoiceDate),
                    Description = invoice.Description,
                    warehouse = invoice.warehouse,
                    customer = invoice.customer,
                    store_code = invoice.store_code,
                });
            }
            return invoices;
        }
        /// <summary>
        /// Reads the input as a Gregorian year/month/day separated by '/' and returns the same day
        /// in the Persian calendar as year/MM/DD. Month and day are padded to two digits and the
        /// year is not, so "2021/03/21" gives "1400/01/01".
        /// </summary>
        public static string ConvertStringDateToPersianDate(string date)
        {
            // Parts after the third are ignored. Fewer than three parts throws
            // IndexOutOfRangeException, a non-numeric part throws FormatException, and a null
            // string throws NullReferenceException.
            int year = Convert.ToInt32(date.Split('/')[0]);
            int month = Convert.ToInt32(date.Split('/')[1]);
            int day = Convert.ToInt32(date.Split('/')[2]);
            PersianCalendar pc = new PersianCalendar();
            // new DateTime uses the Gregorian calendar, so a date that does not exist there, such
            // as month 13 or February 30, throws ArgumentOutOfRangeException.
            var datetime = new DateTime(year,month,day);
            string y = pc.GetYear(datetime).ToString();
            // Padding is done by hand: values 1 to 9 get a leading zero, so month 1 becomes "01",
            // while 10 to 12 are used as they are.
            string M = (pc.GetMonth(datetime) < 10) ? "0" + pc.GetMonth(datetime).ToString() : pc.GetMonth(datetime).ToString() ;
            string D = (pc.GetDayOfMonth(datetime) < 10) ? "0" + pc.GetDayOfMonth(datetime).ToString() : pc.GetDayOfMonth(datetime).ToString();
            return  y + "/" + M + "/" + D;
        }


    }
}
