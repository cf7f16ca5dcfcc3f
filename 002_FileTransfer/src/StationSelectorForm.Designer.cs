using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace FileTransfer
{
    partial class StationSelectorForm
    {
        private void InitializeComponent()
        {
            treeList = new TreeList();
            treeListColumn1 = new TreeListColumn();
            checkedColumn = new TreeListColumn();
            treeListColumn2 = new TreeListColumn();
            treeListColumn3 = new TreeListColumn();
            repositoryItemCheckEdit = new RepositoryItemCheckEdit();
            checkEdit = new CheckEdit();
            panel = new Panel();
            simpleButton1 = new SimpleButton();
            simpleButton2 = new SimpleButton();
            ((ISupportInitialize) treeList).BeginInit();
            ((ISupportInitialize) repositoryItemCheckEdit).BeginInit();
            panel.SuspendLayout();
            SuspendLayout();
            // 
            // treeList
            // 
            treeList.Columns.AddRange(new TreeListColumn[] {
                treeListColumn1,
                checkedColumn,
                treeListColumn2,
                treeListColumn3});
            treeList.Dock = DockStyle.Fill;
            treeList.KeyFieldName = "Id";
            treeList.Location = new Point(0, 0);
            treeList.Name = "treeList";
            treeList.ParentFieldName = "ParentId";
            treeList.Size = new Size(384, 381);
            treeList.TabIndex = 0;
            // 
            // treeListColumn1
            // 
            treeListColumn1.Caption = "Name";
            treeListColumn1.FieldName = "Name";
            treeListColumn1.Name = "treeListColumn1";
            treeListColumn1.Visible = true;
            treeListColumn1.VisibleIndex = 0;
            // 
            // checkedColumn
            // 
            checkedColumn.Caption = "Selected";
            checkedColumn.ColumnEdit = repositoryItemCheckEdit;
            checkedColumn.FieldName = "StationIsChecked";
            checkedColumn.Name = "checkedColumn";
            checkedColumn.Visible = true;
            checkedColumn.VisibleIndex = 1;
            // 
            // treeListColumn2
            // 
            treeListColumn2.Caption = "Id";
            treeListColumn2.FieldName = "Id";
            treeListColumn2.Name = "treeListColumn2";
            // 
            // treeListColumn3
            // 
            treeListColumn3.Caption = "Parent";
            treeListColumn3.FieldName = "ParentId";
            treeListColumn3.Name = "treeListColumn3";
            // 
            // repositoryItemCheckEdit
            // 
            repositoryItemCheckEdit.AutoHeight = false;
            repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
            // 
            // panel
            // 
            panel.Controls.Add(checkEdit);
            panel.Controls.Add(simpleButton1);
            panel.Controls.Add(simpleButton2);
            panel.Dock = DockStyle.Bottom;
            panel.Location = new Point(0, 381);
            panel.Name = "panel";
            panel.Size = new Size(384, 40);
            panel.TabIndex = 1;
            // 
            // checkEdit
            // 
            checkEdit.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            checkEdit.Location = new Point(8, 10);
            checkEdit.Name = "checkEdit";
            checkEdit.Size = new Size(200, 20);
            checkEdit.TabIndex = 0;
            checkEdit.Text = "Show only checked stations";
            // 
            // simpleButton1
            // 
            simpleButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            simpleButton1.DialogResult = DialogResult.OK;
            simpleButton1.Location = new Point(216, 9);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new Size(75, 23);
            simpleButton1.TabIndex = 1;
            simpleButton1.Text = "OK";
            // 
            // simpleButton2
            // 
            simpleButton2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            simpleButton2.DialogResult = DialogResult.Cancel;
            simpleButton2.Location = new Point(297, 9);
            simpleButton2.Name = "simpleButton2";
            simpleButton2.Size = new Size(75, 23);
            simpleButton2.TabIndex = 2;
            simpleButton2.Text = "Cancel";
            // 
            // StationSelectorForm
            // 
            AcceptButton = simpleButton1;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = simpleButton2;
            ClientSize = new Size(384, 421);
            Controls.Add(treeList);
            Controls.Add(panel);
            MinimumSize = new Size(320, 300);
            Name = "StationSelectorForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select stations";
            ((ISupportInitialize) treeList).EndInit();
            ((ISupportInitialize) repositoryItemCheckEdit).EndInit();
            panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
