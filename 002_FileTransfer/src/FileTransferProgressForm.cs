/*
 * Sets up a progress form for one file transfer. The constructor keeps the session's API URL, the
 * container resolver and the transfer parameters, then sets the window title from one of two
 * resource strings, chosen by the parameters' IsIncremental flag.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using QuaroNor.Console.Forms.Params;

namespace FileTransfer
{
    public partial class FileTransferProgressForm : BaseForm2
    {
        public FileTransferProgressForm(ApiSession session, ContainerResolver resolver, FormFileTransferParams parameters)
        {
            this.InitializeComponent();
            this.parameters = parameters;
            this.basePath = session.ApiUrl;
            this.resolver = resolver;
            // The title is assigned after InitializeComponent, so it replaces any text set during
            // initialization.
            string text;
            if (this.parameters.IsIncremental)
            {
                text = ResourceLookup.GetString(12821);
            }
            else
            {
                text = ResourceLookup.GetString(12788);
            }
            this.Text = text;
        }

        /// <summary>
        /// Components are disposed only when disposing is true, while BaseDispose runs either way.
        /// Any exception is logged together with the flag and rethrown.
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

        /// <summary>
        /// Because the field is static, one counter is shared by all instances of this form.
        /// </summary>
        private static int instanceCounter;

        private readonly ContainerResolver resolver;

        private readonly FormFileTransferParams parameters;

        private readonly string basePath;

        private bool isCancelled;

        /// <summary>
        /// The total starts at zero and, being unsigned, can never hold a negative value.
        /// </summary>
        private ulong totalBytes;

        private IContainer components;

        private ProgressBarControl progressBarControl1;

        private LabelControl labelControl1;

        private LabelControl labelControl2;

        private ProgressBarControl progressBarControl2;

        private SimpleButton simpleButton1;
    }
}
