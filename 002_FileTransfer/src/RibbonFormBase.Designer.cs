using System.Drawing;
using System.Windows.Forms;

namespace FileTransfer
{
    partial class RibbonFormBase
    {
        /// <summary>
        /// Form basics only: the derived forms add their ribbon, controls, title and size.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // RibbonFormBase
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(640, 480);
            Name = "RibbonFormBase";
            ResumeLayout(false);
        }
    }
}
