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
        public static InvoiceHeaderDto ToDto(this InvoiceHeaderDtoModel model)
        {
            var dt = model is null ? DateTime.Now.ToLocalTime() : DateTimeHelper.UnixTimestampToDateTime(model.Indatim);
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
                Tob = (int)model.Tob,
                Tocv = model.Tocv,
                Todam = model.Todam,
                Tonw = model.Tonw,
                Torv = model.Torv,
                Tprdis = model.Tprdis,
                Tvam = model.Tvam,
                Tvop = model.Tvop,
            };

        }
        public static List<InvoiceBodyDto> ToDto(this List<InvoiceBodyDtoModel> model) {
            var lstAgent = new List<InvoiceBodyDto>();
            foreach (var agent in model)
            {
                lstAgent.Add(new InvoiceBodyDto
                {
                    Adis = agent.Adis,
                    Am = agent.Am,
                    Bros = agent.Bros,
                    Bsrn = agent.Bsrn,
                    Cfee = agent.Cfee,
                    Consfee = agent.Consfee,
                    Cop = agent.Cop,
                    Dis = agent.Dis,
                    Exr = agent.Exr,
                    Fee = agent.Fee,
                    Mu = agent.Mu,
                    Nw = agent.Nw,
                    Odam = agent.Odam,
                    Odr = agent.Odr,
                    Odt = agent.Odt,
                    Olam = agent.Olam,
                    Olr = agent.Olr,
                    Olt = agent.Olt,
                    Prdis = agent.Prdis,
                    Spro = agent.Spro,
                    Sscv = agent.Sscv,
                    Ssrv = agent.Ssrv,
                    Sstid = agent.Sstid,
                    Sstt = agent.Sstt,
                    Tcpbs = agent.Tcpbs,
                    Tsstam = agent.Tsstam,
                    Vam = agent.Vam,
                    Vop = agent.Vop,
                    Vra = agent.Vra,
                });
            }
            return lstAgent;
        }
        public static List<PaymentDto> ToDto(this List<InvoicePaymentDtoModel> model)
        {
            var lstAgent = new List<PaymentDto>();
            foreach (var agent in model)
            {
                lstAgent.Add(new PaymentDto
                {
                    Acn = string.IsNullOrEmpty(agent.Acn)? null: agent.Acn,
                    Iinn = string.IsNullOrEmpty(agent.Iinn) ? null : agent.Iinn,
                    Pcn = string.IsNullOrEmpty(agent.Pcn) ? null : agent.Pcn,
                    Pdt = agent.Pdt,
                    Pid = string.IsNullOrEmpty(agent.Pid) ? null : agent.Pid,
                    Pmt = agent.Pmt,
                    Pv = agent.Pv,
                    Trmn = string.IsNullOrEmpty(agent.Trmn) ? null : agent.Trmn,
                    Trn = string.IsNullOrEmpty(agent.Trn) ? null : agent.Trn,
                });
            }
            return lstAgent;
        }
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
        public static List<GetSaleAndReturnInvoicesOutputRenderModel> ToDto(this List<SaleAndReturnInvoiceDtoModel> model)
        {
            var lstAgent = new List<GetSaleAndReturnInvoicesOutputRenderModel>();
            foreach (var agent in model)
            {
                lstAgent.Add(new GetSaleAndReturnInvoicesOutputRenderModel
                {
                    InvoiceId   = agent.InvoiceId,
                    InvoiceNo   = agent.InvoiceNo,
                    InvoiceType = agent.InvoiceType == "5" || agent.InvoiceType == "9" || agent.InvoiceType == "7" ? "5" : "0",
                    InvoiceTypeStr = agent.InvoiceType == "5" || agent.InvoiceType == "9" || agent.InvoiceType == "7" ? "فروش حسابداری" :"برگشت حسابداری",
                    InvoiceAmount = agent.InvoiceAmount,
                    CreatedOn     = ConvertStringDateToPersianDate(agent.CreatedOn),
                    InvoiceDate   = ConvertStringDateToPersianDate(agent.InvoiceDate),
                    Description = agent.Description,
                    warehouse = agent.warehouse,
                    customer = agent.customer,
                    store_code = agent.store_code,
                });
            }
            return lstAgent;
        }
        public static string ConvertStringDateToPersianDate(string date)
        {
            int year = Convert.ToInt32(date.Split('/')[0]);
            int month = Convert.ToInt32(date.Split('/')[1]);
            int day = Convert.ToInt32(date.Split('/')[2]);
            PersianCalendar pc = new PersianCalendar();
            var datetime = new DateTime(year,month,day);
            string y = pc.GetYear(datetime).ToString();
            string M = (pc.GetMonth(datetime) < 10) ? "0" + pc.GetMonth(datetime).ToString() : pc.GetMonth(datetime).ToString() ;
            string D = (pc.GetDayOfMonth(datetime) < 10) ? "0" + pc.GetDayOfMonth(datetime).ToString() : pc.GetDayOfMonth(datetime).ToString();
            return  y + "/" + M + "/" + D;
        }


    }
}
