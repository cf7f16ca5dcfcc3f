// Stand-in for DevExpress XtraEditors: forms, buttons, labels, panels and editors on WinForms controls, with EditValue.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraEditors
{
    // What a bar edit item needs from the editor it hosts.
    internal interface IEditValue
    {
        object EditValue { get; set; }

        event EventHandler EditValueChanged;
    }

    public class XtraForm : Form { }

    public class SimpleButton : Button { }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    public class PanelControl : Panel { }

    public class GroupControl : GroupBox { }

    public class SplitContainerControl : SplitContainer { }

    public class TextEdit : TextBox, IEditValue
    {
        /// <summary>
        /// EditValue always reads back as the Text string here, whereas a DevExpress TextEdit keeps
        /// the object that was assigned.
        /// </summary>
        public object EditValue { get { return Text; } set { Text = Convert.ToString(value); } }

        public event EventHandler EditValueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            EditValueChanged?.Invoke(this, e);
        }
    }

    public class MemoEdit : TextEdit
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }

    public class CheckEdit : CheckBox, IEditValue
    {
        public object EditValue { get { return Checked; } set { Checked = value is bool && (bool) value; } }

        public event EventHandler EditValueChanged;

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            EditValueChanged?.Invoke(this, e);
        }
    }

    public class ComboBoxEdit : ComboBox, IEditValue
    {
        private readonly RepositoryItemComboBox properties;
        private object editValue;
        private bool loading;

        public ComboBoxEdit() : this(new RepositoryItemComboBox()) { }

        // A bar edit item's editor shares the item's repository (and so its Items).
        internal ComboBoxEdit(RepositoryItemComboBox properties)
        {
            this.properties = properties;
            properties.Changed += (sender, e) => LoadItems();
            LoadItems();
        }

        public RepositoryItemComboBox Properties { get { return properties; } }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                    return;
                editValue = value;
                ShowValue();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                properties.RaiseEditValueChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!loading && SelectedIndex >= 0)
                EditValue = SelectedItem;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!loading && DropDownStyle == ComboBoxStyle.DropDown && SelectedIndex < 0)
                EditValue = Text;
        }

        private void LoadItems()
        {
            loading = true;
            Items.Clear();
            foreach (object item in properties.Items)
                Items.Add(item);
            bool listOnly = properties.TextEditStyle == TextEditStyles.DisableTextEditor;
            DropDownStyle = listOnly ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            loading = false;
            ShowValue();
        }

        private void ShowValue()
        {
            loading = true;
            SelectedIndex = editValue == null ? -1 : Items.IndexOf(editValue);
            if (SelectedIndex < 0 && DropDownStyle == ComboBoxStyle.DropDown)
                Text = Convert.ToString(editValue);
            loading = false;
        }
    }

    // A drop-down list of the records of Properties.TreeList, in tree order; EditValue is the
    // chosen record.
    public class TreeListLookUpEdit : ComboBox, IEditValue
    {
        private readonly RepositoryItemTreeListLookUpEdit properties = new RepositoryItemTreeListLookUpEdit();
        private object editValue;
        private bool loading;

        public TreeListLookUpEdit()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            properties.Changed += (sender, e) => LoadItems();
        }

        public RepositoryItemTreeListLookUpEdit Properties { get { return properties; } }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                    return;
                editValue = value;
                LoadItems();
                EditValueChanged?.Invoke(this, EventArgs.Empty);
                properties.RaiseEditValueChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!loading && SelectedItem is Entry)
                EditValue = ((Entry) SelectedItem).Record;
        }

        private void LoadItems()
        {
            loading = true;
            Items.Clear();
            int selected = -1;
            TreeList treeList = properties.TreeList;
            foreach (TreeListNode node in treeList != null ? treeList.AllNodes() : new TreeListNode[0])
            {
                object record = treeList.GetDataRecordByNode(node);
                string text = string.IsNullOrEmpty(properties.DisplayMember)
                    ? treeList.NodeText(node)
                    : Convert.ToString(DataHelper.GetValue(record, properties.DisplayMember));
                if (Equals(record, editValue))
                    selected = Items.Count;
                Items.Add(new Entry { Record = record, Text = new string(' ', 2 * node.Level) + text });
            }
            if (selected < 0 && editValue != null)
                selected = Items.Add(new Entry { Record = editValue, Text = editValue.ToString() });
            SelectedIndex = selected;
            loading = false;
        }

        private class Entry
        {
            public object Record;
            public string Text;

            public override string ToString()
            {
                return Text;
            }
        }
    }

    public class TrackBarControl : TrackBar, IEditValue
    {
        public object EditValue
        {
            get { return Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToInt32(value))); }
        }

        public event EventHandler EditValueChanged;

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditValueChanged?.Invoke(this, e);
        }
    }

    public class ProgressBarControl : ProgressBar, IEditValue
    {
        public object EditValue
        {
            get { return Value; }
            set
            {
                int position = Math.Max(Minimum, Math.Min(Maximum, Convert.ToInt32(value)));
                if (position == Value)
                    return;
                Value = position;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;
    }

    public class PictureEdit : PictureBox, IEditValue
    {
        public PictureEdit()
        {
            SizeMode = PictureBoxSizeMode.Zoom;
        }

        public object EditValue
        {
            get { return Image; }
            set
            {
                if (ReferenceEquals(Image, value))
                    return;
                Image = value as Image;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { NoBorder }

    public enum ButtonPredefines { Combo }

    public enum TextEditStyles { Standard, DisableTextEditor }

    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; private set; }
    }

    public class EditorButtonCollection : ItemCollection<EditorButton> { }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; private set; }

        public object Value { get; private set; }

        public int ImageIndex { get; private set; }

        public override string ToString()
        {
            return Description;
        }
    }

    public class ComboBoxItemCollection : Collection<object>
    {
        internal event EventHandler Changed;

        public new int Add(object item)
        {
            base.Add(item);
            return Count - 1;
        }

        public void AddRange(object[] items)
        {
            foreach (object item in items)
                base.Add(item);
        }

        protected override void InsertItem(int index, object item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, object item)
        {
            base.SetItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    // Editor settings shared by the grid cells or bar items that use them.
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }

        /// <summary>
        /// AutoHeight is stored but never read, whereas DevExpress fits the editor's height to its
        /// content when it is true.
        /// </summary>
        public bool AutoHeight { get; set; } = true;

        public event EventHandler EditValueChanged;

        internal event EventHandler Changed;

        internal void RaiseEditValueChanged(object editor, EventArgs e)
        {
            EditValueChanged?.Invoke(editor, e);
        }

        internal void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        internal virtual Control CreateEditor()
        {
            return new TextEdit();
        }

        // What a grid cell shows for a value edited by this item.
        internal virtual object GetDisplayValue(object value)
        {
            return value;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class RepositoryItemComboBox : RepositoryItem
    {
        private TextEditStyles textEditStyle;

        public RepositoryItemComboBox()
        {
            Items.Changed += (sender, e) => OnChanged();
        }

        /// <summary>
        /// AutoComplete is stored but never read, whereas the DevExpress combo box completes typed
        /// text from Items when it is on.
        /// </summary>
        public bool AutoComplete { get; set; } = true;

        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();

        /// <summary>
        /// The buttons are kept but never drawn, whereas DevExpress shows each editor button beside
        /// the box.
        /// </summary>
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnChanged(); } }

        internal override Control CreateEditor()
        {
            return new ComboBoxEdit(this);
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        internal override object GetDisplayValue(object value)
        {
            foreach (object item in Items)
                if (item is ImageComboBoxItem && Equals(((ImageComboBoxItem) item).Value, value))
                    return ((ImageComboBoxItem) item).Description;
            return value;
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        internal override Control CreateEditor()
        {
            return new CheckEdit();
        }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
        internal override object GetDisplayValue(object value)
        {
            return value == null ? null : value + " %";
        }
    }

    public class RepositoryItemTreeListLookUpEdit : RepositoryItem
    {
        private TreeList treeList;
        private string displayMember;

        public TreeList TreeList
        {
            get { return treeList; }
            set
            {
                if (treeList != null)
                    treeList.NodesRebuilt -= OnNodesRebuilt;
                treeList = value;
                if (treeList != null)
                    treeList.NodesRebuilt += OnNodesRebuilt;
                OnChanged();
            }
        }

        public string DisplayMember { get { return displayMember; } set { displayMember = value; OnChanged(); } }

        private void OnNodesRebuilt(object sender, EventArgs e)
        {
            OnChanged();
        }
    }

    public class RepositoryItemCollection : ItemCollection<RepositoryItem> { }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    // Declares the namespace, which the files import without using a type of it.
    internal static class NamespaceMarker { }
}
