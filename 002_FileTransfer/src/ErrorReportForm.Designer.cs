using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace FileTransfer
{
    partial class ErrorReportForm
    {
        private void InitializeComponent()
        {
            labelControl1 = new LabelControl();
            messageMemo = new MemoEdit();
            simpleButton1 = new SimpleButton();
            SuspendLayout();
            // 
            // labelControl1
            // 
            labelControl1.Location = new Point(12, 12);
            labelControl1.Name = "labelControl1";
            labelControl1.TabIndex = 0;
            labelControl1.Text = "An unexpected error occurred. The details below have been saved in the error report.";
            // 
            // messageMemo
            // 
            messageMemo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            messageMemo.Location = new Point(12, 36);
            messageMemo.Name = "messageMemo";
            messageMemo.ReadOnly = true;
            messageMemo.ScrollBars = ScrollBars.Both;
            messageMemo.Size = new Size(576, 311);
            messageMemo.TabIndex = 2;
            messageMemo.WordWrap = false;
            // 
            // simpleButton1
            // 
            simpleButton1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            simpleButton1.DialogResult = DialogResult.OK;
            simpleButton1.Location = new Point(513, 357);
            simpleButton1.Name = "simpleButton1";
            simpleButton1.Size = new Size(75, 23);
            simpleButton1.TabIndex = 1;
            simpleButton1.Text = "Close";
            // 
            // ErrorReportForm
            // 
            AcceptButton = simpleButton1;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = simpleButton1;
            ClientSize = new Size(600, 392);
            Controls.Add(simpleButton1);
            Controls.Add(messageMemo);
            Controls.Add(labelControl1);
            MinimumSize = new Size(400, 300);
            Name = "ErrorReportForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Error report";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
