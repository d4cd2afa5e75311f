/*
 * Shows sale and return invoices for a Persian date range and invoice category, and queues the
 * checked rows for sending. The search handler runs GetSaleAndReturnInvoicesRenderProcess and
 * binds its Item to the grid. The send handler turns the checked rows into a
 * CreateSTITransactionsRenderProcess input, then re-runs the search through
 * btnSearch.PerformClick.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Welledex.FinancialTools.Core.Poco;
using Welledex.FinancialTools.CoreInterface.RenderModels;
using Welledex.FinancialTools.Modules.Pyramid.RenderProcess;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Welledex.FinancialTools.Desktop
{
    public partial class FrmSaleAndReturnInvoices : BaseForm
    {
        public FrmSaleAndReturnInvoices()
        {
            InitializeComponent();
            // The helper always gets a Gregorian yyyy/MM/dd string whatever the machine culture,
            // and both boxes get today, so the default range covers one day.
            var today = DateTime.Now.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture); // "fa-FA" is no culture under Mono
            txtFromDate.Text = ToDtoHelper.ConvertStringDateToPersianDate(today);
            txtToDate.Text = ToDtoHelper.ConvertStringDateToPersianDate(today);
            // Adds a footer sum for InvoiceAmount with group separators and no decimals, so
            // 1234567.4 shows as 1,234,567.
            GridColumnSummaryItem item = new GridColumnSummaryItem(DevExpress.Data.SummaryItemType.Sum, "InvoiceAmount", "{0:n0}");
            gridView1.Columns["InvoiceAmount"].Summary.Add(item);
        }
        private void btnSearch_Click(object sender, EventArgs e)
        {
            GetSaleAndReturnInvoicesRenderProcess process = new GetSaleAndReturnInvoicesRenderProcess();
            // rbtnRetail maps to 0, rbtnWholesale to 1, and anything else, including rbtnKhRetail,
            // to 7; both dates are passed as the raw masked text.
            GetSaleAndReturnInvoicesInputRenderModel data = new GetSaleAndReturnInvoicesInputRenderModel
            {
                FromDate = txtFromDate.Text,
                ToDate = txtToDate.Text,
                Type = rbtnRetail.Checked ? 0 : rbtnWholesale.Checked ? 1 : rbtnKhRetail.Checked ? 7 : 7,
            };
            var items = process.Run(data);
            gridControl1.DataSource = items.Item;
        }
        private void btnSendInvoice_Click(object sender, EventArgs e)
        {
            // Manual sending is refused when the status check succeeds and the last status is
            // anything other than Stopped.
            if (BaseServiceCheckStatus() && serviceLastStatus != System.ServiceProcess.ServiceControllerStatus.Stopped)
            {
                XtraMessageBox.Show("سرویس ویندوزی فعال می باشد . در زمان فعال بودن شما امکان عملیات دستی ندارید", "هشدار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The button stays disabled for the whole run, and the finally block enables it again
            // even after an exception.
            btnSendInvoice.Enabled = false;
            try
            {
                var rows = gridView1.GetSelectedRows();
                if (rows == null || rows.Length <= 0)
                {
                    XtraMessageBox.Show("هیچ سطری انتخاب نشده است", "هشدار", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // With CheckBoxRowSelect, GetSelectedRows gives the handles of the checked
                    // rows; a row of any other type becomes null in the list.
                    var items = rows.Select(x => gridView1.GetRow(x) as GetSaleAndReturnInvoicesOutputRenderModel).ToList();
                    CreateSTITransactionsRenderProcess process = new CreateSTITransactionsRenderProcess();
                    CreateSTITransactionsRenderInputModel data = new CreateSTITransactionsRenderInputModel
                    {
                        Invoices = items
                    };
                    if (process.Run(data).IsSuccess)
                    {
                        XtraMessageBox.Show("موارد منتخب با موفقیت به صف ارسال اضافه شد", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        XtraMessageBox.Show("خطایی در ارسال صورتحساب رخ داده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception)
            {
                XtraMessageBox.Show("خطایی در ارسال صورتحساب رخ داده است", "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                btnSendInvoice.Enabled = true;
            }
            // Runs on success and on failure, reloading the grid with the current dates and type.
            btnSearch.PerformClick();
        }
    }
}
