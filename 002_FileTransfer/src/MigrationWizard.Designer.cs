using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;

namespace FileTransfer
{
    partial class MigrationWizard
    {
        private void InitializeComponent()
        {
            wizardControl = new WizardControl();
            welcomePage = new WelcomeWizardPage();
            checkPage = new WizardPage();
            labelInfo = new LabelControl();
            completionPage = new CompletionWizardPage();
            ((ISupportInitialize) wizardControl).BeginInit();
            wizardControl.SuspendLayout();
            checkPage.SuspendLayout();
            SuspendLayout();
            // 
            // wizardControl
            // 
            wizardControl.Controls.Add(welcomePage);
            wizardControl.Controls.Add(checkPage);
            wizardControl.Controls.Add(completionPage);
            wizardControl.Dock = DockStyle.Fill;
            wizardControl.Location = new Point(0, 0);
            wizardControl.Name = "wizardControl";
            wizardControl.Pages.AddRange(new BaseWizardPage[] {
                welcomePage,
                checkPage,
                completionPage});
            wizardControl.Size = new Size(560, 400);
            wizardControl.TabIndex = 0;
            wizardControl.SelectedPageChanged += OnSelectedPageChanged;
            // 
            // welcomePage
            // 
            welcomePage.DescriptionText = "This wizard checks the connections to the stations before their migration.";
            welcomePage.Name = "welcomePage";
            welcomePage.Text = "Welcome to the migration wizard";
            // 
            // checkPage
            // 
            checkPage.Controls.Add(labelInfo);
            checkPage.DescriptionText = "The check runs on every local or online station.";
            checkPage.Name = "checkPage";
            checkPage.Text = "Station check";
            // 
            // labelInfo
            // 
            labelInfo.Location = new Point(12, 12);
            labelInfo.Name = "labelInfo";
            labelInfo.TabIndex = 0;
            labelInfo.Text = "Click Next to start checking the connections to the stations.";
            // 
            // completionPage
            // 
            completionPage.DescriptionText = "Results of the station check.";
            completionPage.Name = "completionPage";
            completionPage.Text = "Check results";
            // 
            // MigrationWizard
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(560, 400);
            Controls.Add(wizardControl);
            Name = "MigrationWizard";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Migration wizard";
            ((ISupportInitialize) wizardControl).EndInit();
            wizardControl.ResumeLayout(false);
            checkPage.ResumeLayout(false);
            checkPage.PerformLayout();
            ResumeLayout(false);
        }
    }
}
