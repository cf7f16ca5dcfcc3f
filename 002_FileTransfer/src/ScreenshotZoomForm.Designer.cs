using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace FileTransfer
{
    partial class ScreenshotZoomForm
    {
        private void InitializeComponent()
        {
            components = new Container();
            pictureEdit = new PictureEdit();
            timer = new Timer(components);
            ((ISupportInitialize) pictureEdit).BeginInit();
            SuspendLayout();
            // 
            // pictureEdit
            // 
            pictureEdit.Dock = DockStyle.Fill;
            pictureEdit.Location = new Point(0, 0);
            pictureEdit.Name = "pictureEdit";
            pictureEdit.Size = new Size(640, 480);
            pictureEdit.TabIndex = 0;
            pictureEdit.TabStop = false;
            // 
            // timer
            // 
            timer.Interval = 3000;
            // 
            // ScreenshotZoomForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(640, 480);
            Controls.Add(pictureEdit);
            Name = "ScreenshotZoomForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Screenshot";
            ((ISupportInitialize) pictureEdit).EndInit();
            ResumeLayout(false);
        }
    }
}
