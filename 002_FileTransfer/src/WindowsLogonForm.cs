/*
 * Sets up a logon form whose three text boxes sit in a LayoutControl, and keeps the window service
 * and logon parameters passed in. Both are stored before InitializeComponent runs. Afterwards only
 * the first and third text boxes are added to the base form's PendingItems, and textEdit2 is left
 * out of that collection.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using QuaroNor.Console.Forms.Params;

namespace FileTransfer
{
    public partial class WindowsLogonForm : BaseForm2
    {
        public WindowsLogonForm(IWindowService windowService, FormLogonWindowsParams parameters)
        {
            this.windowService = windowService;
            this.parameters = parameters;
            this.InitializeComponent();
            // These adds must follow InitializeComponent, because the text boxes are created there
            // and the fields are still null before it.
            this.PendingItems.Add(this.textEdit1);
            this.PendingItems.Add(this.textEdit3);
        }

        /// <summary>
        /// Components are disposed only when disposing is true, while BaseDispose runs in both
        /// cases. Any exception is logged with the flag and rethrown.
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

        private readonly IWindowService windowService;

        /// <summary>
        /// Unlike windowService, this field is not readonly, so the parameters reference can be
        /// replaced after construction.
        /// </summary>
        private FormLogonWindowsParams parameters;

        private IContainer components;

        private LayoutControl layoutControl1;

        private TextEdit textEdit1;

        private TextEdit textEdit2;

        private TextEdit textEdit3;

        private LayoutControlGroup layoutControlGroup1;

        private LayoutControlItem layoutControlItem1;

        private LayoutControlItem layoutControlItem2;

        private LayoutControlItem layoutControlItem3;

        private LabelControl labelControl1;

        private DevExpress.XtraEditors.SimpleButton simpleButton1;

        private DevExpress.XtraEditors.SimpleButton simpleButton2;
    }
}
