// Stand-in for DevExpress XtraBars.Ribbon: ribbon pages as tabs, groups as boxes of item buttons, status bar.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : XtraForm { }

    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu() { }

        public ApplicationMenu(IContainer container) : base(container) { }
    }

    /// <summary>
    /// Empty here, so it shows no gallery, unlike the DevExpress item, which holds one.
    /// </summary>
    public class RibbonGalleryBarItem : BarItem { }

    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private PopupMenu applicationMenu;
        private Button applicationButton;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = 130;
            Pages = new RibbonPageCollection(page => tabs.TabPages.Add(page.Tab));
            Controls.Add(tabs);
            tabs.SelectedIndexChanged += (sender, e) => SelectedPageChanged?.Invoke(this, e);
        }

        public RibbonPageCollection Pages { get; private set; }

        public BarItems Items { get; } = new BarItems();

        public RibbonPage SelectedPage
        {
            get { return tabs.SelectedTab == null ? null : (RibbonPage) tabs.SelectedTab.Tag; }
            set
            {
                if (value != null)
                    tabs.SelectedTab = value.Tab;
            }
        }

        public event EventHandler SelectedPageChanged;

        // Shown by a button at the ribbon's left.
        public PopupMenu ApplicationButtonDropDownControl
        {
            get { return applicationMenu; }
            set
            {
                applicationMenu = value;
                if (applicationButton != null || value == null)
                    return;
                applicationButton = new Button { Text = "Menu", Dock = DockStyle.Left, Width = 56 };
                applicationButton.Click += (sender, e) =>
                    applicationMenu.ShowPopup(applicationButton.PointToScreen(new Point(0, applicationButton.Height)));
                Controls.Add(applicationButton);
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class RibbonPage : Component
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };

        public RibbonPage()
        {
            Tab = new TabPage { Tag = this };
            Tab.Controls.Add(panel);
            Groups = new RibbonPageGroupCollection(group => panel.Controls.Add(group.Box));
        }

        internal TabPage Tab { get; private set; }

        public string Name { get; set; }

        public string Text { get { return Tab.Text; } set { Tab.Text = value; } }

        public RibbonPageGroupCollection Groups { get; private set; }
    }

    public class RibbonPageGroup : Component
    {
        private readonly ToolStrip strip = new ToolStrip
        {
            GripStyle = ToolStripGripStyle.Hidden,
            Dock = DockStyle.Fill,
            CanOverflow = false,
            ImageScalingSize = new Size(24, 24)
        };

        public RibbonPageGroup()
        {
            Box = new GroupBox { Height = 84 };
            Box.Controls.Add(strip);
            ItemLinks = new BarItemLinkCollection(item => strip.Items.AddRange(item.CreateLinks(LinkKind.Ribbon)));
            strip.Layout += (sender, e) => FitBox();
            FitBox();
        }

        internal GroupBox Box { get; private set; }

        public string Name { get; set; }

        public string Text
        {
            get { return Box.Text; }
            set
            {
                Box.Text = value;
                FitBox();
            }
        }

        public BarItemLinkCollection ItemLinks { get; private set; }

        private void FitBox()
        {
            int textWidth = TextRenderer.MeasureText(Box.Text ?? string.Empty, Box.Font).Width;
            Box.Width = Math.Max(Math.Max(60, textWidth + 16), strip.PreferredSize.Width + 12);
        }
    }

    public class RibbonPageCollection : ItemCollection<RibbonPage>
    {
        internal RibbonPageCollection(Action<RibbonPage> added) : base(added) { }
    }

    public class RibbonPageGroupCollection : ItemCollection<RibbonPageGroup>
    {
        internal RibbonPageGroupCollection(Action<RibbonPageGroup> added) : base(added) { }
    }

    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar()
        {
            ItemLinks = new BarItemLinkCollection(item => Items.AddRange(item.CreateLinks(LinkKind.Bar)));
        }

        /// <summary>
        /// Stored only and never read in this stub, unlike DevExpress, where it ties the status bar
        /// to that ribbon.
        /// </summary>
        public RibbonControl Ribbon { get; set; }

        public BarItemLinkCollection ItemLinks { get; private set; }
    }
}
