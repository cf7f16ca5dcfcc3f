// Stand-in for DevExpress XtraBars docking: the dock panel base, and documents in a tabbed view.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle { Left }

    public class DockManager : Component
    {
        public DockManager() { }

        public DockManager(IContainer container)
        {
            container.Add(this);
        }
    }

    // A panel filling the document or area that holds it.
    public class DockPanelBase : Panel
    {
        /// <summary>
        /// The dock style and manager are ignored and every panel fills its parent, whereas a
        /// DevExpress dock panel docks to the side of the manager's form given by the style.
        /// </summary>
        public DockPanelBase(bool createControlContainer, DockingStyle dock, DockManager dockManager)
        {
            AutoScroll = createControlContainer;
            Dock = DockStyle.Fill;
        }
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    // A container for a document manager's view; raises TabSelected when a document tab is chosen.
    public class DocumentHost : Panel
    {
        public delegate void TabSelectedHandler(object sender, EventArgs e);

        public event TabSelectedHandler TabSelected;

        internal void OnTabSelected()
        {
            TabSelected?.Invoke(this, EventArgs.Empty);
        }
    }

    public class DocumentManager : Component, ISupportInitialize
    {
        private Control containerControl;
        private BaseView view;

        public DocumentManager() { }

        public DocumentManager(IContainer container)
        {
            container.Add(this);
        }

        // The control (a DocumentHost, a panel or the form) in which the view is shown.
        public Control ContainerControl { get { return containerControl; } set { containerControl = value; Attach(); } }

        public BaseView View { get { return view; } set { view = value; Attach(); } }

        private void Attach()
        {
            if (containerControl == null || view == null)
                return;
            view.Host = containerControl as DocumentHost;
            containerControl.Controls.Add(view.Display);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public DocumentCollection Documents { get; } = new DocumentCollection();

        internal DocumentHost Host { get; set; }

        internal abstract Control Display { get; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class BaseDocument : Component
    {
        internal BaseDocument(Control control, TabPage page)
        {
            Control = control;
            Page = page;
        }

        internal TabPage Page { get; private set; }

        public Control Control { get; private set; }

        public string Caption { get { return Page.Text; } set { Page.Text = value; } }
    }

    public class DocumentCollection : ReadOnlyCollection<BaseDocument>
    {
        internal DocumentCollection() : base(new List<BaseDocument>()) { }

        internal void Add(BaseDocument document)
        {
            Items.Add(document);
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class TabbedView : BaseView
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };

        public TabbedView()
        {
            tabs.SelectedIndexChanged += (sender, e) =>
            {
                if (Host != null)
                    Host.OnTabSelected();
            };
        }

        public TabbedView(IContainer container)
            : this()
        {
            container.Add(this);
        }

        internal override Control Display { get { return tabs; } }

        // Shows the control in a new tab captioned with its Text.
        public BaseDocument AddDocument(Control control)
        {
            TabPage page = new TabPage(control.Text);
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            BaseDocument document = new BaseDocument(control, page);
            Documents.Add(document);
            tabs.TabPages.Add(page);
            return document;
        }

        public void ActivateDocument(Control control)
        {
            BaseDocument document = Documents.FirstOrDefault(item => item.Control == control);
            if (document != null)
                tabs.SelectedTab = document.Page;
        }
    }
}
