/*
 * Dialog for picking stations from the shared station list. It shows the list in a tree, adds a
 * filter on the check column and expands every node. It then switches tree filtering, and the
 * matching check box, on or off according to the stations already selected in the parameters.
 */
namespace FileTransfer
{
    using DevExpress.XtraEditors;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Columns;
    using QuaroNor.Console;
    using QuaroNor.Console.Forms.Params;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    public partial class StationSelectorForm : BaseForm2
    {
        private readonly BindingList<StationItem> stationBindingList;
        private readonly FormStationSelectorParams parameters;
        private readonly List<StationItem> selectedStations;
        private readonly StationItemList stations;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTreeList.TreeList treeList;
        private TreeListColumn treeListColumn1;
        private DevExpress.Utils.ImageCollection imageCollection;
        private TreeListColumn treeListColumn2;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        private Panel panel;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton simpleButton2;
        private TreeListColumn treeListColumn3;
        private CheckEdit checkEdit;
        private DevExpress.XtraTreeList.Columns.TreeListColumn checkedColumn;

        /// <summary>
        /// stations is the single StationItemList the container registers as a singleton;
        /// parameters carries the stations already selected.
        /// </summary>
        public StationSelectorForm(StationItemList stations, FormStationSelectorParams parameters)
        {
            this.stations = stations;
            this.parameters = parameters;
            this.InitializeComponent();
            this.selectedStations = parameters.SelectedStations;
            // The tree is bound to a new BindingList that wraps the station list, so change
            // notifications come only from edits made through that wrapper.
            TreeListBinder.Bind(this.treeList, new BindingList<StationItem>(this.stations));
            // The filter's condition kind, its value and its column all come from configuration;
            // the filter is added before ExpandAll and before filtering is switched on.
            this.treeList.FilterConditions.Add(new DevExpress.XtraTreeList.FilterCondition((FilterConditionEnum)ConfigValues.GetInt(604), this.checkedColumn, ConfigValues.GetInt(608) != 0));
            this.treeList.ExpandAll();
            // Filtering is on when "some selected station's check state equals a configured value"
            // equals another configured flag. With no selected stations, Any returns false, and
            // the result then depends only on that flag.
            this.treeList.OptionsBehavior.EnableFiltering = Enumerable.Any<StationItem>(this.selectedStations, station => station.StationIsChecked == (ConfigValues.GetInt(21412) != 0)) == (ConfigValues.GetInt(612) != 0);
            // The check box mirrors the filtering state set just above, so this line must come
            // after it.
            this.checkEdit.Checked = this.treeList.OptionsBehavior.EnableFiltering;
            // The form adds itself to PendingItems, which the BaseForm2 constructor has already
            // created before this constructor body runs.
            this.PendingItems.Add(this);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Only this form's own components are disposed here; base.Dispose then disposes
                // the components kept by BaseForm2.
                if (disposing)
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                ExceptionLogger.Report(exception, this, disposing);
                throw;
            }
        }
    }
}
