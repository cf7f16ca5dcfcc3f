// Stand-in for DevExpress XtraBars: bar manager, bars, bar items and popup menus as ToolStrip items raising ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>
    /// Only Top exists in this stub. The DevExpress enum also has other edges and a floating style.
    /// </summary>
    public enum BarCanDockStyle { Top }

    /// <summary>
    /// Only Top exists in this stub. DevExpress also has None, Left, Right, Bottom and Standalone.
    /// </summary>
    public enum BarDockStyle { Top }

    /// <summary>
    /// DevExpress also has Caption and CaptionInMenu, which this stub lacks.
    /// </summary>
    public enum BarItemPaintStyle { Standard, CaptionGlyph }

    // Where an item is shown: its links look like toolbar buttons, large ribbon buttons or menu items.
    internal enum LinkKind { Bar, Ribbon, Menu }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    // Shown through links (ToolStrip items), which follow the item's properties.
    public class BarItem : Component
    {
        private readonly List<ToolStripItem> links = new List<ToolStripItem>();
        private string caption;
        private string description;
        private bool enabled = true;
        private Image glyph;
        private Image largeGlyph;
        private BarItemPaintStyle paintStyle;

        public int Id { get; set; }

        public string Name { get; set; }

        public BorderStyles Border { get; set; }

        public string Caption { get { return caption; } set { caption = value; UpdateLinks(); } }

        // Shown as a second line of the item's text.
        public string Description { get { return description; } set { description = value; UpdateLinks(); } }

        public bool Enabled { get { return enabled; } set { enabled = value; UpdateLinks(); } }

        public Image Glyph { get { return glyph; } set { glyph = value; UpdateLinks(); } }

        public Image LargeGlyph { get { return largeGlyph; } set { largeGlyph = value; UpdateLinks(); } }

        public BarItemPaintStyle PaintStyle { get { return paintStyle; } set { paintStyle = value; UpdateLinks(); } }

        public event ItemClickEventHandler ItemClick;

        public void PerformClick()
        {
            OnItemClick();
        }

        protected virtual void OnItemClick()
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this));
        }

        internal ToolStripItem[] CreateLinks(LinkKind kind)
        {
            ToolStripItem[] created = MakeLinks(kind);
            foreach (ToolStripItem link in created)
            {
                link.Tag = kind;
                links.Add(link);
                UpdateLink(link);
            }
            return created;
        }

        internal virtual ToolStripItem[] MakeLinks(LinkKind kind)
        {
            ToolStripItem link = kind == LinkKind.Menu ? (ToolStripItem) new ToolStripMenuItem() : new ToolStripButton();
            link.Click += (sender, e) => OnItemClick();
            if (kind == LinkKind.Ribbon)
                link.TextImageRelation = TextImageRelation.ImageAboveText;
            return new[] { link };
        }

        internal virtual void UpdateLink(ToolStripItem link)
        {
            link.Enabled = enabled;
            link.ToolTipText = string.IsNullOrEmpty(description) ? caption : description;
            if (link is ToolStripControlHost)
                return;
            link.Text = string.Join(Environment.NewLine, new[] { caption, description }.Where(text => !string.IsNullOrEmpty(text)));
            bool large = LinkKind.Ribbon.Equals(link.Tag);
            link.Image = large && largeGlyph != null ? largeGlyph : glyph;
            bool withText = paintStyle == BarItemPaintStyle.CaptionGlyph || large || link is ToolStripMenuItem;
            link.DisplayStyle = link.Image == null ? ToolStripItemDisplayStyle.Text
                : withText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
        }

        protected void UpdateLinks()
        {
            foreach (ToolStripItem link in links)
                UpdateLink(link);
        }
    }

    public class BarButtonItem : BarItem
    {
        // A popup menu shown under the pointer when the button is clicked.
        public PopupMenu DropDownControl { get; set; }

        protected override void OnItemClick()
        {
            // In this stub every click opens the popup. In DevExpress the popup opens only when
            // the button is set to act as a drop-down.
            if (DropDownControl != null)
                DropDownControl.ShowPopup(Control.MousePosition);
            base.OnItemClick();
        }
    }

    public class BarCheckItem : BarItem
    {
        private bool isChecked;

        public bool Checked { get { return isChecked; } set { isChecked = value; UpdateLinks(); } }

        protected override void OnItemClick()
        {
            Checked = !Checked;
            base.OnItemClick();
        }

        internal override void UpdateLink(ToolStripItem link)
        {
            base.UpdateLink(link);
            if (link is ToolStripButton)
                ((ToolStripButton) link).Checked = isChecked;
            if (link is ToolStripMenuItem)
                ((ToolStripMenuItem) link).Checked = isChecked;
        }
    }

    public class BarStaticItem : BarItem
    {
        internal override ToolStripItem[] MakeLinks(LinkKind kind)
        {
            return new ToolStripItem[] { new ToolStripLabel() };
        }
    }

    // An editor (made from Edit) after a caption label; EditValue follows the editor. Designer
    // code sets Edit, Caption and Width after the links exist, so the links follow them.
    public class BarEditItem : BarItem
    {
        private readonly List<Panel> slots = new List<Panel>();
        private RepositoryItem edit;
        private object editValue;
        private int width = 100;

        public RepositoryItem Edit
        {
            get { return edit; }
            set
            {
                edit = value;
                foreach (Panel slot in slots)
                    FillSlot(slot);
            }
        }

        public int Width { get { return width; } set { width = value; UpdateLinks(); } }

        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                    return;
                editValue = value;
                foreach (Panel slot in slots)
                    ((IEditValue) slot.Tag).EditValue = value;
                EditValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public event EventHandler EditValueChanged;

        internal override ToolStripItem[] MakeLinks(LinkKind kind)
        {
            Panel slot = new Panel();
            slots.Add(slot);
            FillSlot(slot);
            return new ToolStripItem[] { new ToolStripLabel(), new EditorHost(slot) };
        }

        internal override void UpdateLink(ToolStripItem link)
        {
            base.UpdateLink(link);
            if (link is ToolStripLabel)
                link.Available = !string.IsNullOrEmpty(Caption);
            if (link is EditorHost)
                ((EditorHost) link).Control.Width = ((EditorHost) link).Width = width;
        }

        private void FillSlot(Panel slot)
        {
            foreach (Control old in slot.Controls.Cast<Control>().ToList())
                old.Dispose();
            Control control = (edit ?? new RepositoryItem()).CreateEditor();
            IEditValue editor = (IEditValue) control;
            editor.EditValue = editValue;
            editor.EditValueChanged += (sender, e) => EditValue = editor.EditValue;
            control.Dock = DockStyle.Fill;
            slot.Tag = editor;
            slot.Size = new Size(width, Math.Max(control.Height, control.PreferredSize.Height));
            slot.Controls.Add(control);
        }

        // Sized by the item's Width (a plain host takes the panel's own, empty, preferred size).
        private class EditorHost : ToolStripControlHost
        {
            public EditorHost(Control control) : base(control) { }

            public new int Width { get; set; }

            public override Size GetPreferredSize(Size constrainingSize)
            {
                return new Size(Width, Control.Height);
            }
        }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; private set; }
    }

    public class LinksInfo : ItemCollection<LinkPersistInfo>
    {
        internal LinksInfo(Action<LinkPersistInfo> added) : base(added) { }
    }

    // Links of items in a menu, a ribbon group or a status bar.
    public class BarItemLinkCollection : ItemCollection<BarItem>
    {
        internal BarItemLinkCollection(Action<BarItem> added) : base(added) { }
    }

    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; }

        public bool DrawDragBorder { get; set; }

        public bool UseWholeRow { get; set; }
    }

    public class Bar : Component
    {
        private BarDockStyle dockStyle;

        public Bar()
        {
            LinksPersistInfo = new LinksInfo(link => Strip.Items.AddRange(link.Item.CreateLinks(LinkKind.Bar)));
        }

        internal ToolStrip Strip { get; } = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = System.Windows.Forms.DockStyle.Top };

        internal BarManager Manager { get; set; }

        public string BarName { get; set; }

        public string Text { get { return Strip.Text; } set { Strip.Text = value; } }

        public BarCanDockStyle CanDockStyle { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle
        {
            get { return dockStyle; }
            set
            {
                dockStyle = value;
                if (Manager != null)
                    Manager.Arrange(false);
            }
        }

        public LinksInfo LinksPersistInfo { get; private set; }

        public BarOptions OptionsBar { get; } = new BarOptions();
    }

    public class Bars : ItemCollection<Bar>
    {
        internal Bars(Action<Bar> added) : base(added) { }
    }

    public class BarItems : ItemCollection<BarItem> { }

    // A strip at an edge of the form; the top one holds the bars.
    public class BarDockControl : Panel
    {
        internal BarManager Manager { get; set; }

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            if (Manager != null)
                Manager.Arrange(false);
        }
    }

    public class BarDockControls : ItemCollection<BarDockControl>
    {
        internal BarDockControls(Action<BarDockControl> added) : base(added) { }
    }

    public class BarManager : Component, ISupportInitialize
    {
        private Control form;

        public BarManager(IContainer container)
        {
            container.Add(this);
            Bars = new Bars(bar =>
            {
                bar.Manager = this;
                Arrange(false);
            });
            DockControls = new BarDockControls(control =>
            {
                control.Manager = this;
                Arrange(false);
            });
        }

        public bool AllowQuickCustomization { get; set; }

        public Bars Bars { get; private set; }

        public BarDockControls DockControls { get; private set; }

        public BarItems Items { get; } = new BarItems();

        public Bar MainMenu { get; set; }

        public int MaxItemId { get; set; }

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        // The form or user control whose top dock control (else itself) shows the bars.
        public Control Form
        {
            get { return form; }
            set
            {
                if (form != null)
                    form.HandleCreated -= OnFormHandleCreated;
                form = value;
                if (form != null)
                    form.HandleCreated += OnFormHandleCreated;
            }
        }

        private void OnFormHandleCreated(object sender, EventArgs e)
        {
            Arrange(true);
        }

        internal void Arrange(bool final)
        {
            foreach (Bar bar in Bars)
            {
                Control target = DockControls.FirstOrDefault(control => control.Dock == DockStyle.Top) ?? (final ? form : null);
                if (target == null || bar.Strip.Parent == target)
                    continue;
                target.Controls.Add(bar.Strip);
                target.Height = target is BarDockControl ? Math.Max(target.Height, bar.Strip.Height) : target.Height;
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            Arrange(true);
        }
    }

    public class PopupMenu : Component
    {
        private readonly ContextMenuStrip menu = new ContextMenuStrip();

        public PopupMenu()
        {
            ItemLinks = new BarItemLinkCollection(item => menu.Items.AddRange(item.CreateLinks(LinkKind.Menu)));
        }

        public PopupMenu(IContainer container)
            : this()
        {
            container.Add(this);
        }

        public BarItemLinkCollection ItemLinks { get; private set; }

        public void ShowPopup(Point position)
        {
            menu.Show(position);
        }
    }
}

namespace DevExpress.XtraBars.Alerter
{
    public class AlertControl : Component
    {
        public AlertControl() { }

        public AlertControl(IContainer container)
        {
            container.Add(this);
        }
    }
}

namespace DevExpress.XtraBars.Helpers
{
    public static class SkinHelper
    {
        // Skins are accepted and change nothing.
        public static void InitSkinGallery(RibbonGalleryBarItem galleryItem, bool useDefaultCustomization) { }
    }
}
