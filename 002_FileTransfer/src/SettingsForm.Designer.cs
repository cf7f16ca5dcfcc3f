using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace FileTransfer
{
    partial class SettingsForm
    {
        private void InitializeComponent()
        {
            groupControlLevel = new GroupControl();
            trackBarLevel = new TrackBarControl();
            checkEditEnabled = new CheckEdit();
            buttonSave = new SimpleButton();
            buttonCancel = new SimpleButton();
            ((ISupportInitialize) trackBarLevel).BeginInit();
            groupControlLevel.SuspendLayout();
            SuspendLayout();
            // 
            // groupControlLevel
            // 
            groupControlLevel.Controls.Add(trackBarLevel);
            groupControlLevel.Location = new Point(12, 12);
            groupControlLevel.Name = "groupControlLevel";
            groupControlLevel.Size = new Size(316, 80);
            groupControlLevel.TabIndex = 0;
            groupControlLevel.TabStop = false;
            groupControlLevel.Text = "Level";
            // 
            // trackBarLevel
            // 
            trackBarLevel.LargeChange = 1;
            trackBarLevel.Location = new Point(10, 24);
            trackBarLevel.Maximum = 4;
            trackBarLevel.Minimum = 1;
            trackBarLevel.Name = "trackBarLevel";
            trackBarLevel.Size = new Size(296, 45);
            trackBarLevel.TabIndex = 0;
            trackBarLevel.Value = 1;
            // 
            // checkEditEnabled
            // 
            checkEditEnabled.Location = new Point(12, 100);
            checkEditEnabled.Name = "checkEditEnabled";
            checkEditEnabled.Size = new Size(316, 20);
            checkEditEnabled.TabIndex = 1;
            checkEditEnabled.Text = "Enabled";
            // 
            // buttonSave
            // 
            buttonSave.DialogResult = DialogResult.OK;
            buttonSave.Location = new Point(172, 132);
            buttonSave.Name = "buttonSave";
            buttonSave.Size = new Size(75, 23);
            buttonSave.TabIndex = 2;
            buttonSave.Text = "Save";
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(253, 132);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            // 
            // SettingsForm
            // 
            AcceptButton = buttonSave;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(340, 167);
            Controls.Add(buttonCancel);
            Controls.Add(buttonSave);
            Controls.Add(checkEditEnabled);
            Controls.Add(groupControlLevel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SettingsForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Settings";
            ((ISupportInitialize) trackBarLevel).EndInit();
            groupControlLevel.ResumeLayout(false);
            groupControlLevel.PerformLayout();
            ResumeLayout(false);
        }
    }
}
