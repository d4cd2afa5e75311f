// Stand-in for the commercial DevExpress WinForms controls: GridControl, GridView, GridColumn and the summary
// types, built on the plain WinForms DataGridView. The grid shows its DataSource in the view's visible columns
// with a check-box column for row selection; the footer shows the computed column sums.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    /// <summary>
    /// Setting DataSource, or calling RefreshDataSource, turns a sequence into rows (a single
    /// object becomes one row, and nulls are dropped). It then rebuilds the DataGridView from
    /// MainView's visible columns, ordered by VisibleIndex, with each cell formatted by its column.
    /// The check-box mode adds a leading selection column. Because columns are read only at
    /// refresh, MainView and its columns must be set first. The footer then recomputes the
    /// summaries. GetSelectedRows and GetRow use positions in that row list.
    /// </summary>
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { Value, DisplayText }

    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(Data.SummaryItemType summaryType, string fieldName, string displayFormat)
        {
            SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat;
        }
        public Data.SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(Data.SummaryItemType summaryType, string fieldName, string displayFormat) : base(summaryType, fieldName, displayFormat) { }
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem(Data.SummaryItemType summaryType, string fieldName, GridColumn showInColumn, string displayFormat) : base(summaryType, fieldName, displayFormat)
        {
            ShowInGroupColumnFooter = showInColumn;
        }
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridSummaryItemCollection : List<GridSummaryItem> { }

    public class ViewCollection : List<BaseView> { }

    /// <summary>A DataGridView with a footer line for the column sums.</summary>
    public class GridControl : Panel, ISupportInitialize
    {
        private readonly DataGridView table = new DataGridView();
        private readonly Label footer = new Label();
        private GridView mainView;
        private object dataSource;

        public GridControl()
        {
            table.Dock = DockStyle.Fill;
            table.AllowUserToAddRows = false;
            table.AllowUserToDeleteRows = false;
            table.RowHeadersVisible = false;
            table.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            table.AutoGenerateColumns = false;
            table.CurrentCellDirtyStateChanged += (s, e) => { if (table.IsCurrentCellDirty) table.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            table.ColumnHeaderMouseClick += (s, e) =>
            {
                if (e.ColumnIndex != 0 || !(table.Columns[0] is DataGridViewCheckBoxColumn)) return;
                var all = table.Rows.Cast<DataGridViewRow>().All(r => true.Equals(r.Cells[0].Value));
                foreach (DataGridViewRow r in table.Rows) r.Cells[0].Value = !all;
            };
            footer.Dock = DockStyle.Bottom;
            footer.Height = 22;
            footer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            Controls.Add(table);
            Controls.Add(footer);
        }

        public DataGridView Table => table;
        public Label Footer => footer;
        public ViewCollection ViewCollection { get; } = new ViewCollection();

        public GridView MainView
        {
            get => mainView;
            set { mainView = value; if (value != null) value.GridControl = this; }
        }

        public object DataSource
        {
            get => dataSource;
            set { dataSource = value; RefreshDataSource(); }
        }

        internal List<object> Rows { get; } = new List<object>();

        public void RefreshDataSource()
        {
            Rows.Clear();
            if (dataSource is IEnumerable items && !(dataSource is string))
                Rows.AddRange(items.Cast<object>().Where(x => x != null));
            else if (dataSource != null)
                Rows.Add(dataSource);

            var view = mainView ?? new GridView();
            var columns = view.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            table.Rows.Clear();
            table.Columns.Clear();
            var checkBoxes = view.OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect;
            if (checkBoxes)
                table.Columns.Add(new DataGridViewCheckBoxColumn { Name = "__select", HeaderText = "✓", Width = 30, ReadOnly = false });
            foreach (var column in columns)
                table.Columns.Add(new DataGridViewTextBoxColumn { Name = column.FieldName, HeaderText = column.Caption, Width = Math.Max(column.Width, 60), ReadOnly = true });
            foreach (var row in Rows)
            {
                var values = new List<object>();
                if (checkBoxes) values.Add(false);
                values.AddRange(columns.Select(c => (object)c.FormatValue(GetValue(row, c.FieldName))));
                table.Rows.Add(values.ToArray());
            }
            UpdateFooter();
        }

        internal static object GetValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            if (row is IDictionary dictionary) return dictionary[fieldName];
            var property = TypeDescriptor.GetProperties(row).Find(fieldName, true);
            return property?.GetValue(row);
        }

        private void UpdateFooter()
        {
            var view = mainView;
            if (view == null || !view.OptionsView.ShowFooter) { footer.Visible = false; return; }
            footer.Visible = true;
            var parts = new List<string>();
            foreach (var column in view.Columns)
                foreach (var item in column.Summary)
                {
                    var field = string.IsNullOrEmpty(item.FieldName) ? column.FieldName : item.FieldName;
                    var values = Rows.Select(r => GetValue(r, field)).Where(v => v != null).ToList();
                    object result;
                    switch (item.SummaryType)
                    {
                        case Data.SummaryItemType.Count: result = values.Count; break;
                        case Data.SummaryItemType.Sum: result = values.Sum(v => Convert.ToDecimal(v, CultureInfo.InvariantCulture)); break;
                        // Min, Max, Average and Custom summaries are skipped and left off the
                        // footer, unlike DevExpress, which computes Min, Max and Average itself.
                        default: continue;
                    }
                    var format = string.IsNullOrEmpty(item.DisplayFormat) ? "{0}" : item.DisplayFormat;
                    parts.Add($"{column.Caption}: {string.Format(CultureInfo.InvariantCulture, format, result)}");
                }
            footer.Text = string.Join("    ", parts);
        }

        internal int[] CheckedRowHandles()
        {
            if (table.Columns.Count > 0 && table.Columns[0] is DataGridViewCheckBoxColumn)
                return table.Rows.Cast<DataGridViewRow>().Where(r => true.Equals(r.Cells[0].Value)).Select(r => r.Index).ToArray();
            return table.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        public string Caption { get; set; } = "";
        public string FieldName { get; set; } = "";
        public ColumnFilterMode FilterMode { get; set; }
        public string Name { get; set; } = "";
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; } = 75;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public GridSummaryItemCollection Summary { get; } = new GridSummaryItemCollection();

        internal string FormatValue(object value)
        {
            if (value == null) return "";
            if (!string.IsNullOrEmpty(DisplayFormat.FormatString) && value is IFormattable formattable)
                return formattable.ToString(DisplayFormat.FormatString, CultureInfo.InvariantCulture);
            return value.ToString();
        }
    }

    public class GridColumnCollection : List<GridColumn>
    {
        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public GridColumn ColumnByFieldName(string fieldName) => this[fieldName];
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; } = "";
        public GridControl GridControl { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }

    public class GridViewAppearances
    {
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject Row { get; } = new AppearanceObject();
    }

    public class OptionsBehavior { public bool Editable { get; set; } = true; public bool ReadOnly { get; set; } }
    public class OptionsEditForm { public int PopupEditFormWidth { get; set; } }
    public class OptionsMenu
    {
        public DefaultBoolean ShowAddNewSummaryItem { get; set; }
        public bool ShowFooterItem { get; set; }
        public bool ShowGroupSummaryEditorItem { get; set; }
        public DefaultBoolean ShowSummaryItemMode { get; set; }
    }
    public class OptionsSelection { public bool MultiSelect { get; set; } public GridMultiSelectMode MultiSelectMode { get; set; } }
    public class OptionsView
    {
        public GroupFooterShowMode GroupFooterShowMode { get; set; }
        public bool ShowFooter { get; set; }
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridView : BaseView
    {
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public int DetailHeight { get; set; }
        /// <summary>
        /// Group summaries are kept but never computed or shown, and rows are never grouped, unlike
        /// DevExpress, which shows them in group rows and group footers.
        /// </summary>
        public GridSummaryItemCollection GroupSummary { get; } = new GridSummaryItemCollection();
        public OptionsBehavior OptionsBehavior { get; } = new OptionsBehavior();
        public OptionsEditForm OptionsEditForm { get; } = new OptionsEditForm();
        public OptionsMenu OptionsMenu { get; } = new OptionsMenu();
        public OptionsSelection OptionsSelection { get; } = new OptionsSelection();
        public OptionsView OptionsView { get; } = new OptionsView();

        /// <summary>The handles (row indexes) of the checked rows.</summary>
        public int[] GetSelectedRows() => GridControl?.CheckedRowHandles() ?? new int[0];

        public object GetRow(int rowHandle) =>
            GridControl != null && rowHandle >= 0 && rowHandle < GridControl.Rows.Count ? GridControl.Rows[rowHandle] : null;

        public int RowCount => GridControl?.Rows.Count ?? 0;
    }
}
