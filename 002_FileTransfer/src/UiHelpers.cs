using System.Drawing;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraTreeList;

namespace FileTransfer
{
    /// <summary>
    /// Binds a tree list to stations: nodes by Id under their ParentId, images by station state,
    /// all expanded.
    /// </summary>
    public static class TreeListBinder
    {
        public static void Bind(TreeList treeList, BindingList<StationItem> list)
        {
            SetTreeListWithDefaultBehavior(treeList, list);
        }

        public static void SetTreeListWithDefaultBehavior(TreeList treeList, object dataSource)
        {
            treeList.KeyFieldName = "Id";
            treeList.ParentFieldName = "ParentId";
            treeList.DataSource = dataSource;
            treeList.NodesIterator.DoOperation(new StationNodeUpdateOperation());
            treeList.ExpandAll();
        }
    }

    public static class ControlHelpers
    {
        /// <summary>
        /// Shows the nodes' check boxes with the first node checked.
        /// </summary>
        public static void ShowFirstCheck(TreeList treeList)
        {
            treeList.OptionsView.ShowCheckBoxes = true;
            if (treeList.Nodes.Count > 0)
                treeList.Nodes[0].Checked = true;
        }
    }

    public static class FormHelper
    {
        /// <summary>
        /// The form opens centred over the form it belongs to.
        /// </summary>
        public static void CenterFormRelatedToContainer(Form form)
        {
            form.StartPosition = FormStartPosition.CenterParent;
        }
    }

    public static class DockManagerFactory
    {
        private static readonly DockManager manager = new DockManager();

        /// <summary>
        /// The one dock manager the viewer panels share.
        /// </summary>
        public static DockManager Manager
        {
            get { return manager; }
        }
    }

    /// <summary>
    /// The user's settings, read from the program's ini file.
    /// </summary>
    public static class SettingsProvider
    {
        public static IniFile For(ClientSettings settings)
        {
            return settings.AppIniFile;
        }
    }

    /// <summary>
    /// Stands in for the program's icons, which are not part of this code: one plain 16x16
    /// square of each colour.
    /// </summary>
    public static class PlaceholderArt
    {
        public static Image[] Squares(params Color[] colors)
        {
            return colors.Select(color =>
            {
                Bitmap image = new Bitmap(16, 16);
                using (Graphics graphics = Graphics.FromImage(image))
                    graphics.FillRectangle(new SolidBrush(color), 2, 2, 12, 12);
                return (Image)image;
            }).ToArray();
        }
    }
}
