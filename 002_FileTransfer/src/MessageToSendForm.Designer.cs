using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace FileTransfer
{
    partial class MessageToSendForm
    {
        private void InitializeComponent()
        {
            labelControl1 = new LabelControl();
            textEdit1 = new TextEdit();
            checkEdit1 = new CheckEdit();
            simpleButton1 = new SimpleButton();
            simpleButton2 = new SimpleButton();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(12, 12);
            labelControl1.Name = "labelControl1";
            labelControl1.TabIndex = 0;
            labelControl1.Text = "Message to send to the stations:";
            // 
            // textEdit1
            // 
            textEdit1.Location = new Point(12, 32);
            textEdit1.Name = "textEdit1";
            textEdit1.Size = new Size(396, 20);
            textEdit1.TabIndex = 1;
            // 
            // checkEdit1
            // 
            checkEdit1.Location = new Point(12, 60);
            checkEdit1.Name = "checkEdit1";
            checkEdit1.Size = new Size(396, 20);
            checkEdit1.TabIndex = 2;
            checkEdit1.Text = "Ask the user to confirm the message";
            // 
            // simpleButton1
            // 
            simpleButton1.DialogResult = DialogResult.OK;
            simpleButton1.Location = new Point(252, 92);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new Size(75, 23);
            simpleButton1.TabIndex = 3;
            simpleButton1.Text = "Send";
            // 
            // simpleButton2
            // 
            simpleButton2.DialogResult = DialogResult.Cancel;
            simpleButton2.Location = new Point(333, 92);
            simpleButton2.Name = "simpleButton2";
            simpleButton2.Size = new Size(75, 23);
            simpleButton2.TabIndex = 4;
            simpleButton2.Text = "Cancel";
            // 
            // MessageToSendForm
            // 
            AcceptButton = simpleButton1;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = simpleButton2;
            ClientSize = new Size(420, 127);
            Controls.Add(simpleButton2);
            Controls.Add(simpleButton1);
            Controls.Add(checkEdit1);
            Controls.Add(textEdit1);
            Controls.Add(labelControl1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MessageToSendForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Send a message";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
