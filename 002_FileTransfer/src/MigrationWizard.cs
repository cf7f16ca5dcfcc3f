/*
 * Wizard that checks connections to stations when its third page is reached. The page-change
 * handler puts a waiting message on the completion page, disables all its buttons and awaits
 * CheckStationsAsync, which asks the session for the migration status. A non-empty status message
 * ends the check early with only Finish allowed. Otherwise each local or online station gets a
 * text report stored in its CheckResult, a closing note is appended, and Cancel and Finish are
 * enabled again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraWizard;
using QuaroNor.Console.Forms.Params;
using QuaroNor.Dto;
using DevExpress.XtraEditors;
using QuaroNor.Console;
using ServiceStack.Common;
using ServiceStack.OrmLite;
using ServiceStack.Text;

namespace FileTransfer
{
    public partial class MigrationWizard : BaseForm2
    {
        private readonly ApiSession session;
        private readonly ContainerResolver resolver;
        private readonly StationItemList stations;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraWizard.WizardControl wizardControl;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomePage;
        private DevExpress.XtraWizard.WizardPage checkPage;
        private DevExpress.XtraWizard.CompletionWizardPage completionPage;
        private DevExpress.XtraEditors.LabelControl labelInfo;
        public MigrationWizard(ContainerResolver resolver, ApiSession session, StationItemList stations)
        {
            this.InitializeComponent();
            this.resolver = resolver;
            this.session = session;
            this.stations = stations;
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                ex.WithData(this, disposing);
                throw;
            }
        }

        /// <summary>
        /// Contains no await, so the whole body runs synchronously on the caller's thread, the UI
        /// thread here, before the returned task completes.
        /// </summary>
        private async Task CheckStationsAsync()
        {
            this.completionPage.FinishText = "Pobieranie wyników sprawdzenia";
            OpWeb5MigrateResponseDto opWeb5MigrateResponseDto = this.session.GetOpWeb5MigrateStatus();
            if (!string.IsNullOrEmpty(opWeb5MigrateResponseDto.Message))
            {
                this.completionPage.FinishText = opWeb5MigrateResponseDto.Message;
                this.completionPage.AllowFinish = true;
                return;
            }
            // Appended straight onto the previous status text with no separator.
            this.completionPage.FinishText += "Trwa sprawdzanie";
            // Stations that are neither local nor online are skipped and keep whatever CheckResult
            // they had.
            foreach (StationItem stationItem in this.stations.Items.Where(item => item.IsLocal || item.IsOnline))
            {
                List<StationItem> relatedStations = this.stations.GetRelatedStations(stationItem);
                string relatedNames = string.Empty;
                if (relatedStations.Count == 0)
                {
                    relatedNames = "\r\n";
                }
                else
                {
                    // Walking backwards lists related names in reverse order, one per line:
                    // related stations A, B, C give C, B, A. With no related stations, the block
                    // is a single line break.
                    for (int i = relatedStations.Count - 1;
                        i >= 0;
                        i--)
                    {
                        // The break goes only between names, so the list has no leading line
                        // break.
                        if (relatedNames.Length > 0)
                        {
                            relatedNames = relatedNames + "\r\n";
                        }
                        relatedNames += relatedStations[i].Name;
                    }
                }
                string header = "";
                // Path and connection string come from the single status response, so every
                // station's block shows the same two values. The empty header leaves "ID: "
                // followed directly by ", Station: ".
                string checkResult = string.Concat(new string[]
                {
                    "---------------------------------------------------------------------------\r\nID: ",
                    header,
                    ", Station: ",
                    stationItem.Name,
                    string.Format(", Path: {0}, ConnectionString: {1}", opWeb5MigrateResponseDto.station_Path, opWeb5MigrateResponseDto.connectionString),
                    "\n",
                    relatedNames,
                    "\n---------------------------------------------------------------------------\n"
                });
                stationItem.CheckResult = checkResult;
            }
            this.completionPage.FinishText += "\r\n---------------------------------------------------------------------------\r\n";
            this.completionPage.FinishText += "";
            this.completionPage.FinishText += " to work properly Admin User connection string must exists - if not please add it manually and migrate.\r\n";
            this.completionPage.FinishText += "";
            this.completionPage.FinishText += " *********\r\n\r\n";
            this.completionPage.AllowCancel = true;
            this.completionPage.AllowFinish = true;
        }

        private async void OnSelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
            // Only the page at index 2, the third in page order, starts the check; other page
            // changes do nothing.
            if (this.wizardControl.SelectedPageIndex != 2)
            {
                return;
            }
            this.completionPage.FinishText = "Rozpoczęło się sprawdzanie połączeń ze stacjami.\r\n\r\nAby uruchomić wyniki sprawdzenia prosimy poczekać.\r\n";
            // All four buttons stay off while the check runs; CheckStationsAsync turns Finish back
            // on in both outcomes and Cancel only on the full run.
            this.completionPage.AllowBack = false;
            this.completionPage.AllowNext = false;
            this.completionPage.AllowCancel = false;
            this.completionPage.AllowFinish = false;
            await this.CheckStationsAsync();
        }
    }
}
