/*
 * Builds the message of a dialog about one file path from the parameters it receives. The
 * constructor picks one of two resource strings depending on IsNewItem and formats that choice,
 * together with the path, into the message label. The parameters object is kept in a readonly
 * field for the life of the form.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using QuaroNor.Console.Forms.Params;

namespace FileTransfer
{
    public partial class FileOverrideConfirmForm : BaseForm2
    {
        public FileOverrideConfirmForm(FormFileOverrideConfirmParams parameters)
        {
            this.InitializeComponent();
            this.parameters = parameters;
            // IsNewItem decides which resource text fills the first placeholder and Path fills the
            // second. string.Format throws FormatException if the format resource refers to a
            // placeholder beyond {1}.
            string action = parameters.IsNewItem ? ResourceLookup.GetString(11872) : ResourceLookup.GetString(11859);
            this.messageLabel.Text = string.Format(ResourceLookup.GetString(11887), action, parameters.Path);
        }

        /// <summary>
        /// Components are disposed only when disposing is true, while BaseDispose runs either way.
        /// Errors are logged and rethrown.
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

        private readonly FormFileOverrideConfirmParams parameters;

        private IContainer components;

        private SimpleButton simpleButton1;

        private SimpleButton simpleButton2;

        private SimpleButton simpleButton3;

        private SimpleButton simpleButton4;

        private LabelControl messageLabel;
    }
}
