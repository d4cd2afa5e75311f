/*
 * A Windows Forms front end that reads a tax API address, memory id and private key from shared
 * configuration, lets the user edit them, and runs one service process per button. Each click
 * handler first calls actionCheck, which rejects an empty memory id or private key and writes any
 * edited values back into the shared configuration object. The handler then checks its own inputs,
 * builds an input model from the text boxes, calls the process's Run method synchronously on the
 * UI thread, and serializes the returned model to JSON. That JSON replaces the text in textBoxLog
 * and is appended to listView1, so listView1 keeps a history of every result and validation
 * message.
 */
namespace Welledex.FinancialTools.Desktop
{
    using Welledex.Cms.Share.Tools.Helper;
    using Welledex.FinancialTools.CoreInterface.RenderModels;
    using static Welledex.FinancialTools.Desktop.Config.DesktopIocConfig;
    using Welledex.FinancialTools.Soa.RenderProcess;
    using System.Linq;
    using System.Windows.Forms;

    public partial class FormMain : Form
    {
        /// <summary>
        /// Fills the connection fields from the shared configuration after the designer has built
        /// the controls, so these assignments must stay after InitializeComponent.
        /// </summary>
        public FormMain()
        {
            this.InitializeComponent();
            // The designer hides the header, and a single unnamed column as wide as the list lets
            // each history entry show as one line; AutoResizeColumns later widens it to fit longer
            // JSON.
            this.listView1.Columns.Clear();
            this.listView1.Columns.Add("");
            this.listView1.Columns[0].Width = this.listView1.Width;
            // These three values are only the starting text: the user can edit the boxes, and
            // actionCheck copies the edits back into the configuration.
            this.textBoxBaseUrl.Text = IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl;
            this.textBoxMemoryId.Text = IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId;
            this.textBoxPrivateKey.Text = IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey;
        }

        /// <summary>
        /// Gatekeeper that every button handler calls before doing anything else, and stops the
        /// handler when it returns false. The two required fields are tested in order: memory id,
        /// then private key. An empty field is refilled from configuration, logged, shown in a
        /// message box and rejected, so a second click retries with the restored value. A non-empty
        /// field that differs from configuration overwrites the configuration entry. The base URL
        /// is never rejected; an empty URL simply leaves the configured address unchanged.
        /// </summary>
        private bool actionCheck()
        {

            if (string.IsNullOrEmpty(this.textBoxMemoryId.Text))
            {
                // Restoring the configured value before returning lets the user just click again,
                // but if the configuration entry is itself empty the box stays empty and every
                // action keeps failing here.
                this.textBoxMemoryId.Text = IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId;
                this.textBoxLog.Text = "text Box Memory Id  is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return false;
            }

            // Reaching this point means the box is non-empty, so this writes the edited memory id
            // into the shared configuration object that IocConfig exposes.
            if (!string.IsNullOrEmpty(this.textBoxMemoryId.Text))
            {
                if (this.textBoxMemoryId.Text != IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId)
                {
                    IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId = this.textBoxMemoryId.Text;
                }
            }


            // Only reached once the memory id has passed, so an empty memory id and an empty
            // private key together report only the memory id.
            if (string.IsNullOrEmpty(this.textBoxPrivateKey.Text))
            {
                this.textBoxPrivateKey.Text = IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey;
                this.textBoxLog.Text = "text Box Private Key  is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return false;
            }

            // The private key from the multiline box is written to configuration exactly as typed,
            // including any line breaks.
            if (!string.IsNullOrEmpty(this.textBoxPrivateKey.Text))
            {
                if (this.textBoxPrivateKey.Text != IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey)
                {
                    IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxPrivateKey = this.textBoxPrivateKey.Text;
                }
            }

            // Compares the memory id box with configuration again, this time after the private key
            // has been handled.
            if (!string.IsNullOrEmpty(this.textBoxMemoryId.Text))
            {
                if (this.textBoxMemoryId.Text != IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId)
                {
                    IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxMemoryId = this.textBoxMemoryId.Text;
                }
            }

            // An edited API address is pushed to configuration only when the box is non-empty;
            // clearing the box keeps the previously configured address.
            if (!string.IsNullOrEmpty(this.textBoxBaseUrl.Text))
            {
                if (this.textBoxBaseUrl.Text != IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl)
                {
                    IocConfig.GetCmsConfiguration.AppSettings.FinancialProgram.TaxApiUrl = this.textBoxBaseUrl.Text;
                }
            }
            // True means both required fields were present and configuration now matches every
            // non-empty connection box.
            return true;
        }
        /// <summary>
        /// Unlike most handlers, this one passes all three connection values in its input model as
        /// well as relying on the configuration that actionCheck has just synchronized.
        /// </summary>
        private void buttonGetServerInformation_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            var _processSoa = new GetServerInformationRenderProcessSoa();
            var input = new GetServerInformationInputRenderModel()
            {
                TaxApiUrl = this.textBoxBaseUrl.Text,
                TaxMemoryId = this.textBoxMemoryId.Text,
                TaxPrivateKey = this.textBoxPrivateKey.Text,
            };
            // Run blocks the UI thread until it returns, and the form stays unresponsive for that
            // time.
            var output = _processSoa.Run(input);
            // The serialized output overwrites the log box, and the same text is appended to the
            // history list so it can be shown again later through listView1_SelectedIndexChanged.
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        private void buttonGetToken_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            var _processSoa = new GetTokenRenderProcessSoa();
            // The input model is sent with no fields set; the only form state updated before this
            // call is what actionCheck wrote to configuration.
            var input = new GetTokenInputRenderModel()
            {

            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Passes only the memory id box; after actionCheck that value equals the configured memory
        /// id.
        /// </summary>
        private void buttonGetFiscalInformation_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            var _processSoa = new GetFiscalInformationRenderProcessSoa();
            var input = new GetFiscalInformationInputRenderModel()
            {
                MemoryId = this.textBoxMemoryId.Text,
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Sends one invoice, identified by the number typed in the single-invoice tab.
        /// </summary>
        private void buttonSendInvoiceNumber_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            // Only emptiness is checked here; the text is passed through as the invoice id without
            // trimming or numeric parsing.
            if (string.IsNullOrEmpty(this.textBoxInvoiceNumber.Text))
            {
                this.textBoxLog.Text = "text Box Invoice Number is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }
            var _processSoa = new SendInvoiceRenderProcessSoa();
            // The invoice type is a string code taken from the radio buttons: "0" when rdbDrug is
            // checked, otherwise "4"; rdbSale starts checked, so the default is "4".
            var input = new SendInvoiceInputRenderModel()
            {
                InvoiceId = this.textBoxInvoiceNumber.Text,
                Type = rdbDrug.Checked ? "0" : "4"
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Queries one invoice by the same invoice-number box the send handler uses, without any
        /// type code.
        /// </summary>
        private void buttonCheckInvoice_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            // This empty case updates the log box and shows a message box but adds no entry to the
            // history list.
            if (string.IsNullOrEmpty(this.textBoxInvoiceNumber.Text))
            {
                this.textBoxLog.Text = "text Box Invoice Number is empty ";
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }
            var _processSoa = new CheckInvoiceRenderProcessSoa();
            var input = new CheckInvoiceInputRenderModel()
            {
                InvoiceId = this.textBoxInvoiceNumber.Text,
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Selects invoices by status and row count and passes that selection to the check process;
        /// its validation and status mapping match buttonSendInvoicesNumber_Click.
        /// </summary>
        private void buttonCheckInvoices_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            // An empty count gets its own message before parsing, although TryParse would reject
            // an empty string as well.
            if (string.IsNullOrEmpty(this.textBoxSendInvoiceRowCount.Text))
            {
                this.textBoxLog.Text = "text Box Invoice Row Count is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }
            // SelectedIndex is -1 until the user picks an entry, and the typed combo text is never
            // read, so a status must be chosen from the list.
            if (this.cmbFactorStatus.SelectedIndex == -1)
            {
                this.textBoxLog.Text = "select status to send Invoices";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }

            int itemValue = 0;
            // The count must parse as a positive int: "25" gives RowCount 25, while "0", "-3",
            // "abc" or a value beyond int range all end here.
            if (!int.TryParse(this.textBoxSendInvoiceRowCount.Text, out itemValue) || itemValue <= 0)
            {
                this.textBoxLog.Text = "text Box Invoice Row Count is Ziro ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }
            var _itemStatus = 0;
            // The combo has eleven entries, indexes 0 to 10. Indexes 0 to 8 are sent as the status
            // number unchanged, and only the last two are remapped: picking index 4 sends 4, index
            // 9 sends 20, index 10 sends 21.
            switch (this.cmbFactorStatus.SelectedIndex)
            {
                case 9:
                    _itemStatus = 20;
                    break;
                case 10:
                    _itemStatus = 21;
                    break;
                default:
                    _itemStatus = this.cmbFactorStatus.SelectedIndex;
                    break;
            }


            var _processSoa = new CheckInvoicesRenderProcessSoa();
            // Status is a one-element list, so a single call never combines several statuses.
            var input = new CheckInvoicesInputRenderModel()
            {
                Status = new() { _itemStatus },
                RowCount = itemValue
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Inquiry by UID passes the memory id alongside the UID taken from the inquiry tab.
        /// </summary>
        private void buttonInquiryByUid_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            // Only an empty UID is rejected; its format is not checked.
            if (string.IsNullOrEmpty(this.textBoxInquiryByUid.Text))
            {
                this.textBoxLog.Text = "text Box UID Invoice is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }

            var _processSoa = new InquiryByUidRenderProcessSoa();
            var input = new InquiryByUidInputRenderModel()
            {
                MemoryId = this.textBoxMemoryId.Text,
                Uid = this.textBoxInquiryByUid.Text,
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Reads reference ids from a ListBox rather than a text box.
        /// </summary>
        private void buttonInquiryByReferenceId_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            // The check is on the list's item count; nothing in this form adds items to that list.
            if (this.textBoxInquiryByReferenceId.Items.Count == 0)
            {
                this.textBoxLog.Text = "text Box Reference Id is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }

            var _processSoa = new InquiryByReferenceIdRenderProcessSoa();
            // Cast<string> requires every item in the list to be a string, otherwise enumerating
            // it throws InvalidCastException; the items are copied into a new list in display
            // order.
            var input = new InquiryByReferenceIdInputRenderModel()
            {
                ReferenceNumbers = this.textBoxInquiryByReferenceId.Items.Cast<string>().ToList()
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Inquiry for one date, passed as the raw text of the date box, which the designer
        /// pre-fills with an eight-digit value.
        /// </summary>
        private void buttonInquiryByTime_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            // Only emptiness is checked, so any text, valid date or not, reaches the service.
            if (string.IsNullOrEmpty(this.textBoxInquiryByTime.Text))
            {
                this.textBoxLog.Text = "text Box Date is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }

            var _processSoa = new InquiryByTimeRenderProcessSoa();
            var input = new InquiryByTimeInputRenderModel()
            {
                SearchDate = this.textBoxInquiryByTime.Text,
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Range inquiry; both ends are required, and the start is checked first, so with both
        /// boxes empty only the start is reported.
        /// </summary>
        private void buttonInquiryByTimeRange_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            if (string.IsNullOrEmpty(this.textBoxInquiryByTimeRangeStart.Text))
            {
                this.textBoxLog.Text = "text Box Date Start is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }

            if (string.IsNullOrEmpty(this.textBoxInquiryByTimeRangeEnd.Text))
            {
                this.textBoxLog.Text = "text Box Date End is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }

            var _processSoa = new InquiryByTimeRangeRenderProcessSoa();
            // Start and end are passed as typed; the form does not compare them, so a start later
            // than the end is still sent.
            var input = new InquiryByTimeRangeInputRenderModel()
            {
                SearchDateStart = this.textBoxInquiryByTimeRangeStart.Text,
                SearchDateEnd = this.textBoxInquiryByTimeRangeEnd.Text,
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Looks up a single economic code; the value is passed as typed, with only an empty box
        /// rejected.
        /// </summary>
        private void buttonGetEconomicCodeInformation_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            if (string.IsNullOrEmpty(this.textBoxGetEconomicCodeInformation.Text))
            {
                this.textBoxLog.Text = "text Box Date is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }

            var _processSoa = new GetEconomicCodeInformationRenderProcessSoa();
            var input = new GetEconomicCodeInformationInputRenderModel()
            {
                EconomicCode = this.textBoxGetEconomicCodeInformation.Text,
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Same status and count validation and status mapping as buttonCheckInvoices_Click, but
        /// hands the selection to the send process instead of the check process.
        /// </summary>
        private void buttonSendInvoicesNumber_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            if (string.IsNullOrEmpty(this.textBoxSendInvoiceRowCount.Text))
            {
                this.textBoxLog.Text = "text Box Invoice Row Count is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }
            if (this.cmbFactorStatus.SelectedIndex == -1)
            {
                this.textBoxLog.Text = "select status to send Invoices";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }

            int itemValue = 0;
            if (!int.TryParse(this.textBoxSendInvoiceRowCount.Text, out itemValue) || itemValue <= 0)
            {
                this.textBoxLog.Text = "text Box Invoice Row Count is Ziro ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }
            // Same remapping as the check handler: indexes 9 and 10 become 20 and 21, every other
            // index is sent as is; keep the two switches in step when the combo list changes.
            var _itemStatus = 0;
            switch (this.cmbFactorStatus.SelectedIndex)
            {
                case 9:
                    _itemStatus = 20;
                    break;
                case 10:
                    _itemStatus = 21;
                    break;
                default:
                    _itemStatus = this.cmbFactorStatus.SelectedIndex;
                    break;
            }


            var _processSoa = new SendInvoicesRenderProcessSoa();
            // RowCount is always at least 1 here because the parse check above rejects zero and
            // negative counts.
            var input = new SendInvoicesInputRenderModel()
            {
                Status = new() { _itemStatus },
                RowCount = itemValue
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Loads one invoice through the database-backed process, using the shared invoice-number
        /// box and the same radio-button type code as the send handler.
        /// </summary>
        private void buttonGetInvoice_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            if (string.IsNullOrEmpty(this.textBoxInvoiceNumber.Text))
            {
                this.textBoxLog.Text = "text Box Invoice Number is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }
            var _processSoa = new InvoiceGetOneDbRenderProcessSoa();
            // Type follows the same rule as buttonSendInvoiceNumber_Click: "0" for rdbDrug,
            // otherwise "4".
            var input = new InvoiceGetOneDbInputRenderModel()
            {
                InvoiceNumber = this.textBoxInvoiceNumber.Text,
                Type = rdbDrug.Checked ? "0" : "4"
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Sends every invoice number listed in listBoxFactorNumbers in one call; the whole list is
        /// sent, not just the selected items.
        /// </summary>
        private void buttonSendBatchFactors_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            // An empty list is rejected; nothing in this form adds items to listBoxFactorNumbers.
            if (this.listBoxFactorNumbers.Items.Count == 0)
            {
                this.textBoxLog.Text = "Invoice Numbers is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }
            var _processSoa = new SendBatchInvoicesRenderProcessSoa();
            // Each list item must be a string for Cast<string> to succeed; duplicates in the list
            // are passed on unchanged.
            var input = new SendBatchInvoicesInputRenderModel()
            {
                InvoiceIds = this.listBoxFactorNumbers.Items.Cast<string>().ToList()
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Checks the same full list of invoice numbers that buttonSendBatchFactors_Click sends,
        /// with the same empty-list rule.
        /// </summary>
        private void buttonCheckBatchInvoice_Click(object sender, System.EventArgs e)
        {
            if (!this.actionCheck()) return;

            if (this.listBoxFactorNumbers.Items.Count == 0)
            {
                this.textBoxLog.Text = "Invoice Numbers is empty ";
                this.listView1.Items.Add(this.textBoxLog.Text);
                this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
                DevExpress.XtraEditors.XtraMessageBox.Show(this.textBoxLog.Text, "Error");
                return;
            }
            var _processSoa = new CheckBatchInvoicesRenderProcessSoa();
            var input = new CheckBatchInvoicesInputRenderModel()
            {
                InvoiceIds = this.listBoxFactorNumbers.Items.Cast<string>().ToList()
            };
            var output = _processSoa.Run(input);
            this.textBoxLog.Text = ClientJsonHelper.JsonHelperSerializeObject(output);
            this.listView1.Items.Add(this.textBoxLog.Text);
            this.listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
        }

        /// <summary>
        /// Lets the user reopen an earlier result: choosing a history entry copies its text back
        /// into the log box.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            // Selection changes also fire when an item is deselected, leaving no selected item;
            // returning here keeps the log box unchanged instead of indexing an empty collection.
            if (this.listView1.SelectedItems.Count == 0)
            {
                return;
            }
            this.textBoxLog.Text = this.listView1.SelectedItems[0].Text;
        }
        /// <summary>
        /// The designer wires these Paint events to the panels, so the empty handlers have to stay
        /// while those hookups remain.
        /// </summary>
        private void panel1_Paint(object sender, PaintEventArgs e) { }
        private void panel2_Paint(object sender, PaintEventArgs e) { }
    }
}
