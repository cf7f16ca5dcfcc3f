using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace FileTransfer
{
    partial class DomainUsersImportForm
    {
        private void InitializeComponent()
        {
            labelDomain = new LabelControl();
            textEditDomain = new TextEdit();
            labelSearch = new LabelControl();
            comboBoxEditSearch = new ComboBoxEdit();
            labelUsers = new LabelControl();
            gridControlUsers = new GridControl();
            gridViewUsers = new GridView();
            gridColumnLogin = new GridColumn();
            gridColumnName = new GridColumn();
            labelRole = new LabelControl();
            lookUpEditRole = new TreeListLookUpEdit();
            treeListRoles = new TreeList();
            treeListColumnRoleName = new TreeListColumn();
            buttonImport = new SimpleButton();
            buttonCancel = new SimpleButton();
            ((ISupportInitialize) gridControlUsers).BeginInit();
            ((ISupportInitialize) gridViewUsers).BeginInit();
            ((ISupportInitialize) treeListRoles).BeginInit();
            SuspendLayout();
            // 
            // labelDomain
            // 
            labelDomain.Location = new Point(12, 15);
            labelDomain.Name = "labelDomain";
            labelDomain.TabIndex = 0;
            labelDomain.Text = "Domain:";
            // 
            // textEditDomain
            // 
            textEditDomain.Location = new Point(70, 12);
            textEditDomain.Name = "textEditDomain";
            textEditDomain.Size = new Size(180, 20);
            textEditDomain.TabIndex = 1;
            // 
            // labelSearch
            // 
            labelSearch.Location = new Point(270, 15);
            labelSearch.Name = "labelSearch";
            labelSearch.TabIndex = 2;
            labelSearch.Text = "Search:";
            // 
            // comboBoxEditSearch
            // 
            comboBoxEditSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxEditSearch.Location = new Point(328, 12);
            comboBoxEditSearch.Name = "comboBoxEditSearch";
            comboBoxEditSearch.Size = new Size(180, 21);
            comboBoxEditSearch.TabIndex = 3;
            // 
            // labelUsers
            // 
            labelUsers.Location = new Point(12, 44);
            labelUsers.Name = "labelUsers";
            labelUsers.TabIndex = 4;
            labelUsers.Text = "Users to import:";
            // 
            // gridControlUsers
            // 
            gridControlUsers.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridControlUsers.Location = new Point(12, 64);
            gridControlUsers.MainView = gridViewUsers;
            gridControlUsers.Name = "gridControlUsers";
            gridControlUsers.Size = new Size(496, 250);
            gridControlUsers.TabIndex = 5;
            gridControlUsers.ViewCollection.AddRange(new BaseView[] {
                gridViewUsers});
            // 
            // gridViewUsers
            // 
            gridViewUsers.Columns.AddRange(new GridColumn[] {
                gridColumnLogin,
                gridColumnName});
            gridViewUsers.GridControl = gridControlUsers;
            gridViewUsers.Name = "gridViewUsers";
            gridViewUsers.OptionsSelection.MultiSelect = true;
            gridViewUsers.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnLogin
            // 
            gridColumnLogin.Caption = "Login";
            gridColumnLogin.FieldName = "Login";
            gridColumnLogin.Name = "gridColumnLogin";
            gridColumnLogin.Visible = true;
            gridColumnLogin.VisibleIndex = 0;
            // 
            // gridColumnName
            // 
            gridColumnName.Caption = "Name";
            gridColumnName.FieldName = "Name";
            gridColumnName.Name = "gridColumnName";
            gridColumnName.Visible = true;
            gridColumnName.VisibleIndex = 1;
            // 
            // labelRole
            // 
            labelRole.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelRole.Location = new Point(12, 329);
            labelRole.Name = "labelRole";
            labelRole.TabIndex = 6;
            labelRole.Text = "Role:";
            // 
            // lookUpEditRole
            // 
            lookUpEditRole.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            lookUpEditRole.Location = new Point(70, 326);
            lookUpEditRole.Name = "lookUpEditRole";
            lookUpEditRole.Properties.DisplayMember = "Name";
            lookUpEditRole.Properties.TreeList = treeListRoles;
            lookUpEditRole.Size = new Size(250, 21);
            lookUpEditRole.TabIndex = 7;
            // 
            // treeListRoles
            // 
            treeListRoles.Columns.AddRange(new TreeListColumn[] {
                treeListColumnRoleName});
            treeListRoles.KeyFieldName = "Id";
            treeListRoles.Location = new Point(0, 0);
            treeListRoles.Name = "treeListRoles";
            treeListRoles.ParentFieldName = "ParentId";
            treeListRoles.Size = new Size(250, 200);
            treeListRoles.TabIndex = 0;
            // 
            // treeListColumnRoleName
            // 
            treeListColumnRoleName.Caption = "Role";
            treeListColumnRoleName.FieldName = "Name";
            treeListColumnRoleName.Name = "treeListColumnRoleName";
            treeListColumnRoleName.Visible = true;
            treeListColumnRoleName.VisibleIndex = 0;
            // 
            // buttonImport
            // 
            buttonImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonImport.DialogResult = DialogResult.OK;
            buttonImport.Location = new Point(352, 360);
            buttonImport.Name = "buttonImport";
            buttonImport.Size = new Size(75, 23);
            buttonImport.TabIndex = 8;
            buttonImport.Text = "Import";
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(433, 360);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 9;
            buttonCancel.Text = "Cancel";
            // 
            // DomainUsersImportForm
            // 
            AcceptButton = buttonImport;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(520, 395);
            Controls.Add(buttonCancel);
            Controls.Add(buttonImport);
            Controls.Add(lookUpEditRole);
            Controls.Add(labelRole);
            Controls.Add(gridControlUsers);
            Controls.Add(labelUsers);
            Controls.Add(comboBoxEditSearch);
            Controls.Add(labelSearch);
            Controls.Add(textEditDomain);
            Controls.Add(labelDomain);
            MinimumSize = new Size(440, 300);
            Name = "DomainUsersImportForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Import domain users";
            ((ISupportInitialize) gridControlUsers).EndInit();
            ((ISupportInitialize) gridViewUsers).EndInit();
            ((ISupportInitialize) treeListRoles).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
