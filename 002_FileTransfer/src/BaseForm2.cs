/*
 * Base window for the program's forms. It keeps the permission kind the form works under, a
 * settings object filled in by the container and a list of pending items, and it closes itself
 * when a configured key is pressed. Every property accessor and override reports any exception
 * through ExceptionLogger, together with the instance and arguments, and then rethrows it, so the
 * caller still sees the failure.
 */
namespace FileTransfer
{
    using DevExpress.XtraEditors;
    using StructureMap.Attributes;
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class BaseForm2 : XtraForm
    {
        protected bool Loaded;
        protected List<object> PendingItems;
        private PermissionKind action;
        private ClientSettings appConfiguration;
        private System.ComponentModel.IContainer components;

        public BaseForm2()
        {
            // Without an argument the action is read from configuration; it is set before
            // InitializeComponent, so it is already in place while the designer code runs.
            this.Action = (PermissionKind)ConfigValues.GetInt(684);
            this.InitializeComponent();
            // PendingItems is created only after InitializeComponent, so it is still null during
            // designer initialisation.
            this.PendingItems = new List<object>();
        }

        public BaseForm2(PermissionKind _Action)
        {
            this.Action = _Action;
            this.InitializeComponent();
            this.PendingItems = new List<object>();
        }

        public PermissionKind Action
        {
            get
            {
                try
                {
                    return this.action;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.action = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// SetterProperty tells StructureMap to fill this property after construction, so it is
        /// still null inside both constructors.
        /// </summary>
        [SetterProperty]
        public ClientSettings AppConfiguration
        {
            get
            {
                try
                {
                    return this.appConfiguration;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    this.appConfiguration = value;
                }
                catch (Exception exception)
                {
                    ExceptionLogger.Report(exception, this, value);
                    throw;
                }
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // The comparison uses the full key data, modifiers included, so the configured key
                // pressed with a modifier does not match. Close runs first, and the key is still
                // passed on to the base processing.
                if ((int)keyData == ConfigValues.GetInt(632))
                {
                    this.Close();
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception exception)
            {
                ExceptionLogger.Report(exception, this, msg, keyData);
                throw;
            }
        }

        /// <summary>
        /// The form's Dispose as Form has it; derived forms call it in place of base.Dispose.
        /// </summary>
        internal void BaseDispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // Components are released only when disposing is true, which is the call from
                // Dispose() rather than from the finalizer.
                if (disposing)
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                ExceptionLogger.Report(exception, this, disposing);
                throw;
            }
        }
    }
}
