namespace Welledex.FinancialTools.Desktop
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonGetServerInformation = new System.Windows.Forms.Button();
            this.buttonGetToken = new System.Windows.Forms.Button();
            this.buttonGetFiscalInformation = new System.Windows.Forms.Button();
            this.textBoxMemoryId = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonInquiryByUid = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonInquiryByReferenceId = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.buttonInquiryByTime = new System.Windows.Forms.Button();
            this.textBoxInquiryByTime = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.buttonInquiryByTimeRange = new System.Windows.Forms.Button();
            this.textBoxInquiryByTimeRangeStart = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.textBoxInquiryByTimeRangeEnd = new System.Windows.Forms.TextBox();
            this.textBoxGetEconomicCodeInformation = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.buttonGetEconomicCodeInformation = new System.Windows.Forms.Button();
            this.textBoxPrivateKey = new System.Windows.Forms.TextBox();
            this.buttonSendInvoicesNumber = new System.Windows.Forms.Button();
            this.textBoxSendInvoiceRowCount = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxBaseUrl = new System.Windows.Forms.TextBox();
            this.buttonCheckInvoices = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.cmbFactorStatus = new System.Windows.Forms.ComboBox();
            this.textBoxInquiryByReferenceId = new System.Windows.Forms.ListBox();
            this.textBoxInquiryByUid = new System.Windows.Forms.TextBox();
            this.listBoxFactorNumbers = new System.Windows.Forms.ListBox();
            this.label17 = new System.Windows.Forms.Label();
            this.buttonCheckBatchInvoice = new System.Windows.Forms.Button();
            this.buttonSendBatchFactors = new System.Windows.Forms.Button();
            this.buttonCheckInvoice = new System.Windows.Forms.Button();
            this.buttonSendInvoiceNumber = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxInvoiceNumber = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonGetInvoice = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.listView1 = new System.Windows.Forms.ListView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxLog = new System.Windows.Forms.TextBox();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.rdbDrug = new System.Windows.Forms.RadioButton();
            this.rdbSale = new System.Windows.Forms.RadioButton();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonGetServerInformation
            // 
            this.buttonGetServerInformation.Location = new System.Drawing.Point(430, 78);
            this.buttonGetServerInformation.Name = "buttonGetServerInformation";
            this.buttonGetServerInformation.Size = new System.Drawing.Size(360, 23);
            this.buttonGetServerInformation.TabIndex = 5;
            this.buttonGetServerInformation.Text = "دریافت اطلاعات سرور دارایی";
            this.buttonGetServerInformation.UseVisualStyleBackColor = true;
            this.buttonGetServerInformation.Click += new System.EventHandler(this.buttonGetServerInformation_Click);
            // 
            // buttonGetToken
            // 
            this.buttonGetToken.Location = new System.Drawing.Point(430, 163);
            this.buttonGetToken.Name = "buttonGetToken";
            this.buttonGetToken.Size = new System.Drawing.Size(360, 23);
            this.buttonGetToken.TabIndex = 6;
            this.buttonGetToken.Text = "دریافت توکن";
            this.buttonGetToken.UseVisualStyleBackColor = true;
            this.buttonGetToken.Click += new System.EventHandler(this.buttonGetToken_Click);
            // 
            // buttonGetFiscalInformation
            // 
            this.buttonGetFiscalInformation.Location = new System.Drawing.Point(430, 107);
            this.buttonGetFiscalInformation.Name = "buttonGetFiscalInformation";
            this.buttonGetFiscalInformation.Size = new System.Drawing.Size(360, 23);
            this.buttonGetFiscalInformation.TabIndex = 7;
            this.buttonGetFiscalInformation.Text = "دریافت اطلاعات مالیاتی";
            this.buttonGetFiscalInformation.UseVisualStyleBackColor = true;
            this.buttonGetFiscalInformation.Click += new System.EventHandler(this.buttonGetFiscalInformation_Click);
            // 
            // textBoxMemoryId
            // 
            this.textBoxMemoryId.Location = new System.Drawing.Point(433, 24);
            this.textBoxMemoryId.Name = "textBoxMemoryId";
            this.textBoxMemoryId.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBoxMemoryId.Size = new System.Drawing.Size(232, 23);
            this.textBoxMemoryId.TabIndex = 9;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(669, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 15);
            this.label2.TabIndex = 8;
            this.label2.Text = "شناسه حافظه :";
            // 
            // buttonInquiryByUid
            // 
            this.buttonInquiryByUid.Location = new System.Drawing.Point(610, 314);
            this.buttonInquiryByUid.Name = "buttonInquiryByUid";
            this.buttonInquiryByUid.Size = new System.Drawing.Size(160, 23);
            this.buttonInquiryByUid.TabIndex = 18;
            this.buttonInquiryByUid.Text = "بررسی با UID";
            this.buttonInquiryByUid.UseVisualStyleBackColor = true;
            this.buttonInquiryByUid.Click += new System.EventHandler(this.buttonInquiryByUid_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(744, 13);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 15);
            this.label7.TabIndex = 16;
            this.label7.Text = "UID";
            // 
            // buttonInquiryByReferenceId
            // 
            this.buttonInquiryByReferenceId.Location = new System.Drawing.Point(424, 314);
            this.buttonInquiryByReferenceId.Name = "buttonInquiryByReferenceId";
            this.buttonInquiryByReferenceId.Size = new System.Drawing.Size(180, 23);
            this.buttonInquiryByReferenceId.TabIndex = 21;
            this.buttonInquiryByReferenceId.Text = "بررسی با RefrenceID";
            this.buttonInquiryByReferenceId.UseVisualStyleBackColor = true;
            this.buttonInquiryByReferenceId.Click += new System.EventHandler(this.buttonInquiryByReferenceId_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(698, 52);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(72, 15);
            this.label8.TabIndex = 19;
            this.label8.Text = "Reference Id";
            // 
            // buttonInquiryByTime
            // 
            this.buttonInquiryByTime.Location = new System.Drawing.Point(194, 314);
            this.buttonInquiryByTime.Name = "buttonInquiryByTime";
            this.buttonInquiryByTime.Size = new System.Drawing.Size(176, 23);
            this.buttonInquiryByTime.TabIndex = 24;
            this.buttonInquiryByTime.Text = "بررسی بر اساس زمان";
            this.buttonInquiryByTime.UseVisualStyleBackColor = true;
            this.buttonInquiryByTime.Click += new System.EventHandler(this.buttonInquiryByTime_Click);
            // 
            // textBoxInquiryByTime
            // 
            this.textBoxInquiryByTime.Location = new System.Drawing.Point(460, 10);
            this.textBoxInquiryByTime.Name = "textBoxInquiryByTime";
            this.textBoxInquiryByTime.Size = new System.Drawing.Size(100, 23);
            this.textBoxInquiryByTime.TabIndex = 23;
            this.textBoxInquiryByTime.Text = "14010724";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(557, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(31, 15);
            this.label9.TabIndex = 22;
            this.label9.Text = "Date";
            // 
            // buttonInquiryByTimeRange
            // 
            this.buttonInquiryByTimeRange.Location = new System.Drawing.Point(9, 314);
            this.buttonInquiryByTimeRange.Name = "buttonInquiryByTimeRange";
            this.buttonInquiryByTimeRange.Size = new System.Drawing.Size(179, 23);
            this.buttonInquiryByTimeRange.TabIndex = 27;
            this.buttonInquiryByTimeRange.Text = "بررسی بر اساس بازه زمانی";
            this.buttonInquiryByTimeRange.UseVisualStyleBackColor = true;
            this.buttonInquiryByTimeRange.Click += new System.EventHandler(this.buttonInquiryByTimeRange_Click);
            // 
            // textBoxInquiryByTimeRangeStart
            // 
            this.textBoxInquiryByTimeRangeStart.Location = new System.Drawing.Point(248, 13);
            this.textBoxInquiryByTimeRangeStart.Name = "textBoxInquiryByTimeRangeStart";
            this.textBoxInquiryByTimeRangeStart.Size = new System.Drawing.Size(100, 23);
            this.textBoxInquiryByTimeRangeStart.TabIndex = 26;
            this.textBoxInquiryByTimeRangeStart.Text = "14010724";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(9, 18);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 15);
            this.label10.TabIndex = 25;
            this.label10.Text = "Date Range";
            // 
            // textBoxInquiryByTimeRangeEnd
            // 
            this.textBoxInquiryByTimeRangeEnd.Location = new System.Drawing.Point(130, 14);
            this.textBoxInquiryByTimeRangeEnd.Name = "textBoxInquiryByTimeRangeEnd";
            this.textBoxInquiryByTimeRangeEnd.Size = new System.Drawing.Size(100, 23);
            this.textBoxInquiryByTimeRangeEnd.TabIndex = 28;
            this.textBoxInquiryByTimeRangeEnd.Text = "14010725";
            // 
            // textBoxGetEconomicCodeInformation
            // 
            this.textBoxGetEconomicCodeInformation.Location = new System.Drawing.Point(619, 135);
            this.textBoxGetEconomicCodeInformation.Name = "textBoxGetEconomicCodeInformation";
            this.textBoxGetEconomicCodeInformation.Size = new System.Drawing.Size(100, 23);
            this.textBoxGetEconomicCodeInformation.TabIndex = 31;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(725, 139);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 15);
            this.label11.TabIndex = 30;
            this.label11.Text = "کد اقتصادی";
            // 
            // buttonGetEconomicCodeInformation
            // 
            this.buttonGetEconomicCodeInformation.Location = new System.Drawing.Point(430, 134);
            this.buttonGetEconomicCodeInformation.Name = "buttonGetEconomicCodeInformation";
            this.buttonGetEconomicCodeInformation.Size = new System.Drawing.Size(183, 23);
            this.buttonGetEconomicCodeInformation.TabIndex = 29;
            this.buttonGetEconomicCodeInformation.Text = "دریافت اطلاعات کد اقتصادی";
            this.buttonGetEconomicCodeInformation.UseVisualStyleBackColor = true;
            this.buttonGetEconomicCodeInformation.Click += new System.EventHandler(this.buttonGetEconomicCodeInformation_Click);
            // 
            // textBoxPrivateKey
            // 
            this.textBoxPrivateKey.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPrivateKey.Location = new System.Drawing.Point(6, 18);
            this.textBoxPrivateKey.Multiline = true;
            this.textBoxPrivateKey.Name = "textBoxPrivateKey";
            this.textBoxPrivateKey.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBoxPrivateKey.Size = new System.Drawing.Size(403, 128);
            this.textBoxPrivateKey.TabIndex = 33;
            // 
            // buttonSendInvoicesNumber
            // 
            this.buttonSendInvoicesNumber.Location = new System.Drawing.Point(529, 85);
            this.buttonSendInvoicesNumber.Name = "buttonSendInvoicesNumber";
            this.buttonSendInvoicesNumber.Size = new System.Drawing.Size(217, 23);
            this.buttonSendInvoicesNumber.TabIndex = 36;
            this.buttonSendInvoicesNumber.Text = "ارسال فاکتور گروهی";
            this.buttonSendInvoicesNumber.UseVisualStyleBackColor = true;
            this.buttonSendInvoicesNumber.Click += new System.EventHandler(this.buttonSendInvoicesNumber_Click);
            // 
            // textBoxSendInvoiceRowCount
            // 
            this.textBoxSendInvoiceRowCount.Location = new System.Drawing.Point(529, 56);
            this.textBoxSendInvoiceRowCount.Name = "textBoxSendInvoiceRowCount";
            this.textBoxSendInvoiceRowCount.Size = new System.Drawing.Size(121, 23);
            this.textBoxSendInvoiceRowCount.TabIndex = 35;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(680, 59);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(66, 15);
            this.label13.TabIndex = 34;
            this.label13.Text = "تعداد فاکتور";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(713, 56);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(61, 15);
            this.label14.TabIndex = 8;
            this.label14.Text = "آدرس API :";
            // 
            // textBoxBaseUrl
            // 
            this.textBoxBaseUrl.Location = new System.Drawing.Point(433, 53);
            this.textBoxBaseUrl.Name = "textBoxBaseUrl";
            this.textBoxBaseUrl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.textBoxBaseUrl.Size = new System.Drawing.Size(270, 23);
            this.textBoxBaseUrl.TabIndex = 9;
            // 
            // buttonCheckInvoices
            // 
            this.buttonCheckInvoices.Location = new System.Drawing.Point(529, 114);
            this.buttonCheckInvoices.Name = "buttonCheckInvoices";
            this.buttonCheckInvoices.Size = new System.Drawing.Size(217, 23);
            this.buttonCheckInvoices.TabIndex = 2;
            this.buttonCheckInvoices.Text = "بررسی فاکتور گروهی";
            this.buttonCheckInvoices.UseVisualStyleBackColor = true;
            this.buttonCheckInvoices.Click += new System.EventHandler(this.buttonCheckInvoices_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(699, 30);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(47, 15);
            this.label15.TabIndex = 34;
            this.label15.Text = "وضعیت";
            // 
            // cmbFactorStatus
            // 
            this.cmbFactorStatus.FormattingEnabled = true;
            this.cmbFactorStatus.Items.AddRange(new object[] {
            "ارسال نشده",
            "با موفقیت ارسال و تایید شده",
            "خطا در هنگام ارسال ",
            "خطای قطع اینترنت یا تایم اوت در ارسال",
            "ارسال موفق در صف تایید",
            "خطا در تایید صورتحساب",
            "ارسال مجدد با شماره فاکتور قبلی",
            "تایم اوت در ارسال مجدد",
            "تایم اوت در تایید صورتحساب",
            "خطا در واکشی از پیرامید",
            "خطای پیش بینی نشده"});
            this.cmbFactorStatus.Location = new System.Drawing.Point(529, 27);
            this.cmbFactorStatus.Name = "cmbFactorStatus";
            this.cmbFactorStatus.Size = new System.Drawing.Size(121, 23);
            this.cmbFactorStatus.TabIndex = 38;
            // 
            // textBoxInquiryByReferenceId
            // 
            this.textBoxInquiryByReferenceId.FormattingEnabled = true;
            this.textBoxInquiryByReferenceId.ItemHeight = 15;
            this.textBoxInquiryByReferenceId.Location = new System.Drawing.Point(9, 81);
            this.textBoxInquiryByReferenceId.Name = "textBoxInquiryByReferenceId";
            this.textBoxInquiryByReferenceId.Size = new System.Drawing.Size(761, 229);
            this.textBoxInquiryByReferenceId.TabIndex = 40;
            // 
            // textBoxInquiryByUid
            // 
            this.textBoxInquiryByUid.Location = new System.Drawing.Point(594, 10);
            this.textBoxInquiryByUid.Name = "textBoxInquiryByUid";
            this.textBoxInquiryByUid.Size = new System.Drawing.Size(144, 23);
            this.textBoxInquiryByUid.TabIndex = 41;
            // 
            // listBoxFactorNumbers
            // 
            this.listBoxFactorNumbers.FormattingEnabled = true;
            this.listBoxFactorNumbers.ItemHeight = 15;
            this.listBoxFactorNumbers.Location = new System.Drawing.Point(9, 24);
            this.listBoxFactorNumbers.Name = "listBoxFactorNumbers";
            this.listBoxFactorNumbers.Size = new System.Drawing.Size(761, 274);
            this.listBoxFactorNumbers.TabIndex = 42;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(643, 6);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(127, 15);
            this.label17.TabIndex = 34;
            this.label17.Text = "شماره فاکتورهای انتخابی";
            // 
            // buttonCheckBatchInvoice
            // 
            this.buttonCheckBatchInvoice.Location = new System.Drawing.Point(437, 314);
            this.buttonCheckBatchInvoice.Name = "buttonCheckBatchInvoice";
            this.buttonCheckBatchInvoice.Size = new System.Drawing.Size(173, 23);
            this.buttonCheckBatchInvoice.TabIndex = 2;
            this.buttonCheckBatchInvoice.Text = "بررسی فاکتور گروهی";
            this.buttonCheckBatchInvoice.UseVisualStyleBackColor = true;
            this.buttonCheckBatchInvoice.Click += new System.EventHandler(this.buttonCheckBatchInvoice_Click);
            // 
            // buttonSendBatchFactors
            // 
            this.buttonSendBatchFactors.Location = new System.Drawing.Point(610, 314);
            this.buttonSendBatchFactors.Name = "buttonSendBatchFactors";
            this.buttonSendBatchFactors.Size = new System.Drawing.Size(160, 23);
            this.buttonSendBatchFactors.TabIndex = 36;
            this.buttonSendBatchFactors.Text = "ارسال فاکتورهای انتخابی";
            this.buttonSendBatchFactors.UseVisualStyleBackColor = true;
            this.buttonSendBatchFactors.Click += new System.EventHandler(this.buttonSendBatchFactors_Click);
            // 
            // buttonCheckInvoice
            // 
            this.buttonCheckInvoice.Location = new System.Drawing.Point(557, 75);
            this.buttonCheckInvoice.Name = "buttonCheckInvoice";
            this.buttonCheckInvoice.Size = new System.Drawing.Size(197, 23);
            this.buttonCheckInvoice.TabIndex = 2;
            this.buttonCheckInvoice.Text = "بررسی فاکتور";
            this.buttonCheckInvoice.UseVisualStyleBackColor = true;
            this.buttonCheckInvoice.Click += new System.EventHandler(this.buttonCheckInvoice_Click);
            // 
            // buttonSendInvoiceNumber
            // 
            this.buttonSendInvoiceNumber.Location = new System.Drawing.Point(557, 46);
            this.buttonSendInvoiceNumber.Name = "buttonSendInvoiceNumber";
            this.buttonSendInvoiceNumber.Size = new System.Drawing.Size(197, 23);
            this.buttonSendInvoiceNumber.TabIndex = 14;
            this.buttonSendInvoiceNumber.Text = "ارسال فاکتور";
            this.buttonSendInvoiceNumber.UseVisualStyleBackColor = true;
            this.buttonSendInvoiceNumber.Click += new System.EventHandler(this.buttonSendInvoiceNumber_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(687, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(76, 15);
            this.label5.TabIndex = 12;
            this.label5.Text = "شماره فاکتور :";
            // 
            // textBoxInvoiceNumber
            // 
            this.textBoxInvoiceNumber.Location = new System.Drawing.Point(557, 17);
            this.textBoxInvoiceNumber.Name = "textBoxInvoiceNumber";
            this.textBoxInvoiceNumber.Size = new System.Drawing.Size(124, 23);
            this.textBoxInvoiceNumber.TabIndex = 13;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Location = new System.Drawing.Point(5, 197);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.tabControl1.RightToLeftLayout = true;
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(785, 371);
            this.tabControl1.TabIndex = 43;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 24);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(777, 343);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "ارسال فاکتور تکی";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Controls.Add(this.buttonGetInvoice);
            this.panel1.Controls.Add(this.buttonSendInvoiceNumber);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.textBoxInvoiceNumber);
            this.panel1.Controls.Add(this.buttonCheckInvoice);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(771, 337);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // buttonGetInvoice
            // 
            this.buttonGetInvoice.Location = new System.Drawing.Point(557, 104);
            this.buttonGetInvoice.Name = "buttonGetInvoice";
            this.buttonGetInvoice.Size = new System.Drawing.Size(197, 23);
            this.buttonGetInvoice.TabIndex = 25;
            this.buttonGetInvoice.Text = "بررسی داخلی";
            this.buttonGetInvoice.UseVisualStyleBackColor = true;
            this.buttonGetInvoice.Click += new System.EventHandler(this.buttonGetInvoice_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Location = new System.Drawing.Point(4, 24);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(777, 343);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "ارسال فاکتور بر اساس وضعیت";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Controls.Add(this.textBoxSendInvoiceRowCount);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.cmbFactorStatus);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Controls.Add(this.buttonSendInvoicesNumber);
            this.panel2.Controls.Add(this.buttonCheckInvoices);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(771, 337);
            this.panel2.TabIndex = 44;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.LightGray;
            this.tabPage3.Controls.Add(this.textBoxInquiryByUid);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.textBoxInquiryByReferenceId);
            this.tabPage3.Controls.Add(this.label8);
            this.tabPage3.Controls.Add(this.textBoxInquiryByTime);
            this.tabPage3.Controls.Add(this.label9);
            this.tabPage3.Controls.Add(this.label10);
            this.tabPage3.Controls.Add(this.textBoxInquiryByTimeRangeStart);
            this.tabPage3.Controls.Add(this.textBoxInquiryByTimeRangeEnd);
            this.tabPage3.Controls.Add(this.buttonInquiryByTimeRange);
            this.tabPage3.Controls.Add(this.buttonInquiryByUid);
            this.tabPage3.Controls.Add(this.buttonInquiryByReferenceId);
            this.tabPage3.Controls.Add(this.buttonInquiryByTime);
            this.tabPage3.Location = new System.Drawing.Point(4, 24);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(777, 343);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "بررسی فاکتور";
            // 
            // tabPage4
            // 
            this.tabPage4.BackColor = System.Drawing.Color.LightGray;
            this.tabPage4.Controls.Add(this.label17);
            this.tabPage4.Controls.Add(this.buttonSendBatchFactors);
            this.tabPage4.Controls.Add(this.listBoxFactorNumbers);
            this.tabPage4.Controls.Add(this.buttonCheckBatchInvoice);
            this.tabPage4.Location = new System.Drawing.Point(4, 24);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(777, 343);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "ارسال فاکتورهای انتخابی";
            // 
            // tabPage5
            // 
            this.tabPage5.BackColor = System.Drawing.Color.LightGray;
            this.tabPage5.Location = new System.Drawing.Point(4, 24);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(777, 343);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "بررسی داخلی";
            // 
            // listView1
            // 
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.Location = new System.Drawing.Point(9, 567);
            this.listView1.Name = "listView1";
            this.listView1.RightToLeftLayout = true;
            this.listView1.Size = new System.Drawing.Size(781, 97);
            this.listView1.TabIndex = 15;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxPrivateKey);
            this.groupBox1.Location = new System.Drawing.Point(12, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(415, 152);
            this.groupBox1.TabIndex = 44;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "کلید خصوصی";
            // 
            // textBoxLog
            // 
            this.textBoxLog.Location = new System.Drawing.Point(16, 670);
            this.textBoxLog.Multiline = true;
            this.textBoxLog.Name = "textBoxLog";
            this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxLog.Size = new System.Drawing.Size(774, 128);
            this.textBoxLog.TabIndex = 4;
            // 
            // labelControl2
            // 
            this.labelControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labelControl2.Location = new System.Drawing.Point(332, 168);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(51, 13);
            this.labelControl2.TabIndex = 47;
            this.labelControl2.Text = "نوع فاکتور :";
            // 
            // rdbDrug
            // 
            this.rdbDrug.AutoSize = true;
            this.rdbDrug.Location = new System.Drawing.Point(185, 165);
            this.rdbDrug.Name = "rdbDrug";
            this.rdbDrug.Size = new System.Drawing.Size(64, 19);
            this.rdbDrug.TabIndex = 45;
            this.rdbDrug.Text = "داروخانه";
            this.rdbDrug.UseVisualStyleBackColor = true;
            // 
            // rdbSale
            // 
            this.rdbSale.AutoSize = true;
            this.rdbSale.Checked = true;
            this.rdbSale.Location = new System.Drawing.Point(255, 165);
            this.rdbSale.Name = "rdbSale";
            this.rdbSale.Size = new System.Drawing.Size(55, 19);
            this.rdbSale.TabIndex = 46;
            this.rdbSale.TabStop = true;
            this.rdbSale.Text = "فروش";
            this.rdbSale.UseVisualStyleBackColor = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 791);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.rdbDrug);
            this.Controls.Add(this.rdbSale);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.textBoxGetEconomicCodeInformation);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.buttonGetEconomicCodeInformation);
            this.Controls.Add(this.textBoxBaseUrl);
            this.Controls.Add(this.textBoxMemoryId);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonGetFiscalInformation);
            this.Controls.Add(this.buttonGetToken);
            this.Controls.Add(this.buttonGetServerInformation);
            this.Controls.Add(this.textBoxLog);
            this.Name = "FormMain";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Text = "Form1";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonGetServerInformation;
        private System.Windows.Forms.Button buttonGetToken;
        private System.Windows.Forms.Button buttonGetFiscalInformation;
        private System.Windows.Forms.TextBox textBoxMemoryId;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonInquiryByUid;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button buttonInquiryByReferenceId;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonInquiryByTime;
        private System.Windows.Forms.TextBox textBoxInquiryByTime;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button buttonInquiryByTimeRange;
        private System.Windows.Forms.TextBox textBoxInquiryByTimeRangeStart;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxInquiryByTimeRangeEnd;
        private System.Windows.Forms.TextBox textBoxGetEconomicCodeInformation;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button buttonGetEconomicCodeInformation;
        private System.Windows.Forms.TextBox textBoxPrivateKey;
        private System.Windows.Forms.Button buttonSendInvoicesNumber;
        private System.Windows.Forms.TextBox textBoxSendInvoiceRowCount;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxBaseUrl;
        private System.Windows.Forms.Button buttonCheckInvoices;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cmbFactorStatus;
        private System.Windows.Forms.ListBox textBoxInquiryByReferenceId;
        private System.Windows.Forms.TextBox textBoxInquiryByUid;
        private System.Windows.Forms.ListBox listBoxFactorNumbers;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button buttonCheckBatchInvoice;
        private System.Windows.Forms.Button buttonSendBatchFactors;
        private System.Windows.Forms.Button buttonCheckInvoice;
        private System.Windows.Forms.Button buttonSendInvoiceNumber;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxInvoiceNumber;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button buttonGetInvoice;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxLog;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private System.Windows.Forms.RadioButton rdbDrug;
        private System.Windows.Forms.RadioButton rdbSale;
    }
}
