using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using QuaroNor.Console.Forms.Params;

namespace FileTransfer
{
    public partial class ScreenshotZoomForm : BaseForm2
    {
        private readonly FormScreenshotZoomParams _formScreenshotZoomParams;

        private bool _zoomChanged;

        private int _mapNumber;

        private bool _isMouseDown;

        private int _getZoom;

        private IContainer components;

        private PictureEdit pictureEdit;

        private Timer timer;

        public ScreenshotZoomForm(FormScreenshotZoomParams formScreenshotZoomParams)
        {
            InitializeComponent();
            _formScreenshotZoomParams = formScreenshotZoomParams;

            FormHelper.CenterFormRelatedToContainer(this);
            // Zoom times are in seconds; those below 2 are replaced with 3, and larger values are
            // used as they are. For example, 0 or 1 gives 3, 2 gives 2, and 5 gives 5. A Windows
            // Forms timer interval is in milliseconds, so the seconds are multiplied by 1000.
            timer.Interval = (formScreenshotZoomParams.GetZoomTime() >= 2 ? formScreenshotZoomParams.GetZoomTime() : 3) * 1000;            
        }
      
        /// <summary>
        /// Releases the unmanaged resources used by the form and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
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

        /// <summary>
        /// Holds a single zoom form shared across the type. The Form property takes no lock itself;
        /// SyncRoot is there for callers to hold around reads and writes.
        /// </summary>
        private static class ZoomFormHolder
        {
            private static ScreenshotZoomForm _form;

            public static readonly object SyncRoot = new object();

            public static ScreenshotZoomForm Form
            {
                get { return _form; }
                set { _form = value; }
            }
        }
    }
}
