// Stand-in for DevExpress XtraLayout: a layout control putting each item's control on a row after its label.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    public class LayoutControl : Panel, ISupportInitialize
    {
        private LayoutControlGroup root;
        private bool arranging;

        public LayoutControlGroup Root
        {
            get { return root; }
            set
            {
                root = value;
                if (root != null)
                    root.Owner = this;
                PerformLayout();
            }
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (root == null || arranging)
                return;
            arranging = true;
            // Each item goes on its own row in Items order; DevExpress places items by the
            // layout's own positions instead.
            LayoutControlItem[] items = root.Items.Where(item => item.Control != null).ToArray();
            int labelWidth = items.Select(item => TextRenderer.MeasureText(item.Text ?? string.Empty, Font).Width).DefaultIfEmpty(0).Max() + 8;
            int top = 8;
            foreach (LayoutControlItem item in items)
            {
                if (item.Label.Parent != this)
                    Controls.Add(item.Label);
                if (item.Control.Parent != this)
                    Controls.Add(item.Control);
                item.Label.SetBounds(8, top + 3, labelWidth, item.Control.Height);
                item.Control.SetBounds(labelWidth + 12, top, Math.Max(40, ClientSize.Width - labelWidth - 20), item.Control.Height);
                top += item.Control.Height + 6;
            }
            arranging = false;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            PerformLayout();
        }
    }

    public class LayoutControlGroup : Component
    {
        public LayoutControlGroup()
        {
            Items = new LayoutItemCollection(item => Owner?.PerformLayout());
        }

        internal LayoutControl Owner { get; set; }

        public string Name { get; set; }

        public string Text { get; set; }

        public LayoutItemCollection Items { get; private set; }
    }

    public class LayoutControlItem : Component
    {
        public LayoutControlItem()
        {
            Label = new Label();
        }

        internal Label Label { get; private set; }

        public string Name { get; set; }

        public string Text { get { return Label.Text; } set { Label.Text = value; } }

        public Control Control { get; set; }
    }

    public class LayoutItemCollection : ItemCollection<LayoutControlItem>
    {
        internal LayoutItemCollection(Action<LayoutControlItem> added) : base(added) { }
    }
}

namespace DevExpress.XtraLayout.Utils
{
    // Declares the namespace, which the files import without using a type of it.
    internal static class NamespaceMarker { }
}
