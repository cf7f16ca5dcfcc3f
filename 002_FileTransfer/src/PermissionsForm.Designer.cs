using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

namespace FileTransfer
{
    partial class PermissionsForm
    {
        private void InitializeComponent()
        {
            ribbonControl1 = new RibbonControl();
            barButtonItem1 = new BarButtonItem();
            barButtonItem2 = new BarButtonItem();
            barButtonItem3 = new BarButtonItem();
            ribbonPage1 = new RibbonPage();
            ribbonPageGroup1 = new RibbonPageGroup();
            splitContainerControl1 = new SplitContainerControl();
            gridDomainUsers = new GridControl();
            gridView1 = new GridView();
            gridColumn1 = new GridColumn();
            panelControl2 = new PanelControl();
            labelControl1 = new LabelControl();
            xtraTabControl1 = new XtraTabControl();
            xtraTabPage1 = new XtraTabPage();
            gridManagedPermissions = new GridControl();
            gridView3 = new GridView();
            gridColumn4 = new GridColumn();
            gridColumn5 = new GridColumn();
            gridColumn6 = new GridColumn();
            repositoryItemImageComboBox4 = new RepositoryItemImageComboBox();
            xtraTabPage2 = new XtraTabPage();
            gridControl2 = new GridControl();
            gridView2 = new GridView();
            gridColumn2 = new GridColumn();
            gridColumn3 = new GridColumn();
            gridColumn7 = new GridColumn();
            repositoryItemImageComboBox6 = new RepositoryItemImageComboBox();
            panelControl3 = new PanelControl();
            labelControl2 = new LabelControl();
            ((ISupportInitialize) ribbonControl1).BeginInit();
            ((ISupportInitialize) gridDomainUsers).BeginInit();
            ((ISupportInitialize) gridView1).BeginInit();
            ((ISupportInitialize) xtraTabControl1).BeginInit();
            ((ISupportInitialize) gridManagedPermissions).BeginInit();
            ((ISupportInitialize) gridView3).BeginInit();
            ((ISupportInitialize) repositoryItemImageComboBox4).BeginInit();
            ((ISupportInitialize) gridControl2).BeginInit();
            ((ISupportInitialize) gridView2).BeginInit();
            ((ISupportInitialize) repositoryItemImageComboBox6).BeginInit();
            splitContainerControl1.Panel1.SuspendLayout();
            splitContainerControl1.Panel2.SuspendLayout();
            splitContainerControl1.SuspendLayout();
            panelControl2.SuspendLayout();
            xtraTabControl1.SuspendLayout();
            xtraTabPage1.SuspendLayout();
            xtraTabPage2.SuspendLayout();
            panelControl3.SuspendLayout();
            SuspendLayout();
            // 
            // ribbonControl1
            // 
            ribbonControl1.Items.AddRange(new BarItem[] {
                barButtonItem1,
                barButtonItem2,
                barButtonItem3});
            ribbonControl1.Location = new Point(0, 0);
            ribbonControl1.Name = "ribbonControl1";
            ribbonControl1.Pages.AddRange(new RibbonPage[] {
                ribbonPage1});
            ribbonControl1.Size = new Size(1000, 130);
            // 
            // barButtonItem1
            // 
            barButtonItem1.Caption = "Save";
            barButtonItem1.Id = 1;
            barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem2
            // 
            barButtonItem2.Caption = "Undo changes";
            barButtonItem2.Id = 2;
            barButtonItem2.Name = "barButtonItem2";
            // 
            // barButtonItem3
            // 
            barButtonItem3.Caption = "Refresh";
            barButtonItem3.Id = 3;
            barButtonItem3.Name = "barButtonItem3";
            // 
            // ribbonPage1
            // 
            ribbonPage1.Groups.AddRange(new RibbonPageGroup[] {
                ribbonPageGroup1});
            ribbonPage1.Name = "ribbonPage1";
            ribbonPage1.Text = "Permissions";
            // 
            // ribbonPageGroup1
            // 
            ribbonPageGroup1.ItemLinks.AddRange(new BarItem[] {
                barButtonItem1,
                barButtonItem2,
                barButtonItem3});
            ribbonPageGroup1.Name = "ribbonPageGroup1";
            ribbonPageGroup1.Text = "Permissions";
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = DockStyle.Fill;
            splitContainerControl1.Location = new Point(0, 130);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(gridDomainUsers);
            splitContainerControl1.Panel1.Controls.Add(panelControl2);
            splitContainerControl1.Panel2.Controls.Add(xtraTabControl1);
            splitContainerControl1.Panel2.Controls.Add(panelControl3);
            splitContainerControl1.Size = new Size(1000, 510);
            splitContainerControl1.SplitterDistance = 300;
            splitContainerControl1.TabIndex = 1;
            // 
            // panelControl2
            // 
            panelControl2.Controls.Add(labelControl1);
            panelControl2.Dock = DockStyle.Top;
            panelControl2.Location = new Point(0, 0);
            panelControl2.Name = "panelControl2";
            panelControl2.Size = new Size(300, 26);
            panelControl2.TabIndex = 0;
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(6, 6);
            labelControl1.Name = "labelControl1";
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Roles";
            // 
            // gridDomainUsers
            // 
            gridDomainUsers.Dock = DockStyle.Fill;
            gridDomainUsers.Location = new Point(0, 26);
            gridDomainUsers.MainView = gridView1;
            gridDomainUsers.MenuManager = ribbonControl1;
            gridDomainUsers.Name = "gridDomainUsers";
            gridDomainUsers.Size = new Size(300, 484);
            gridDomainUsers.TabIndex = 1;
            gridDomainUsers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                gridView1});
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new GridColumn[] {
                gridColumn1});
            gridView1.GridControl = gridDomainUsers;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.Editable = false;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            gridColumn1.Caption = "Name";
            gridColumn1.FieldName = "Name";
            gridColumn1.Name = "gridColumn1";
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            // 
            // panelControl3
            // 
            panelControl3.Controls.Add(labelControl2);
            panelControl3.Dock = DockStyle.Top;
            panelControl3.Location = new Point(0, 0);
            panelControl3.Name = "panelControl3";
            panelControl3.Size = new Size(696, 26);
            panelControl3.TabIndex = 0;
            // 
            // labelControl2
            // 
            labelControl2.Location = new Point(6, 6);
            labelControl2.Name = "labelControl2";
            labelControl2.TabIndex = 0;
            labelControl2.Text = "Permissions of the selected role";
            // 
            // xtraTabControl1
            // 
            xtraTabControl1.Dock = DockStyle.Fill;
            xtraTabControl1.Location = new Point(0, 26);
            xtraTabControl1.Name = "xtraTabControl1";
            xtraTabControl1.Size = new Size(696, 484);
            xtraTabControl1.TabIndex = 1;
            xtraTabControl1.TabPages.AddRange(new TabPage[] {
                xtraTabPage1,
                xtraTabPage2});
            // 
            // xtraTabPage1
            // 
            xtraTabPage1.Controls.Add(gridManagedPermissions);
            xtraTabPage1.Name = "xtraTabPage1";
            xtraTabPage1.Text = "Group permissions";
            // 
            // gridManagedPermissions
            // 
            gridManagedPermissions.Dock = DockStyle.Fill;
            gridManagedPermissions.Location = new Point(0, 0);
            gridManagedPermissions.MainView = gridView3;
            gridManagedPermissions.MenuManager = ribbonControl1;
            gridManagedPermissions.Name = "gridManagedPermissions";
            gridManagedPermissions.TabIndex = 0;
            gridManagedPermissions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                gridView3});
            // 
            // gridView3
            // 
            gridView3.Columns.AddRange(new GridColumn[] {
                gridColumn4,
                gridColumn5,
                gridColumn6});
            gridView3.GridControl = gridManagedPermissions;
            gridView3.Name = "gridView3";
            gridView3.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn4
            // 
            gridColumn4.Caption = "Permission";
            gridColumn4.FieldName = "DisplayName";
            gridColumn4.Name = "gridColumn4";
            gridColumn4.Visible = true;
            gridColumn4.VisibleIndex = 0;
            // 
            // gridColumn5
            // 
            gridColumn5.Caption = "Description";
            gridColumn5.FieldName = "Description";
            gridColumn5.Name = "gridColumn5";
            gridColumn5.Visible = true;
            gridColumn5.VisibleIndex = 1;
            // 
            // gridColumn6
            // 
            gridColumn6.Caption = "Value";
            gridColumn6.ColumnEdit = repositoryItemImageComboBox4;
            gridColumn6.FieldName = "Value";
            gridColumn6.Name = "gridColumn6";
            gridColumn6.Visible = true;
            gridColumn6.VisibleIndex = 2;
            // 
            // repositoryItemImageComboBox4
            // 
            repositoryItemImageComboBox4.AutoHeight = false;
            repositoryItemImageComboBox4.Name = "repositoryItemImageComboBox4";
            repositoryItemImageComboBox4.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // xtraTabPage2
            // 
            xtraTabPage2.Controls.Add(gridControl2);
            xtraTabPage2.Name = "xtraTabPage2";
            xtraTabPage2.Text = "User permissions";
            // 
            // gridControl2
            // 
            gridControl2.Dock = DockStyle.Fill;
            gridControl2.Location = new Point(0, 0);
            gridControl2.MainView = gridView2;
            gridControl2.MenuManager = ribbonControl1;
            gridControl2.Name = "gridControl2";
            gridControl2.TabIndex = 0;
            gridControl2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                gridView2});
            // 
            // gridView2
            // 
            gridView2.Columns.AddRange(new GridColumn[] {
                gridColumn2,
                gridColumn3,
                gridColumn7});
            gridView2.GridControl = gridControl2;
            gridView2.Name = "gridView2";
            gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn2
            // 
            gridColumn2.Caption = "Permission";
            gridColumn2.FieldName = "DisplayName";
            gridColumn2.Name = "gridColumn2";
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 0;
            // 
            // gridColumn3
            // 
            gridColumn3.Caption = "Description";
            gridColumn3.FieldName = "Description";
            gridColumn3.Name = "gridColumn3";
            gridColumn3.Visible = true;
            gridColumn3.VisibleIndex = 1;
            // 
            // gridColumn7
            // 
            gridColumn7.Caption = "Value";
            gridColumn7.ColumnEdit = repositoryItemImageComboBox6;
            gridColumn7.FieldName = "Value";
            gridColumn7.Name = "gridColumn7";
            gridColumn7.Visible = true;
            gridColumn7.VisibleIndex = 2;
            // 
            // repositoryItemImageComboBox6
            // 
            repositoryItemImageComboBox6.AutoHeight = false;
            repositoryItemImageComboBox6.Name = "repositoryItemImageComboBox6";
            repositoryItemImageComboBox6.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // PermissionsForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1000, 640);
            Controls.Add(splitContainerControl1);
            Controls.Add(ribbonControl1);
            Name = "PermissionsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Permissions";
            ((ISupportInitialize) ribbonControl1).EndInit();
            ((ISupportInitialize) gridDomainUsers).EndInit();
            ((ISupportInitialize) gridView1).EndInit();
            ((ISupportInitialize) xtraTabControl1).EndInit();
            ((ISupportInitialize) gridManagedPermissions).EndInit();
            ((ISupportInitialize) gridView3).EndInit();
            ((ISupportInitialize) repositoryItemImageComboBox4).EndInit();
            ((ISupportInitialize) gridControl2).EndInit();
            ((ISupportInitialize) gridView2).EndInit();
            ((ISupportInitialize) repositoryItemImageComboBox6).EndInit();
            splitContainerControl1.Panel1.ResumeLayout(false);
            splitContainerControl1.Panel2.ResumeLayout(false);
            splitContainerControl1.ResumeLayout(false);
            panelControl2.ResumeLayout(false);
            panelControl2.PerformLayout();
            xtraTabControl1.ResumeLayout(false);
            xtraTabPage1.ResumeLayout(false);
            xtraTabPage2.ResumeLayout(false);
            panelControl3.ResumeLayout(false);
            panelControl3.PerformLayout();
            ResumeLayout(false);
        }
    }
}
