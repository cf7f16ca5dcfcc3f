using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace FileTransfer
{
    partial class FileTransferProgressForm
    {
        private void InitializeComponent()
        {
            labelControl1 = new LabelControl();
            progressBarControl1 = new ProgressBarControl();
            labelControl2 = new LabelControl();
            progressBarControl2 = new ProgressBarControl();
            simpleButton1 = new SimpleButton();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(12, 12);
            labelControl1.Name = "labelControl1";
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Current file:";
            // 
            // progressBarControl1
            // 
            progressBarControl1.Location = new Point(12, 32);
            progressBarControl1.Name = "progressBarControl1";
            progressBarControl1.Size = new Size(396, 20);
            progressBarControl1.TabIndex = 1;
            // 
            // labelControl2
            // 
            labelControl2.Location = new Point(12, 64);
            labelControl2.Name = "labelControl2";
            labelControl2.TabIndex = 2;
            labelControl2.Text = "All files:";
            // 
            // progressBarControl2
            // 
            progressBarControl2.Location = new Point(12, 84);
            progressBarControl2.Name = "progressBarControl2";
            progressBarControl2.Size = new Size(396, 20);
            progressBarControl2.TabIndex = 3;
            // 
            // simpleButton1
            // 
            simpleButton1.DialogResult = DialogResult.Cancel;
            simpleButton1.Location = new Point(333, 116);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new Size(75, 23);
            simpleButton1.TabIndex = 4;
            simpleButton1.Text = "Cancel";
            // 
            // FileTransferProgressForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = simpleButton1;
            ClientSize = new Size(420, 151);
            Controls.Add(simpleButton1);
            Controls.Add(progressBarControl2);
            Controls.Add(labelControl2);
            Controls.Add(progressBarControl1);
            Controls.Add(labelControl1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FileTransferProgressForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "File transfer";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
