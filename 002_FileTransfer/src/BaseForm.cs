/*
 * Base form that runs the designer setup on construction. On disposal it frees its designer
 * container before handing off to BaseForm2, and any disposal error is passed to WithData with the
 * form and flag, then rethrown.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraLayout.Utils;
using QuaroNor.Console.Forms.Params;
using QuaroNor.Dto;

namespace FileTransfer
{
    public partial class BaseForm : BaseForm2
    {
        private IContainer components;
        public BaseForm()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// BaseForm2's Dispose; derived forms call it in place of base.Dispose.
        /// </summary>
        internal new void BaseDispose(bool disposing)
        {
            // Calls BaseForm2's Dispose directly, so this class's components cleanup is skipped on
            // this path.
            base.Dispose(disposing);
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
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
    }
}
