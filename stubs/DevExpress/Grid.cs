// Stand-in for DevExpress XtraGrid: grid control, GridView on a virtual-mode DataGridView, CardView as cards.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Only Expression exists here; DevExpress also compares a column with Value1 by Equal, Between
    /// and other conditions.
    /// </summary>
    public enum FormatConditionEnum { Expression }

    public class GridControl : Control, ISupportInitialize
    {
        private object dataSource;
        private IBindingList bindingList;
        private BaseView mainView;

        public GridControl()
        {
            Size = new Size(400, 200);
            ViewCollection = new ViewRepositoryCollection(view => view.Grid = view.Grid ?? this);
        }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (bindingList != null)
                    bindingList.ListChanged -= OnListChanged;
                dataSource = value;
                bindingList = DataHelper.Rows(value) as IBindingList;
                if (bindingList != null)
                    bindingList.ListChanged += OnListChanged;
                if (mainView != null)
                    mainView.OnDataSourceChanged();
            }
        }

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                if (mainView != null)
                    Controls.Remove(mainView.Display);
                mainView = value;
                if (mainView == null)
                    return;
                mainView.Grid = this;
                mainView.Display.Dock = DockStyle.Fill;
                Controls.Add(mainView.Display);
                mainView.OnDataSourceChanged();
            }
        }

        public object MenuManager { get; set; }

        public ViewRepositoryCollection ViewCollection { get; private set; }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (mainView != null)
                mainView.RefreshData();
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            if (mainView != null)
                mainView.RefreshData();
        }
    }

    public class ViewRepositoryCollection : ItemCollection<BaseView>
    {
        internal ViewRepositoryCollection(Action<BaseView> added) : base(added) { }
    }

    // Makes matching rows bold; an Expression of the form "[field] = value" is understood.
    public class StyleFormatCondition
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public bool ApplyToRow { get; set; }

        public GridColumn Column { get; set; }

        public FormatConditionEnum Condition { get; set; }

        public string Expression { get; set; }

        public object Value1 { get; set; }

        internal bool Match(object row)
        {
            // Any other Expression matches no row, and Condition and Value1 are ignored, unlike
            // DevExpress, which evaluates the full criteria syntax.
            Match match = Regex.Match(Expression ?? string.Empty, @"^\s*\[([\w.]+)\]\s*=\s*'?([^']*?)'?\s*$");
            object value = match.Success ? DataHelper.GetValue(row, match.Groups[1].Value) : null;
            return value != null && string.Equals(value.ToString(), match.Groups[2].Value, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class StyleFormatConditionCollection : ItemCollection<StyleFormatCondition> { }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        private string caption;
        private string fieldName;
        private bool visible;
        private int visibleIndex = -1;
        private RepositoryItem columnEdit;

        internal ColumnView View { get; set; }

        public string Name { get; set; }

        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }

        public string FieldName { get { return fieldName; } set { fieldName = value; OnChanged(); } }

        // Setting VisibleIndex (0 or more) shows the column, like Visible.
        public bool Visible
        {
            get { return visible; }
            set { visible = value; visibleIndex = value ? visibleIndex : -1; OnChanged(); }
        }

        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; visible = value >= 0; OnChanged(); } }

        public FormatInfo DisplayFormat { get; } = new FormatInfo();

        // Editor of the cells: a check edit shows check boxes, an image combo its descriptions.
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; OnChanged(); } }

        internal string Header { get { return string.IsNullOrEmpty(caption) ? fieldName : caption; } }

        internal object GetDisplayValue(object row)
        {
            object value = DataHelper.GetValue(row, fieldName);
            return DisplayFormat.Format(columnEdit != null ? columnEdit.GetDisplayValue(value) : value);
        }

        private void OnChanged()
        {
            if (View != null)
                View.OnColumnsChanged();
        }
    }

    public class GridColumnCollection : ItemCollection<GridColumn>
    {
        internal GridColumnCollection(Action<GridColumn> added) : base(added) { }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; private set; }

        public ColumnSortOrder SortOrder { get; private set; }
    }

    public class GridColumnSortInfoCollection : ItemCollection<GridColumnSortInfo>
    {
        internal GridColumnSortInfoCollection(Action<GridColumnSortInfo> added) : base(added) { }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }

        // Also makes this view the grid's main view when it has none.
        public GridControl GridControl
        {
            get { return Grid; }
            set
            {
                Grid = value;
                if (value != null && value.MainView == null)
                    value.MainView = this;
            }
        }

        internal GridControl Grid { get; set; }

        internal abstract Control Display { get; }

        public abstract void RefreshData();

        internal virtual void OnDataSourceChanged()
        {
            RefreshData();
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            RefreshData();
        }
    }

    public class ColumnViewOptionsBehavior
    {
        private readonly ColumnView owner;
        private bool editable = true;

        internal ColumnViewOptionsBehavior(ColumnView owner)
        {
            this.owner = owner;
        }

        public bool Editable { get { return editable; } set { editable = value; owner.OnColumnsChanged(); } }
    }

    public class ColumnViewOptionsSelection
    {
        private readonly ColumnView owner;
        private bool multiSelect;

        internal ColumnViewOptionsSelection(ColumnView owner)
        {
            this.owner = owner;
        }

        public bool MultiSelect { get { return multiSelect; } set { multiSelect = value; owner.OnColumnsChanged(); } }
    }

    // Rows are addressed by handle: the index of the row in the view's current (sorted) order.
    public abstract class ColumnView : BaseView
    {
        private List<object> rows = new List<object>();
        private bool populating;

        protected ColumnView()
        {
            Columns = new GridColumnCollection(column =>
            {
                column.View = this;
                OnColumnsChanged();
            });
            SortInfo = new GridColumnSortInfoCollection(sort => RefreshData());
            OptionsBehavior = new ColumnViewOptionsBehavior(this);
            OptionsSelection = new ColumnViewOptionsSelection(this);
        }

        public GridColumnCollection Columns { get; private set; }

        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();

        public GridColumnSortInfoCollection SortInfo { get; private set; }

        public ColumnViewOptionsBehavior OptionsBehavior { get; private set; }

        public ColumnViewOptionsSelection OptionsSelection { get; private set; }

        public int RowCount { get { return rows.Count; } }

        public int SelectedRowsCount { get { return GetSelectedRows().Length; } }

        public abstract int[] GetSelectedRows();

        public object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return DataHelper.GetValue(GetRow(rowHandle), column.FieldName);
        }

        // Reads the rows again from the grid's data source and shows them; selected rows stay.
        public override void RefreshData()
        {
            if (Grid != null)
                DataHelper.OnUi(Grid, () =>
                {
                    List<object> selected = GetSelectedRows().Select(GetRow).ToList();
                    LoadRows();
                    ShowRows(selected);
                });
        }

        internal override void OnDataSourceChanged()
        {
            OnColumnsChanged();
        }

        internal void OnColumnsChanged()
        {
            if (Grid != null && !populating)
                DataHelper.OnUi(Grid, () =>
                {
                    BuildColumns();
                    RefreshData();
                });
        }

        internal IEnumerable<GridColumn> VisibleColumns()
        {
            return Columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex < 0 ? int.MaxValue : column.VisibleIndex);
        }

        internal bool IsCheckColumn(GridColumn column)
        {
            if (column.ColumnEdit != null)
                return column.ColumnEdit is RepositoryItemCheckEdit;
            Type type = DataHelper.GetFieldType(Grid.DataSource, column.FieldName);
            return type == typeof(bool) || type == typeof(bool?);
        }

        // Only string and bool fields of the row itself are edited in place.
        internal bool IsReadOnly(GridColumn column)
        {
            Type type = DataHelper.GetFieldType(Grid.DataSource, column.FieldName);
            return !OptionsBehavior.Editable || column.ColumnEdit is RepositoryItemImageComboBox
                || !(IsCheckColumn(column) || type == typeof(string)) || !DataHelper.IsWritable(Grid.DataSource, column.FieldName);
        }

        internal bool IsBold(object row)
        {
            // Only the bold flag of Appearance is applied here; DevExpress also applies the colors
            // and other settings of a matching condition.
            return FormatConditions.Any(condition => condition.ApplyToRow && condition.Match(row)
                && (condition.Appearance.FontStyleDelta & FontStyle.Bold) != 0);
        }

        internal abstract void BuildColumns();

        internal abstract void ShowRows(List<object> selected);

        private void LoadRows()
        {
            if (Columns.Count == 0 && Grid.DataSource != null)
                AddDefaultColumns();
            rows = DataHelper.Rows(Grid.DataSource).Cast<object>().ToList();
            // Only the last sorting entry of SortInfo is used here, while DevExpress sorts by
            // every entry in turn.
            GridColumnSortInfo sort = SortInfo.LastOrDefault(info => info.SortOrder != ColumnSortOrder.None);
            if (sort == null)
                return;
            Comparer<object> comparer = Comparer<object>.Create(CompareValues);
            Func<object, object> key = row => DataHelper.GetValue(row, sort.Column.FieldName);
            rows = (sort.SortOrder == ColumnSortOrder.Descending ? rows.OrderByDescending(key, comparer) : rows.OrderBy(key, comparer)).ToList();
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            if (a.GetType() == b.GetType() && a is IComparable)
                return ((IComparable) a).CompareTo(b);
            return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCultureIgnoreCase);
        }

        // With no columns from the designer: one per property, or one "Column" for simple rows.
        private void AddDefaultColumns()
        {
            populating = true;
            Type itemType = ListBindingHelper.GetListItemType(Grid.DataSource);
            if (itemType == typeof(string) || itemType.IsPrimitive)
                Columns.Add(new GridColumn { FieldName = "Column", Visible = true });
            else
                foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(Grid.DataSource))
                    Columns.Add(new GridColumn { FieldName = property.Name, Visible = true });
            populating = false;
            BuildColumns();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        /// <summary>
        /// Stored only: this stub never shows a group panel, while DevExpress shows one above the
        /// rows when this is true.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
    }

    public class GridView : ColumnView
    {
        private readonly DataGridView table = new DataGridView
        {
            VirtualMode = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            RowHeadersVisible = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            BackgroundColor = SystemColors.Window
        };

        private Font boldFont;
        private Font boldBase;

        public GridView()
        {
            table.CellValueNeeded += OnCellValueNeeded;
            table.CellValuePushed += (sender, e) => DataHelper.SetValue(GetRow(e.RowIndex), ColumnAt(e.ColumnIndex).FieldName, e.Value);
            table.CellFormatting += OnCellFormatting;
            table.ColumnHeaderMouseClick += OnHeaderClick;
        }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();

        internal override Control Display { get { return table; } }

        public override int[] GetSelectedRows()
        {
            return table.SelectedRows.Cast<DataGridViewRow>().Select(row => row.Index)
                .Where(index => index >= 0 && index < RowCount).OrderBy(index => index).ToArray();
        }

        internal override void BuildColumns()
        {
            table.Columns.Clear();
            table.MultiSelect = OptionsSelection.MultiSelect;
            foreach (GridColumn column in VisibleColumns())
            {
                DataGridViewColumn item = IsCheckColumn(column) ? (DataGridViewColumn) new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                item.HeaderText = column.Header;
                item.Tag = column;
                item.SortMode = DataGridViewColumnSortMode.Programmatic;
                item.ReadOnly = IsReadOnly(column);
                table.Columns.Add(item);
            }
        }

        internal override void ShowRows(List<object> selected)
        {
            int count = table.Columns.Count == 0 ? 0 : RowCount;
            if (table.RowCount != count)
                table.RowCount = count;
            table.ClearSelection();
            for (int i = 0; i < count && selected.Count > 0; i++)
                if (selected.Contains(GetRow(i)))
                    table.Rows[i].Selected = true;
            foreach (DataGridViewColumn item in table.Columns)
            {
                GridColumnSortInfo sort = SortInfo.LastOrDefault(info => info.Column == item.Tag);
                ColumnSortOrder order = sort == null ? ColumnSortOrder.None : sort.SortOrder;
                item.HeaderCell.SortGlyphDirection = (System.Windows.Forms.SortOrder) order; // same numbering
            }
            table.Invalidate();
        }

        private GridColumn ColumnAt(int index)
        {
            return (GridColumn) table.Columns[index].Tag;
        }

        private void OnCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            object row = GetRow(e.RowIndex);
            object value = DataHelper.GetValue(row, ColumnAt(e.ColumnIndex).FieldName);
            if (table.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                e.Value = value is bool && (bool) value;
            else
                e.Value = ColumnAt(e.ColumnIndex).GetDisplayValue(row);
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || FormatConditions.Count == 0 || !IsBold(GetRow(e.RowIndex)))
                return;
            Font font = e.CellStyle.Font ?? table.Font;
            if (boldBase != font)
                boldFont = new Font(font, FontStyle.Bold);
            boldBase = font;
            e.CellStyle.Font = boldFont;
        }

        // A header click sorts by that column, ascending first.
        private void OnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            GridColumnSortInfo current = SortInfo.LastOrDefault(info => info.Column == ColumnAt(e.ColumnIndex));
            bool ascending = current == null || current.SortOrder != ColumnSortOrder.Ascending;
            SortInfo.Clear();
            SortInfo.Add(new GridColumnSortInfo(ColumnAt(e.ColumnIndex), ascending ? ColumnSortOrder.Ascending : ColumnSortOrder.Descending));
        }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    // Each row is a card listing "Caption: value" for the visible columns; a click selects it.
    public class CardView : ColumnView
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { AutoScroll = true, BackColor = SystemColors.Window };
        private int focused = -1;

        internal override Control Display { get { return panel; } }

        public override int[] GetSelectedRows()
        {
            return focused >= 0 && focused < RowCount ? new[] { focused } : new int[0];
        }

        internal override void BuildColumns() { }

        internal override void ShowRows(List<object> selected)
        {
            panel.SuspendLayout();
            foreach (Control card in panel.Controls.Cast<Control>().ToList())
                card.Dispose();
            focused = -1;
            for (int i = 0; i < RowCount; i++)
            {
                object row = GetRow(i);
                focused = focused < 0 && selected.Contains(row) ? i : focused;
                List<string> lines = VisibleColumns().Select(column => column.Header + ": " + column.GetDisplayValue(row)).ToList();
                Label card = new Label
                {
                    AutoSize = true,
                    BorderStyle = BorderStyle.FixedSingle,
                    Padding = new Padding(6),
                    Tag = i,
                    Text = lines.Count > 0 ? string.Join(Environment.NewLine, lines) : Convert.ToString(row)
                };
                card.Click += (sender, e) =>
                {
                    focused = (int) ((Control) sender).Tag;
                    Highlight();
                };
                panel.Controls.Add(card);
            }
            Highlight();
            panel.ResumeLayout();
        }

        private void Highlight()
        {
            foreach (Control card in panel.Controls)
            {
                card.BackColor = (int) card.Tag == focused ? SystemColors.Highlight : SystemColors.Window;
                card.ForeColor = (int) card.Tag == focused ? SystemColors.HighlightText : SystemColors.WindowText;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    // Declares the namespace, which the files import without using a type of it.
    internal static class NamespaceMarker { }
}
