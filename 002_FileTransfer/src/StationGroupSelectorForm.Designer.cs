using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;

namespace FileTransfer
{
    partial class StationGroupSelectorForm
    {
        private void InitializeComponent()
        {
            labelControl1 = new LabelControl();
            treeListLookUpEdit1 = new TreeListLookUpEdit();
            treeList1 = new TreeList();
            treeListColumn1 = new TreeListColumn();
            buttonOk = new SimpleButton();
            buttonCancel = new SimpleButton();
            ((ISupportInitialize) treeList1).BeginInit();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(12, 12);
            labelControl1.Name = "labelControl1";
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Station group:";
            // 
            // treeListLookUpEdit1
            // 
            treeListLookUpEdit1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            treeListLookUpEdit1.Location = new Point(12, 32);
            treeListLookUpEdit1.Name = "treeListLookUpEdit1";
            treeListLookUpEdit1.Properties.DisplayMember = "Name";
            treeListLookUpEdit1.Properties.TreeList = treeList1;
            treeListLookUpEdit1.Size = new Size(336, 21);
            treeListLookUpEdit1.TabIndex = 1;
            // 
            // treeList1
            // 
            treeList1.Columns.AddRange(new TreeListColumn[] {
                treeListColumn1});
            treeList1.KeyFieldName = "Id";
            treeList1.Location = new Point(0, 0);
            treeList1.Name = "treeList1";
            treeList1.ParentFieldName = "ParentId";
            treeList1.Size = new Size(336, 200);
            treeList1.TabIndex = 0;
            // 
            // treeListColumn1
            // 
            treeListColumn1.Caption = "Name";
            treeListColumn1.FieldName = "Name";
            treeListColumn1.Name = "treeListColumn1";
            treeListColumn1.Visible = true;
            treeListColumn1.VisibleIndex = 0;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(192, 68);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 2;
            buttonOk.Text = "OK";
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(273, 68);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            // 
            // StationGroupSelectorForm
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(360, 103);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Controls.Add(treeListLookUpEdit1);
            Controls.Add(labelControl1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "StationGroupSelectorForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Select a station group";
            ((ISupportInitialize) treeList1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
