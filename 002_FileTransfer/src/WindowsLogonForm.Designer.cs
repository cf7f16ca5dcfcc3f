using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;

namespace FileTransfer
{
    partial class WindowsLogonForm
    {
        private void InitializeComponent()
        {
            labelControl1 = new LabelControl();
            layoutControl1 = new LayoutControl();
            textEdit1 = new TextEdit();
            textEdit2 = new TextEdit();
            textEdit3 = new TextEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem1 = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            layoutControlItem3 = new LayoutControlItem();
            simpleButton1 = new SimpleButton();
            simpleButton2 = new SimpleButton();
            ((ISupportInitialize) layoutControl1).BeginInit();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(12, 12);
            labelControl1.Name = "labelControl1";
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Windows account to log on to the station with:";
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(textEdit1);
            layoutControl1.Controls.Add(textEdit2);
            layoutControl1.Controls.Add(textEdit3);
            layoutControl1.Location = new Point(4, 32);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Size = new Size(372, 92);
            layoutControl1.TabIndex = 1;
            layoutControl1.Root = layoutControlGroup1;
            // 
            // textEdit1
            // 
            textEdit1.Name = "textEdit1";
            textEdit1.Size = new Size(260, 20);
            textEdit1.TabIndex = 0;
            // 
            // textEdit2
            // 
            textEdit2.Name = "textEdit2";
            textEdit2.Size = new Size(260, 20);
            textEdit2.TabIndex = 1;
            // 
            // textEdit3
            // 
            textEdit3.Name = "textEdit3";
            textEdit3.PasswordChar = '*';
            textEdit3.Size = new Size(260, 20);
            textEdit3.TabIndex = 2;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.Items.AddRange(new LayoutControlItem[] {
                layoutControlItem1,
                layoutControlItem2,
                layoutControlItem3});
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Text = "Windows logon";
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = textEdit1;
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Text = "User name:";
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = textEdit2;
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Text = "Domain:";
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = textEdit3;
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Text = "Password:";
            // 
            // simpleButton1
            // 
            simpleButton1.DialogResult = DialogResult.OK;
            simpleButton1.Location = new Point(220, 132);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new Size(75, 23);
            simpleButton1.TabIndex = 2;
            simpleButton1.Text = "OK";
            // 
            // simpleButton2
            // 
            simpleButton2.DialogResult = DialogResult.Cancel;
            simpleButton2.Location = new Point(301, 132);
            simpleButton2.Name = "simpleButton2";
            simpleButton2.Size = new Size(75, 23);
            simpleButton2.TabIndex = 3;
            simpleButton2.Text = "Cancel";
            // 
            // WindowsLogonForm
            // 
            AcceptButton = simpleButton1;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = simpleButton2;
            ClientSize = new Size(388, 167);
            Controls.Add(simpleButton2);
            Controls.Add(simpleButton1);
            Controls.Add(layoutControl1);
            Controls.Add(labelControl1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "WindowsLogonForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Windows logon";
            ((ISupportInitialize) layoutControl1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
