using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace FileTransfer
{
	partial class RoleSelectionForm
	{
		private void InitializeComponent()
		{
			lblLogin = new LabelControl();
			dteLoginFrom3 = new TextEdit();
			lblRole = new LabelControl();
			treeListLookUpRoleType = new TreeListLookUpEdit();
			treeListLookUpRoleTypeTreeList = new TreeList();
			treeListColumnName = new TreeListColumn();
			lblAccessLevelRegistration = new LabelControl();
			txtRoleDesc = new TextEdit();
			lblAccessLevelModification = new LabelControl();
			btnSave = new SimpleButton();
			btnCancel = new SimpleButton();
			((ISupportInitialize) treeListLookUpRoleTypeTreeList).BeginInit();
			SuspendLayout();
			// 
			// lblLogin
			// 
			lblLogin.Location = new Point(12, 15);
			lblLogin.Name = "lblLogin";
			lblLogin.TabIndex = 0;
			lblLogin.Text = "Login:";
			// 
			// dteLoginFrom3
			// 
			dteLoginFrom3.Location = new Point(110, 12);
			dteLoginFrom3.Name = "dteLoginFrom3";
			dteLoginFrom3.Size = new Size(268, 20);
			dteLoginFrom3.TabIndex = 1;
			// 
			// lblRole
			// 
			lblRole.Location = new Point(12, 43);
			lblRole.Name = "lblRole";
			lblRole.TabIndex = 2;
			lblRole.Text = "Role:";
			// 
			// treeListLookUpRoleType
			// 
			treeListLookUpRoleType.Location = new Point(110, 40);
			treeListLookUpRoleType.Name = "treeListLookUpRoleType";
			treeListLookUpRoleType.Properties.DisplayMember = "Name";
			treeListLookUpRoleType.Properties.TreeList = treeListLookUpRoleTypeTreeList;
			treeListLookUpRoleType.Size = new Size(268, 21);
			treeListLookUpRoleType.TabIndex = 3;
			// 
			// treeListLookUpRoleTypeTreeList
			// 
			treeListLookUpRoleTypeTreeList.Columns.AddRange(new TreeListColumn[] {
				treeListColumnName});
			treeListLookUpRoleTypeTreeList.KeyFieldName = "Id";
			treeListLookUpRoleTypeTreeList.Location = new Point(0, 0);
			treeListLookUpRoleTypeTreeList.Name = "treeListLookUpRoleTypeTreeList";
			treeListLookUpRoleTypeTreeList.ParentFieldName = "ParentId";
			treeListLookUpRoleTypeTreeList.Size = new Size(268, 200);
			treeListLookUpRoleTypeTreeList.TabIndex = 0;
			// 
			// treeListColumnName
			// 
			treeListColumnName.Caption = "Role";
			treeListColumnName.FieldName = "Name";
			treeListColumnName.Name = "treeListColumnName";
			treeListColumnName.Visible = true;
			treeListColumnName.VisibleIndex = 0;
			// 
			// lblAccessLevelRegistration
			// 
			lblAccessLevelRegistration.Location = new Point(12, 72);
			lblAccessLevelRegistration.Name = "lblAccessLevelRegistration";
			lblAccessLevelRegistration.TabIndex = 4;
			lblAccessLevelRegistration.Text = "Description:";
			// 
			// txtRoleDesc
			// 
			txtRoleDesc.Location = new Point(110, 69);
			txtRoleDesc.Name = "txtRoleDesc";
			txtRoleDesc.Size = new Size(268, 20);
			txtRoleDesc.TabIndex = 5;
			// 
			// lblAccessLevelModification
			// 
			lblAccessLevelModification.Location = new Point(110, 72);
			lblAccessLevelModification.Name = "lblAccessLevelModification";
			lblAccessLevelModification.TabIndex = 6;
			lblAccessLevelModification.Text = "Kept from the user's registration.";
			// 
			// btnSave
			// 
			btnSave.DialogResult = DialogResult.OK;
			btnSave.Location = new Point(222, 104);
			btnSave.Name = "btnSave";
			btnSave.Size = new Size(75, 23);
			btnSave.TabIndex = 7;
			btnSave.Text = "Save";
			// 
			// btnCancel
			// 
			btnCancel.DialogResult = DialogResult.Cancel;
			btnCancel.Location = new Point(303, 104);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(75, 23);
			btnCancel.TabIndex = 8;
			btnCancel.Text = "Cancel";
			// 
			// RoleSelectionForm
			// 
			AcceptButton = btnSave;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = btnCancel;
			ClientSize = new Size(390, 139);
			Controls.Add(btnCancel);
			Controls.Add(btnSave);
			Controls.Add(lblAccessLevelModification);
			Controls.Add(txtRoleDesc);
			Controls.Add(lblAccessLevelRegistration);
			Controls.Add(treeListLookUpRoleType);
			Controls.Add(lblRole);
			Controls.Add(dteLoginFrom3);
			Controls.Add(lblLogin);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "RoleSelectionForm";
			StartPosition = FormStartPosition.CenterParent;
			Text = "User role";
			((ISupportInitialize) treeListLookUpRoleTypeTreeList).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
