namespace Welledex.FinancialTools.Desktop
{
    partial class FrmSaleAndReturnInvoices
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
            this.panel1 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            rbtnWholesale = new System.Windows.Forms.RadioButton();
            rbtnKhRetail = new System.Windows.Forms.RadioButton();
            rbtnRetail = new System.Windows.Forms.RadioButton();
            btnSearch = new DevExpress.XtraEditors.SimpleButton();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            txtToDate = new DevExpress.XtraEditors.TextEdit();
            txtFromDate = new DevExpress.XtraEditors.TextEdit();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            clmInvoiceId = new DevExpress.XtraGrid.Columns.GridColumn();
            clmInvoiceNo = new DevExpress.XtraGrid.Columns.GridColumn();
            clmInvoiceType = new DevExpress.XtraGrid.Columns.GridColumn();
            clmInvoiceAmount = new DevExpress.XtraGrid.Columns.GridColumn();
            clmCreatedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            clmInvoiceDate = new DevExpress.XtraGrid.Columns.GridColumn();
            clmDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            clmWarehouse = new DevExpress.XtraGrid.Columns.GridColumn();
            clmCustomer = new DevExpress.XtraGrid.Columns.GridColumn();
            clmStoreCode = new DevExpress.XtraGrid.Columns.GridColumn();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            btnSendInvoice = new DevExpress.XtraEditors.SimpleButton();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)txtToDate.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)txtFromDate.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(btnSearch);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(txtToDate);
            panel1.Controls.Add(txtFromDate);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(1143, 65);
            panel1.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            panel2.Controls.Add(rbtnWholesale);
            panel2.Controls.Add(rbtnKhRetail);
            panel2.Controls.Add(rbtnRetail);
            panel2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            panel2.Location = new System.Drawing.Point(396, 13);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(326, 32);
            panel2.TabIndex = 2;
            // 
            // rbtnWholesale
            // 
            rbtnWholesale.AutoSize = true;
            rbtnWholesale.Location = new System.Drawing.Point(9, 3);
            rbtnWholesale.Name = "rbtnWholesale";
            rbtnWholesale.Size = new System.Drawing.Size(128, 25);
            rbtnWholesale.TabIndex = 0;
            rbtnWholesale.Text = "عمده فروشی";
            rbtnWholesale.UseVisualStyleBackColor = true;
            // 
            // rbtnKhRetail
            // 
            rbtnKhRetail.AutoSize = true;
            rbtnKhRetail.Location = new System.Drawing.Point(211, 4);
            rbtnKhRetail.Name = "rbtnKhRetail";
            rbtnKhRetail.Size = new System.Drawing.Size(112, 25);
            rbtnKhRetail.TabIndex = 0;
            rbtnKhRetail.Text = "خرده فروش";
            rbtnKhRetail.UseVisualStyleBackColor = true;
            // 
            // rbtnRetail
            // 
            rbtnRetail.AutoSize = true;
            rbtnRetail.Checked = true;
            rbtnRetail.Location = new System.Drawing.Point(134, 3);
            rbtnRetail.Name = "rbtnRetail";
            rbtnRetail.Size = new System.Drawing.Size(73, 25);
            rbtnRetail.TabIndex = 0;
            rbtnRetail.TabStop = true;
            rbtnRetail.Text = "فروش";
            rbtnRetail.UseVisualStyleBackColor = true;
            // 
            // btnSearch
            // 
            btnSearch.Location = new System.Drawing.Point(9, 19);
            btnSearch.Name = "btnSearch";
            btnSearch.Size = new System.Drawing.Size(75, 31);
            btnSearch.TabIndex = 3;
            btnSearch.Text = "جستجو";
            btnSearch.Click += btnSearch_Click;
            // 
            // label2
            // 
            label2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            label2.Location = new System.Drawing.Point(834, 22);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(90, 21);
            label2.TabIndex = 2;
            label2.Text = "تاریخ پایان :";
            // 
            // label1
            // 
            label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            label1.Location = new System.Drawing.Point(1036, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(95, 21);
            label1.TabIndex = 2;
            label1.Text = "تاریخ شروع:";
            // 
            // txtToDate
            // 
            txtToDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            txtToDate.Location = new System.Drawing.Point(728, 15);
            txtToDate.Name = "txtToDate";
            txtToDate.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            txtToDate.Properties.Appearance.Options.UseFont = true;
            txtToDate.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
            txtToDate.Properties.MaskSettings.Set("MaskManagerSignature", "isOptimistic=False");
            txtToDate.Properties.MaskSettings.Set("mask", "(1[3-4][0-9][0-9])/((0[1-6]/((0[1-9])|([1-2][0-9])|(3[0-1])))|((((0[7-9])|(1[0-1]))/((0[1-9])|([1-2][0-9])|(3[0]))))|((((1[2]))/((0[1-9])|([1-2][0-9])))))");
            txtToDate.Size = new System.Drawing.Size(100, 28);
            txtToDate.TabIndex = 1;
            // 
            // txtFromDate
            // 
            txtFromDate.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            txtFromDate.Location = new System.Drawing.Point(930, 17);
            txtFromDate.Name = "txtFromDate";
            txtFromDate.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            txtFromDate.Properties.Appearance.Options.UseFont = true;
            txtFromDate.Properties.MaskSettings.Set("MaskManagerType", typeof(DevExpress.Data.Mask.RegExpMaskManager));
            txtFromDate.Properties.MaskSettings.Set("MaskManagerSignature", "isOptimistic=False");
            txtFromDate.Properties.MaskSettings.Set("mask", "(1[3-4][0-9][0-9])/((0[1-6]/((0[1-9])|([1-2][0-9])|(3[0-1])))|((((0[7-9])|(1[0-1]))/((0[1-9])|([1-2][0-9])|(3[0]))))|((((1[2]))/((0[1-9])|([1-2][0-9])))))");
            txtFromDate.Size = new System.Drawing.Size(100, 28);
            txtFromDate.TabIndex = 0;
            // 
            // gridControl1
            // 
            gridControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gridControl1.Location = new System.Drawing.Point(0, 65);
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new System.Drawing.Size(1143, 373);
            gridControl1.TabIndex = 1;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // gridView1
            // 
            gridView1.Appearance.HeaderPanel.FontStyleDelta = System.Drawing.FontStyle.Bold;
            gridView1.Appearance.HeaderPanel.Options.UseFont = true;
            gridView1.Appearance.HeaderPanel.Options.UseTextOptions = true;
            gridView1.Appearance.HeaderPanel.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridView1.Appearance.Row.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            gridView1.Appearance.Row.Options.UseFont = true;
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { clmInvoiceId, clmInvoiceNo, clmInvoiceType, clmInvoiceAmount, clmCreatedOn, clmInvoiceDate, clmDescription, clmWarehouse, clmCustomer, clmStoreCode });
            gridView1.DetailHeight = 373;
            gridView1.GridControl = gridControl1;
            gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] { new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "InvoiceAmount", clmInvoiceAmount, "") });
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsBehavior.ReadOnly = true;
            gridView1.OptionsEditForm.PopupEditFormWidth = 612;
            gridView1.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.True;
            gridView1.OptionsMenu.ShowFooterItem = true;
            gridView1.OptionsMenu.ShowGroupSummaryEditorItem = true;
            gridView1.OptionsMenu.ShowSummaryItemMode = DevExpress.Utils.DefaultBoolean.True;
            gridView1.OptionsSelection.MultiSelect = true;
            gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gridView1.OptionsView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleAlways;
            gridView1.OptionsView.ShowFooter = true;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // clmInvoiceId
            // 
            clmInvoiceId.Caption = "شماره صورتحساب";
            clmInvoiceId.FieldName = "InvoiceId";
            clmInvoiceId.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            clmInvoiceId.Name = "clmInvoiceId";
            clmInvoiceId.Visible = true;
            clmInvoiceId.VisibleIndex = 1;
            clmInvoiceId.Width = 50;
            // 
            // clmInvoiceNo
            // 
            clmInvoiceNo.Caption = "شماره فاکتور";
            clmInvoiceNo.FieldName = "InvoiceNo";
            clmInvoiceNo.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            clmInvoiceNo.Name = "clmInvoiceNo";
            clmInvoiceNo.Visible = true;
            clmInvoiceNo.VisibleIndex = 2;
            clmInvoiceNo.Width = 50;
            // 
            // clmInvoiceType
            // 
            clmInvoiceType.Caption = "نوع فاکتور";
            clmInvoiceType.FieldName = "InvoiceTypeStr";
            clmInvoiceType.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            clmInvoiceType.Name = "clmInvoiceType";
            clmInvoiceType.Visible = true;
            clmInvoiceType.VisibleIndex = 3;
            clmInvoiceType.Width = 100;
            // 
            // clmInvoiceAmount
            // 
            clmInvoiceAmount.Caption = "جمع فاکتور";
            clmInvoiceAmount.DisplayFormat.FormatString = "###,###";
            clmInvoiceAmount.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            clmInvoiceAmount.FieldName = "InvoiceAmount";
            clmInvoiceAmount.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            clmInvoiceAmount.Name = "clmInvoiceAmount";
            clmInvoiceAmount.Visible = true;
            clmInvoiceAmount.VisibleIndex = 4;
            clmInvoiceAmount.Width = 122;
            // 
            // clmCreatedOn
            // 
            clmCreatedOn.Caption = "تاریخ صدور فاکتور";
            clmCreatedOn.FieldName = "CreatedOn";
            clmCreatedOn.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            clmCreatedOn.Name = "clmCreatedOn";
            clmCreatedOn.Visible = true;
            clmCreatedOn.VisibleIndex = 5;
            clmCreatedOn.Width = 100;
            // 
            // clmInvoiceDate
            // 
            clmInvoiceDate.Caption = "تاریخ فاکتور";
            clmInvoiceDate.FieldName = "InvoiceDate";
            clmInvoiceDate.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            clmInvoiceDate.Name = "clmInvoiceDate";
            clmInvoiceDate.Visible = true;
            clmInvoiceDate.VisibleIndex = 6;
            clmInvoiceDate.Width = 100;
            // 
            // clmDescription
            // 
            clmDescription.Caption = "شرح فاکتور";
            clmDescription.FieldName = "Description";
            clmDescription.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            clmDescription.Name = "clmDescription";
            clmDescription.Visible = true;
            clmDescription.VisibleIndex = 10;
            clmDescription.Width = 178;
            // 
            // clmWarehouse
            // 
            clmWarehouse.Caption = "انبار";
            clmWarehouse.FieldName = "warehouse";
            clmWarehouse.Name = "clmWarehouse";
            clmWarehouse.Visible = true;
            clmWarehouse.VisibleIndex = 7;
            // 
            // clmCustomer
            // 
            clmCustomer.Caption = "نام خریدار";
            clmCustomer.FieldName = "customer";
            clmCustomer.Name = "clmCustomer";
            clmCustomer.Visible = true;
            clmCustomer.VisibleIndex = 8;
            // 
            // clmStoreCode
            // 
            clmStoreCode.Caption = "کد شعبه";
            clmStoreCode.FieldName = "store_code";
            clmStoreCode.Name = "clmStoreCode";
            clmStoreCode.Visible = true;
            clmStoreCode.VisibleIndex = 9;
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(btnSendInvoice);
            panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            panelControl1.Location = new System.Drawing.Point(0, 438);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new System.Drawing.Size(1143, 42);
            panelControl1.TabIndex = 1;
            // 
            // btnSendInvoice
            // 
            btnSendInvoice.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnSendInvoice.Location = new System.Drawing.Point(5, 5);
            btnSendInvoice.Name = "btnSendInvoice";
            btnSendInvoice.Size = new System.Drawing.Size(121, 31);
            btnSendInvoice.TabIndex = 0;
            btnSendInvoice.Text = "ارسال صورتحساب";
            btnSendInvoice.Click += btnSendInvoice_Click;
            // 
            // FrmSaleAndReturnInvoices
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1143, 480);
            Controls.Add(gridControl1);
            Controls.Add(panelControl1);
            Controls.Add(panel1);
            Name = "FrmSaleAndReturnInvoices";
            Text = "لیست فاکتورهای ارسال نشده";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)txtToDate.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)txtFromDate.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraEditors.TextEdit txtFromDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.TextEdit txtToDate;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rbtnWholesale;
        private System.Windows.Forms.RadioButton rbtnRetail;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnSendInvoice;
        private DevExpress.XtraEditors.SimpleButton btnSearch;
        private DevExpress.XtraGrid.Columns.GridColumn clmInvoiceId;
        private DevExpress.XtraGrid.Columns.GridColumn clmInvoiceNo;
        private DevExpress.XtraGrid.Columns.GridColumn clmInvoiceType;
        private DevExpress.XtraGrid.Columns.GridColumn clmInvoiceAmount;
        private DevExpress.XtraGrid.Columns.GridColumn clmCreatedOn;
        private DevExpress.XtraGrid.Columns.GridColumn clmInvoiceDate;
        private DevExpress.XtraGrid.Columns.GridColumn clmDescription;
        private System.Windows.Forms.RadioButton rbtnKhRetail;
        private DevExpress.XtraGrid.Columns.GridColumn clmWarehouse;
        private DevExpress.XtraGrid.Columns.GridColumn clmCustomer;
        private DevExpress.XtraGrid.Columns.GridColumn clmStoreCode;
    }
}
