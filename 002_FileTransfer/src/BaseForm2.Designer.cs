using System.Drawing;
using System.Windows.Forms;

namespace FileTransfer
{
    partial class BaseForm2
    {
        /// <summary>
        /// Form basics only: the derived forms add their own controls, title and size. The
        /// components field is left unassigned on purpose (derived forms' Dispose relies on it).
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // BaseForm2
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(400, 300);
            Name = "BaseForm2";
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
