using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace FileTransfer
{
    partial class FileOverrideConfirmForm
    {
        private void InitializeComponent()
        {
            messageLabel = new LabelControl();
            simpleButton1 = new SimpleButton();
            simpleButton2 = new SimpleButton();
            simpleButton3 = new SimpleButton();
            simpleButton4 = new SimpleButton();
            SuspendLayout();
            // 
            // messageLabel
            // 
            messageLabel.AutoSize = false;
            messageLabel.Location = new Point(12, 12);
            messageLabel.Name = "messageLabel";
            messageLabel.Size = new Size(416, 64);
            messageLabel.TabIndex = 0;
            messageLabel.Text = "The file already exists. Do you want to overwrite it?";
            // 
            // simpleButton1
            // 
            simpleButton1.DialogResult = DialogResult.OK;
            simpleButton1.Location = new Point(12, 88);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new Size(98, 23);
            simpleButton1.TabIndex = 1;
            simpleButton1.Text = "Overwrite";
            // 
            // simpleButton2
            // 
            simpleButton2.DialogResult = DialogResult.Yes;
            simpleButton2.Location = new Point(118, 88);
            simpleButton2.Name = "simpleButton2";
            simpleButton2.Size = new Size(98, 23);
            simpleButton2.TabIndex = 2;
            simpleButton2.Text = "Overwrite all";
            // 
            // simpleButton3
            // 
            simpleButton3.DialogResult = DialogResult.Ignore;
            simpleButton3.Location = new Point(224, 88);
            simpleButton3.Name = "simpleButton3";
            simpleButton3.Size = new Size(98, 23);
            simpleButton3.TabIndex = 3;
            simpleButton3.Text = "Skip";
            // 
            // simpleButton4
            // 
            simpleButton4.DialogResult = DialogResult.Cancel;
            simpleButton4.Location = new Point(330, 88);
            simpleButton4.Name = "simpleButton4";
            simpleButton4.Size = new Size(98, 23);
            simpleButton4.TabIndex = 4;
            simpleButton4.Text = "Cancel";
            // 
            // FileOverrideConfirmForm
            // 
            AcceptButton = simpleButton1;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = simpleButton4;
            ClientSize = new Size(440, 123);
            Controls.Add(simpleButton4);
            Controls.Add(simpleButton3);
            Controls.Add(simpleButton2);
            Controls.Add(simpleButton1);
            Controls.Add(messageLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FileOverrideConfirmForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "File already exists";
            ResumeLayout(false);
        }
    }
}
