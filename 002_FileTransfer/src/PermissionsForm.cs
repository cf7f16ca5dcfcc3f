/*
 * Builds a ribbon form that shows managed permissions next to the role users of an API session,
 * with image combo editors for permission values. The constructor reads the managed permissions
 * once and splits them by principal type into a group list and a user list. It then gives the
 * group list and the session's RoleUsers to the two grids. The isRefreshing flag stays set until
 * both grids have data, and UpdateButtons turns the ribbon commands on or off from it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QuaroNor.Dto;

namespace FileTransfer
{
    public partial class PermissionsForm : RibbonFormBase
    {
        /// <summary>
        /// Supplies both the managed permission catalog and the role users shown in
        /// gridDomainUsers.
        /// </summary>
        private readonly ApiSession _api;

        private readonly IWindowService _windowService;

        /// <summary>
        /// Managed permissions whose principal type is Group; this is the list given to
        /// gridManagedPermissions.
        /// </summary>
        private readonly BindingList<PermissionDescriptionDto> _managedCatalog1;

        /// <summary>
        /// Managed permissions whose principal type is User; an entry of any other principal type
        /// is in neither list.
        /// </summary>
        private readonly BindingList<PermissionDescriptionDto> _managedCatalog2;

        private bool isRefreshing;

        private IContainer components;
        private PanelControl panelControl1;
        private SplitContainerControl splitContainerControl1;
        private GridControl gridDomainUsers;
        private GridView gridView1;
        private GridColumn gridColumn1;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage xtraTabPage1;
        private XtraTabPage xtraTabPage2;
        private GridControl gridControl2;
        private GridView gridView2;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private RibbonControl ribbonControl1;
        private RibbonPage ribbonPage1;
        private RibbonPageGroup ribbonPageGroup1;
        private BarButtonItem barButtonItem1;
        private BarButtonItem barButtonItem2;
        private BarButtonItem barButtonItem3;
        private GridControl gridManagedPermissions;
        private GridView gridView3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private PanelControl panelControl2;
        private LabelControl labelControl1;
        private GridColumn gridColumn6;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        private ImageCollection imageCollection1;
        private RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private GridColumn gridColumn7;
        private RepositoryItemImageComboBox repositoryItemImageComboBox3;
        private PopupMenu popupMenu1;
        private BarButtonItem barButtonItem4;
        private BarButtonItem barButtonItem5;
        private BarButtonItem barButtonItem6;
        private RepositoryItemImageComboBox repositoryItemImageComboBox4;
        private BarButtonItem barButtonItem7;
        private RepositoryItemImageComboBox repositoryItemImageComboBox5;
        private BarButtonItem barButtonItem8;
        private RepositoryItemImageComboBox repositoryItemImageComboBox6;
        private PanelControl panelControl3;
        private LabelControl labelControl2;
        private BarButtonItem barButtonItem9;

        public PermissionsForm(IWindowService windowService, ApiSession api)
        {
            _windowService = windowService;
            _api = api;
            // Set before any control exists and cleared only once both grids have their data.
            isRefreshing = true;
            InitializeComponent();
            // The designer items are replaced by four choices with mixed value types: the not-set
            // constant, true, and the levels 0 and 1, drawn with images 0 to 3 in that order, so
            // for example a value of 1 maps to the second-level entry and image 3.
            repositoryItemImageComboBox4.Items.Clear();
            repositoryItemImageComboBox4.Items.AddRange(new[]
            {
                new ImageComboBoxItem(ApplicationConstants.PermissionValueNotSetDescription, ApplicationConstants.PermissionValueNotSet, 0),
                new ImageComboBoxItem(ApplicationConstants.PermissionValueAllowedDescription, true, 1),
                new ImageComboBoxItem(ApplicationConstants.PermissionValueFirstLevelDescription, 0, 2),
                new ImageComboBoxItem(ApplicationConstants.PermissionValueSecondLevelDescription, 1, 3)
            });
            // Three choices for the second editor: true for granted, 0 for level and false for
            // denied, drawn with images 0, 1 and 2.
            repositoryItemImageComboBox6.Items.Clear();
            repositoryItemImageComboBox6.Items.AddRange(new[]
            {
                new ImageComboBoxItem(ApplicationConstants.PermissionValueGrantedDescription, true, 0),
                new ImageComboBoxItem(ApplicationConstants.PermissionValueLevelDescription, 0, 1),
                new ImageComboBoxItem(ApplicationConstants.PermissionValueDeniedDescription, false, 2)
            });
            // One call feeds both filtered lists, so the group and user lists come from the same
            // result.
            List<PermissionDescriptionDto> managedPermissions = _api.GetManagedPermissions();
            _managedCatalog1 = new BindingList<PermissionDescriptionDto>(
                managedPermissions
                .Where(x => x.PrincipalType == PermissionPrincipalType.Group).ToList());
            _managedCatalog2 =
                new BindingList<PermissionDescriptionDto>(
                    managedPermissions.Where(x => x.PrincipalType == PermissionPrincipalType.User)
                        .ToList());
            gridManagedPermissions.SetDataSource(_managedCatalog1);
            gridDomainUsers.SetDataSource(_api.RoleUsers);
            // Cleared after the grids get their data, so the UpdateButtons call below enables
            // barButtonItem1 to barButtonItem3.
            isRefreshing = false;
            UpdateButtons();
            // openForms was already created by the base constructor, which runs before this one.
            openForms.Add(this);
            openForms.Add(splitContainerControl1);
        }

        /// <summary>
        /// The ribbon commands are off while the lists are being refreshed.
        /// </summary>
        private void UpdateButtons()
        {
            barButtonItem1.Enabled = !isRefreshing;
            barButtonItem2.Enabled = !isRefreshing;
            barButtonItem3.Enabled = !isRefreshing;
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
