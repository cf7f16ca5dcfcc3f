/*
 * Base ribbon form that creates an openForms list for derived forms and exposes client settings
 * for StructureMap setter injection. Because the base constructor runs first, openForms already
 * exists when a derived constructor adds to it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using StructureMap.Attributes;

namespace FileTransfer
{
    public partial class RibbonFormBase : DevExpress.XtraBars.Ribbon.RibbonForm
    {
        protected List<object> openForms;

        private ClientSettings _appConfiguration;

        private IContainer components;

        public RibbonFormBase()
        {
            InitializeComponent();
            openForms = new List<object>();
        }

        /// <summary>
        /// StructureMap sets this after the object is constructed, so it is still null inside any
        /// constructor.
        /// </summary>
        [SetterProperty]
        public ClientSettings AppConfiguration
        {
            get { return _appConfiguration; }
            set { _appConfiguration = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
