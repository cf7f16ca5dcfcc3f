/*
 * Keeps the parameters for a small form with a text box and a check box. The parameters are stored
 * before InitializeComponent runs, so they are already set while it executes.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using QuaroNor.Console.Forms.Params;

namespace FileTransfer
{
    public partial class MessageToSendForm : BaseForm2
    {
        public MessageToSendForm(FormMessageToSendParams parameters)
        {
            this.parameters = parameters;
            this.InitializeComponent();
        }

        /// <summary>
        /// Components are disposed only when disposing is true, while BaseDispose always runs.
        /// Errors are logged together with the flag and rethrown.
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

        private readonly FormMessageToSendParams parameters;

        private IContainer components;

        private DevExpress.XtraEditors.SimpleButton simpleButton1;

        private DevExpress.XtraEditors.SimpleButton simpleButton2;

        private LabelControl labelControl1;

        private TextEdit textEdit1;

        private CheckEdit checkEdit1;
    }
}
