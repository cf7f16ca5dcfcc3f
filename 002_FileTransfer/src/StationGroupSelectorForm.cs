/*
 * Offers the stations of a StationItemList in a tree list, with OK and Cancel buttons. The
 * constructor stores the window service and the parameters, builds the controls, then binds the
 * stations to the tree and calls ControlHelpers.ShowFirstCheck on it.
 */
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using QuaroNor.Console.Forms.Params;

namespace FileTransfer
{
    public partial class StationGroupSelectorForm : BaseForm2
    {
        private IWindowService _windowService;

        private FormStationGroupSelectorParams _formStationGroupSelectorParams;

        private IContainer components;
        private TreeListLookUpEdit treeListLookUpEdit1;
        private TreeList treeList1;
        private TreeListColumn treeListColumn1;
        private LabelControl labelControl1;
        private SimpleButton buttonOk;
        private SimpleButton buttonCancel;

        /// <summary>
        /// stationList must not be null, since its Stations are read at once during construction.
        /// </summary>
        public StationGroupSelectorForm(StationItemList stationList, IWindowService windowService, FormStationGroupSelectorParams formStationGroupSelectorParams)
        {
            _windowService = windowService;
            _formStationGroupSelectorParams = formStationGroupSelectorParams;
            InitializeComponent();
            // treeList1 only exists after InitializeComponent, so binding has to follow that call.
            TreeListBinder.SetTreeListWithDefaultBehavior(treeList1, stationList.Stations);
            ControlHelpers.ShowFirstCheck(treeList1);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
