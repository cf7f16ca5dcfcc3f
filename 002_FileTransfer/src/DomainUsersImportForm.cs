/*
 * Dialog for importing domain users under a chosen Windows-user role. The constructor binds an
 * initially empty user list to the grid and fills the role tree with only the session's
 * Windows-user roles. It then preselects the role whose key matches the parameters' RoleId and
 * fills the domain box with the current user's domain. UpdateControls keeps the Import button tied
 * to there being users and a role.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using QuaroNor.Console.Forms.Params;
using QuaroNor.Dto;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace FileTransfer
{
    public partial class DomainUsersImportForm : BaseForm2
    {
        private readonly IWindowService windowService;
        private readonly FormDomainUsersImportParams parameters;
        /// <summary>
        /// Only the session's roles of type WindowsUser; this list is also the role tree's data
        /// source.
        /// </summary>
        private readonly List<RoleDto> roles;
        private readonly BindingList<FormDomainUsersImportParams.DomainUserInfo> users;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SimpleButton buttonImport;
        private DevExpress.XtraEditors.SimpleButton buttonCancel;
        private DevExpress.XtraEditors.LabelControl labelDomain;
        private DevExpress.XtraEditors.TextEdit textEditDomain;
        private DevExpress.XtraGrid.GridControl gridControlUsers;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewUsers;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLogin;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraEditors.LabelControl labelRole;
        private DevExpress.XtraEditors.TreeListLookUpEdit lookUpEditRole;
        private DevExpress.XtraTreeList.TreeList treeListRoles;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnRoleName;
        private DevExpress.XtraEditors.LabelControl labelUsers;
        private DevExpress.XtraEditors.LabelControl labelSearch;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditSearch;
        public DomainUsersImportForm(IWindowService windowService, ApiSession session, FormDomainUsersImportParams parameters)
        {
            this.InitializeComponent();
            this.windowService = windowService;
            this.parameters = parameters;
            this.users = new BindingList<FormDomainUsersImportParams.DomainUserInfo>();
            // A BindingList raises change events, so users added or removed later show up in the
            // grid without rebinding.
            this.gridControlUsers.DataSource = this.users;
            this.roles = session.RoleUsers.Where(role => role.Type == RoleType.WindowsUser).ToList<RoleDto>();
            this.treeListRoles.DataSource = this.roles;
            // The node is found by key among the filtered roles, and the lookup's value is set to
            // the role record itself rather than its id.
            DevExpress.XtraTreeList.Nodes.TreeListNode roleNode = this.treeListRoles.FindNodeByKeyID(parameters.RoleId);
            this.lookUpEditRole.EditValue = this.treeListRoles.GetDataRecordByNode(roleNode);
            // Reading the domain name can throw; any failure is swallowed and the box keeps its
            // designer text, so the form still opens.
            try
            {
                this.textEditDomain.Text = Environment.UserDomainName;
            }
            catch (Exception)
            {
            }
            // The user list is still empty here, so this always starts the Import button disabled.
            this.UpdateControls();
        }
        /// <summary>
        /// Import needs at least one user and a role.
        /// </summary>
        private void UpdateControls()
        {
            this.buttonImport.Enabled = this.users.Count > 0 && this.lookUpEditRole.EditValue != null;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                ex.WithData(this, disposing);
                throw;
            }
        }
    }
}
