using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace FileTransfer
{
    partial class TextValueEditForm
    {
        private void InitializeComponent()
        {
            labelExt1 = new LabelControl();
            textBoxExtI1 = new TextEdit();
            buttonOk = new SimpleButton();
            buttonCancel = new SimpleButton();
            SuspendLayout();
            // 
            // labelExt1
            // 
            labelExt1.Location = new Point(12, 12);
            labelExt1.Name = "labelExt1";
            labelExt1.TabIndex = 0;
            labelExt1.Text = "Value:";
            // 
            // textBoxExtI1
            // 
            textBoxExtI1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxExtI1.Location = new Point(12, 32);
            textBoxExtI1.Name = "textBoxExtI1";
            textBoxExtI1.Size = new Size(376, 20);
            textBoxExtI1.TabIndex = 1;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.DialogResult = DialogResult.OK;
            buttonOk.Location = new Point(232, 64);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 2;
            buttonOk.Text = "OK";
            // 
            // buttonCancel
            // 
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(313, 64);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            // 
            // TextValueEditForm
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(400, 99);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOk);
            Controls.Add(textBoxExtI1);
            Controls.Add(labelExt1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TextValueEditForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit value";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
