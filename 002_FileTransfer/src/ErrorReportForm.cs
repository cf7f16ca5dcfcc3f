using System;
using System.ComponentModel;
using DevExpress.XtraEditors;

namespace FileTransfer
{
    public partial class ErrorReportForm : BaseForm2
    {
        /// <summary>
        /// Builds the error report: it records the exception with session details and shows the
        /// exception details in the memo.
        /// </summary>
        public ErrorReportForm(ClientSettings settings, ApiSession session, IWindowService windowService, Exception exception)
        {
            this.InitializeComponent();
            this.session = session;
            this.windowService = windowService;
            string text = settings.BackupDir;
            DateTime date = ClockSource.Now();
            // No separator is added between BackupDir and the time-stamped part, so the directory
            // setting must end with one for the report to land inside it.
            this.reportFilePath = text + CrimsonTunnel.Format(ref date, ResourceLookup.GetString(8493)) + settings.HardwareHash + ResourceLookup.GetString(8532);
            // SessionDescription is set before the Note and Capture calls below, so it is already
            // in place when they run.
            ExceptionLogger.SessionDescription = SessionFormatter.Describe(this.session);
            ExceptionLogger.Note(exception, ResourceLookup.GetString(8545));
            date = MossyOrchard.GetDate(settings);
            ExceptionLogger.Capture(exception, ResourceLookup.GetString(8566), CrimsonTunnel.Format(ref date, ResourceLookup.GetString(8585)));
            // When GetUser returns null, a fixed resource string is recorded in place of a role
            // key.
            ExceptionLogger.Capture(exception, ResourceLookup.GetString(8624), (OpalGate.GetUser(session) != null) ? RoleKeyProvider.GetKey(OpalGate.GetUser(session)) : ResourceLookup.GetString(8641));
            ExceptionLogger.Capture(exception, this.reportFilePath);
            // The array length and the slot that receives the details both come from ConfigValues.
            // The index must stay below the length, or the assignment throws
            // IndexOutOfRangeException.
            string[] lines = ArrayFactory.NewStrings(ConfigValues.GetInt(2300));
            lines[ConfigValues.GetInt(2304)] = Marker126.GetDetails(exception);
            InstanceHolder016.SetLines(this.messageMemo, lines);
        }

        /// <summary>
        /// Components are disposed only when disposing is true, while BaseDispose runs in both
        /// cases. Any exception is logged with the flag and rethrown, so callers still see it.
        /// </summary>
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
                this.BaseDispose(disposing);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, this, disposing);
                throw;
            }
        }

        private ApiSession session;

        private string reportFilePath;

        private IWindowService windowService;

        private IContainer components;

        private SimpleButton simpleButton1;

        private LabelControl labelControl1;

        private MemoEdit messageMemo;
    }
}
