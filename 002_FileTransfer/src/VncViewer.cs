using System.Windows.Forms;
using ViewerX;

namespace FileTransfer
{
    /// <summary>
    /// The remote-desktop view of one station: the viewer control, whose events come through
    /// the control's event provider.
    /// </summary>
    public class VncViewer : UserControl
    {
        public enum ViewerState
        {
            Normal
        }

        private readonly NorneLorVNCViewer _viewer = new NorneLorVNCViewer { Dock = DockStyle.Fill };
        private readonly _INorneLorVNCViewerEvents_EventProvider _events;

        public VncViewer()
        {
            Controls.Add(_viewer);
            _events = new _INorneLorVNCViewerEvents_EventProvider(_viewer);
            _events.Connected += () => IsConnected = true;
            _events.Disconnected += () => IsConnected = false;
        }

        /// <summary>
        /// The station's VNC server.
        /// </summary>
        public string Host { get; set; }

        public int Port { get; set; }

        public bool IsConnected { get; private set; }

        public void StartViewing()
        {
            _viewer.Host = Host;
            _viewer.Port = Port;
            _viewer.Connect();
        }

        /// <summary>
        /// Disposing the provider unadvises its handlers; they are not removed one by one, since
        /// removing the last one releases the connection point as a COM object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _events.Dispose();
            base.Dispose(disposing);
        }
    }
}
