// Stand-in for DevExpress XtraTab: a tab control whose headers can be hidden, and its pages.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        private DefaultBoolean showTabHeader = DefaultBoolean.Default;

        // False hides the headers: the pages then cover the whole control.
        public DefaultBoolean ShowTabHeader
        {
            get { return showTabHeader; }
            set
            {
                showTabHeader = value;
                foreach (TabPage page in TabPages)
                    page.Bounds = DisplayRectangle;
                Invalidate();
            }
        }

        public override Rectangle DisplayRectangle
        {
            get { return showTabHeader == DefaultBoolean.False ? ClientRectangle : base.DisplayRectangle; }
        }

        public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }

        public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class XtraTabPage : TabPage { }
}
