// Stand-in for DevExpress XtraTreeList: nodes from DataSource by key/parent fields on a TreeView, checks, images, filters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Only these two exist here; DevExpress also offers range, comparison and pattern conditions.
    /// </summary>
    public enum FilterConditionEnum { Equal, NotEqual }

    public class FilterCondition
    {
        public FilterCondition(FilterConditionEnum condition, TreeListColumn column, object val1)
        {
            Condition = condition;
            Column = column;
            Value1 = val1;
        }

        public FilterConditionEnum Condition { get; private set; }

        public TreeListColumn Column { get; private set; }

        public object Value1 { get; private set; }

        internal bool Match(object record)
        {
            bool equal = DataHelper.KeysEqual(DataHelper.GetValue(record, Column.FieldName), Value1);
            return equal == (Condition == FilterConditionEnum.Equal);
        }
    }

    public class FilterConditionCollection : ItemCollection<FilterCondition>
    {
        internal FilterConditionCollection(Action<FilterCondition> added) : base(added) { }
    }

    // With EnableFiltering a node shows when its record meets every filter condition, or when
    // one of its children shows.
    public class TreeListOptionsBehavior
    {
        private readonly TreeList owner;
        private bool enableFiltering;

        internal TreeListOptionsBehavior(TreeList owner)
        {
            this.owner = owner;
        }

        public bool EnableFiltering { get { return enableFiltering; } set { enableFiltering = value; owner.ShowNodes(); } }
    }

    public class TreeListOptionsView
    {
        private readonly TreeList owner;
        private bool showCheckBoxes;

        internal TreeListOptionsView(TreeList owner)
        {
            this.owner = owner;
        }

        public bool ShowCheckBoxes { get { return showCheckBoxes; } set { showCheckBoxes = value; owner.ShowNodes(); } }
    }

    public class TreeListNodesIterator
    {
        private readonly TreeList owner;

        internal TreeListNodesIterator(TreeList owner)
        {
            this.owner = owner;
        }

        // Runs the operation on every node, parents before their children.
        public void DoOperation(TreeListOperation operation)
        {
            foreach (TreeListNode node in owner.AllNodes().ToList())
                operation.Execute(node);
        }
    }

    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeView view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly TreeListNodes nodes = new TreeListNodes(null);
        private object dataSource;
        private IBindingList bindingList;
        private string keyFieldName = "ID";
        private string parentFieldName = "ParentID";
        private object selectImageList;
        private object stateImageList;
        private int initCount;

        public TreeList()
        {
            Size = new Size(200, 200);
            Columns = new TreeListColumnCollection(column =>
            {
                column.TreeList = this;
                ShowNodes();
            });
            FilterConditions = new FilterConditionCollection(condition => ShowNodes());
            OptionsBehavior = new TreeListOptionsBehavior(this);
            OptionsView = new TreeListOptionsView(this);
            NodesIterator = new TreeListNodesIterator(this);
            view.AfterCheck += (sender, e) =>
            {
                if (e.Action != TreeViewAction.Unknown)
                    ((TreeListNode) e.Node.Tag).Checked = e.Node.Checked;
            };
            view.AfterExpand += (sender, e) => ((TreeListNode) e.Node.Tag).ExpandedState = true;
            view.AfterCollapse += (sender, e) => ((TreeListNode) e.Node.Tag).ExpandedState = false;
            Controls.Add(view);
        }

        public TreeListColumnCollection Columns { get; private set; }

        public FilterConditionCollection FilterConditions { get; private set; }

        public TreeListOptionsBehavior OptionsBehavior { get; private set; }

        public TreeListOptionsView OptionsView { get; private set; }

        public TreeListNodesIterator NodesIterator { get; private set; }

        public TreeListNodes Nodes { get { return nodes; } }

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
                RefreshDataSource();
            }
        }

        public string KeyFieldName { get { return keyFieldName; } set { keyFieldName = value; RefreshDataSource(); } }

        public string ParentFieldName { get { return parentFieldName; } set { parentFieldName = value; RefreshDataSource(); } }

        // Images of the nodes (ImageIndex/SelectImageIndex): an ImageCollection or an ImageList.
        public object SelectImageList { get { return selectImageList; } set { selectImageList = value; ShowNodes(); } }

        // Images of StateImageIndex, shown when the nodes have no check boxes.
        public object StateImageList { get { return stateImageList; } set { stateImageList = value; ShowNodes(); } }

        public TreeListNode FocusedNode
        {
            get { return view.SelectedNode == null ? null : (TreeListNode) view.SelectedNode.Tag; }
            set { view.SelectedNode = value == null ? null : value.View; }
        }

        internal event EventHandler NodesRebuilt;

        // The first visible column edited by a check box gives the nodes' check boxes.
        internal TreeListColumn CheckColumn
        {
            get { return VisibleColumns().FirstOrDefault(column => column.ColumnEdit is RepositoryItemCheckEdit); }
        }

        // Rebuilds the nodes from the data source; nodes whose record stays keep their state.
        public void RefreshDataSource()
        {
            Dictionary<object, TreeListNode> old = new Dictionary<object, TreeListNode>();
            foreach (TreeListNode node in AllNodes())
                if (node.Record != null)
                    old[node.Record] = node;
            nodes.Clear();
            List<TreeListNode> all = new List<TreeListNode>();
            Dictionary<string, TreeListNode> byKey = new Dictionary<string, TreeListNode>();
            foreach (object row in DataHelper.Rows(dataSource))
            {
                TreeListNode node = new TreeListNode(this, row);
                TreeListNode previous;
                if (row != null && old.TryGetValue(row, out previous))
                    node.CopyState(previous);
                all.Add(node);
                string key = Convert.ToString(DataHelper.GetValue(row, keyFieldName));
                if (key != string.Empty && !byKey.ContainsKey(key))
                    byKey[key] = node;
            }
            foreach (TreeListNode node in all)
            {
                TreeListNode parent;
                string parentKey = Convert.ToString(DataHelper.GetValue(node.Record, parentFieldName));
                if (byKey.TryGetValue(parentKey, out parent) && !IsSelfOrAncestor(node, parent))
                    parent.Nodes.Add(node);
                else
                    nodes.Add(node);
            }
            ShowNodes();
            NodesRebuilt?.Invoke(this, EventArgs.Empty);
        }

        public TreeListNode FindNodeByKeyID(object keyID)
        {
            return AllNodes().FirstOrDefault(node => DataHelper.KeysEqual(DataHelper.GetValue(node.Record, keyFieldName), keyID));
        }

        public object GetDataRecordByNode(TreeListNode node)
        {
            return node == null ? null : node.Record;
        }

        // Shows the node's current record values and images again.
        public void RefreshNode(TreeListNode node)
        {
            if (node != null)
                DataHelper.OnUi(this, () => UpdateView(node));
        }

        public void ExpandAll()
        {
            foreach (TreeListNode node in AllNodes())
                node.ExpandedState = true;
            view.ExpandAll();
        }

        internal IEnumerable<TreeListNode> AllNodes()
        {
            return Flatten(nodes);
        }

        private static IEnumerable<TreeListNode> Flatten(TreeListNodes level)
        {
            return level.SelectMany(node => new[] { node }.Concat(Flatten(node.Nodes)));
        }

        private static bool IsSelfOrAncestor(TreeListNode node, TreeListNode candidate)
        {
            for (TreeListNode current = candidate; current != null; current = current.ParentNode)
                if (current == node)
                    return true;
            return false;
        }

        private IEnumerable<TreeListColumn> VisibleColumns()
        {
            return Columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex);
        }

        // The node's text: the values of the visible columns (the check column aside).
        internal string NodeText(TreeListNode node)
        {
            TreeListColumn checkColumn = CheckColumn;
            List<string> parts = VisibleColumns().Where(column => column != checkColumn)
                .Select(column => Convert.ToString(DataHelper.GetValue(node.Record, column.FieldName))).ToList();
            // All columns share one node text here, unlike DevExpress, which gives every column
            // its own cell.
            return parts.Count == 0 ? Convert.ToString(node.Record) : string.Join(" | ", parts);
        }

        // Fills the TreeView with the nodes that pass the filter (and their ancestors).
        internal void ShowNodes()
        {
            if (initCount > 0)
                return;
            DataHelper.OnUi(this, () =>
            {
                view.BeginUpdate();
                view.Nodes.Clear();
                if (AppearanceObject.DefaultFont != null)
                    view.Font = AppearanceObject.DefaultFont;
                // A check column alone turns on the node check boxes here; in DevExpress node
                // check boxes follow ShowCheckBoxes only, and a check edit column shows checks in
                // its own cells.
                view.CheckBoxes = OptionsView.ShowCheckBoxes || CheckColumn != null;
                view.ImageList = ImageCollection.ToImageList(selectImageList);
                view.StateImageList = view.CheckBoxes ? null : ImageCollection.ToImageList(stateImageList);
                foreach (TreeListNode node in AllNodes())
                    node.View = null;
                AddViews(view.Nodes, nodes);
                view.EndUpdate();
            });
        }

        private bool AddViews(TreeNodeCollection target, TreeListNodes level)
        {
            bool any = false;
            foreach (TreeListNode node in level)
            {
                TreeNode item = new TreeNode { Tag = node };
                bool passes = AddViews(item.Nodes, node.Nodes) || !OptionsBehavior.EnableFiltering
                    || FilterConditions.All(condition => condition.Match(node.Record));
                if (!passes)
                    continue;
                node.View = item;
                UpdateView(node);
                target.Add(item);
                if (node.ExpandedState)
                    item.Expand();
                any = true;
            }
            return any;
        }

        internal void UpdateView(TreeListNode node)
        {
            TreeNode item = node.View;
            if (item == null)
                return;
            item.Text = NodeText(node);
            item.ImageIndex = node.ImageIndex;
            item.SelectedImageIndex = node.SelectImageIndex >= 0 ? node.SelectImageIndex : node.ImageIndex;
            if (view.StateImageList != null)
                item.StateImageIndex = node.StateImageIndex;
            if (view.CheckBoxes && item.Checked != node.Checked)
                item.Checked = node.Checked;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            DataHelper.OnUi(this, RefreshDataSource);
        }

        void ISupportInitialize.BeginInit()
        {
            initCount++;
        }

        void ISupportInitialize.EndInit()
        {
            initCount--;
            ShowNodes();
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn : Component
    {
        private string caption;
        private string fieldName;
        private bool visible;
        private int visibleIndex = -1;
        private RepositoryItem columnEdit;

        internal TreeList TreeList { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Caption is stored only: this stub draws no column headers, while DevExpress shows the
        /// caption in the column's header.
        /// </summary>
        public string Caption { get { return caption; } set { caption = value; OnChanged(); } }

        public string FieldName { get { return fieldName; } set { fieldName = value; OnChanged(); } }

        // Setting VisibleIndex (0 or more) shows the column, like Visible.
        public bool Visible
        {
            get { return visible; }
            set { visible = value; visibleIndex = value ? visibleIndex : -1; OnChanged(); }
        }

        public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value; visible = value >= 0; OnChanged(); } }

        // A RepositoryItemCheckEdit here makes the column's bool values the nodes' check boxes.
        public RepositoryItem ColumnEdit { get { return columnEdit; } set { columnEdit = value; OnChanged(); } }

        private void OnChanged()
        {
            if (TreeList != null)
                TreeList.ShowNodes();
        }
    }

    public class TreeListColumnCollection : ItemCollection<TreeListColumn>
    {
        internal TreeListColumnCollection(Action<TreeListColumn> added) : base(added) { }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode
    {
        private readonly TreeList treeList;
        private bool isChecked;
        private int imageIndex = -1;
        private int selectImageIndex = -1;
        private int stateImageIndex = -1;

        internal TreeListNode(TreeList treeList, object record)
        {
            this.treeList = treeList;
            Record = record;
            Nodes = new TreeListNodes(this);
        }

        internal object Record { get; private set; }

        internal TreeNode View { get; set; }

        internal bool ExpandedState { get; set; }

        public TreeList TreeList { get { return treeList; } }

        public TreeListNodes Nodes { get; private set; }

        public TreeListNode ParentNode { get; internal set; }

        public object Tag { get; set; }

        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

        // With a check column the check box is the record's bool field, else the node's own flag.
        public bool Checked
        {
            get
            {
                TreeListColumn column = treeList.CheckColumn;
                object value = column == null ? isChecked : DataHelper.GetValue(Record, column.FieldName);
                return value is bool && (bool) value;
            }
            set
            {
                TreeListColumn column = treeList.CheckColumn;
                if (column == null)
                    isChecked = value;
                else
                    DataHelper.SetValue(Record, column.FieldName, value);
                treeList.UpdateView(this);
            }
        }

        public bool Expanded
        {
            get { return ExpandedState; }
            set
            {
                ExpandedState = value;
                if (View != null && value)
                    View.Expand();
                else if (View != null)
                    View.Collapse();
            }
        }

        public int ImageIndex { get { return imageIndex; } set { imageIndex = value; treeList.UpdateView(this); } }

        public int SelectImageIndex
        {
            get { return selectImageIndex; }
            set { selectImageIndex = value; treeList.UpdateView(this); }
        }

        public int StateImageIndex { get { return stateImageIndex; } set { stateImageIndex = value; treeList.UpdateView(this); } }

        internal void CopyState(TreeListNode other)
        {
            isChecked = other.isChecked;
            imageIndex = other.imageIndex;
            selectImageIndex = other.selectImageIndex;
            stateImageIndex = other.stateImageIndex;
            ExpandedState = other.ExpandedState;
            Tag = other.Tag;
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> items = new List<TreeListNode>();
        private readonly TreeListNode parent;

        internal TreeListNodes(TreeListNode parent)
        {
            this.parent = parent;
        }

        public int Count { get { return items.Count; } }

        public TreeListNode this[int index] { get { return items[index]; } }

        internal void Add(TreeListNode node)
        {
            node.ParentNode = parent;
            items.Add(node);
        }

        internal void Clear()
        {
            items.Clear();
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    // Visitor run over the nodes by TreeList.NodesIterator.DoOperation.
    public abstract class TreeListOperation
    {
        public abstract void Execute(TreeListNode node);
    }
}
