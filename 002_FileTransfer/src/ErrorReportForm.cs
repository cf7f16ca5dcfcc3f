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
            // No separator is added between BackupDir and the time-stamped part, so the directory
            // setting must end with one for the report to land inside it.
            this.reportFilePath = settings.BackupDir + DateTime.Now.ToString(ResourceLookup.GetString(8493)) + settings.HardwareHash + ResourceLookup.GetString(8532);
            // SessionDescription is set before the Note and Capture calls below, so it is already
            // in place when they run.
            ExceptionLogger.SessionDescription = string.Join(" ", this.session.ApiUrl, this.session.UserLogin, this.session.SessionId);
            ExceptionLogger.Note(exception, ResourceLookup.GetString(8545));
            ExceptionLogger.Capture(exception, ResourceLookup.GetString(8566), settings.CreateTime.ToString(ResourceLookup.GetString(8585)));
            // When no user has signed in, a fixed resource string is recorded in place of the
            // login.
            ExceptionLogger.Capture(exception, ResourceLookup.GetString(8624), (session.UserLogin != null) ? session.UserLogin : ResourceLookup.GetString(8641));
            ExceptionLogger.Capture(exception, this.reportFilePath);
            // The array length and the slot that receives the details both come from ConfigValues.
            // The index must stay below the length, or the assignment throws
            // IndexOutOfRangeException.
            string[] lines = new string[ConfigValues.GetInt(2300)];
            lines[ConfigValues.GetInt(2304)] = ExceptionLogger.Details(exception);
            this.messageMemo.Lines = lines;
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
