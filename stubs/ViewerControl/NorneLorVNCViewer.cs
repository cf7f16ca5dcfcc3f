// Stand-in for the VNC viewer ActiveX control (a renderer, not rebuilt here): a Windows Forms
// control whose connection point hands the viewer's events to the sinks advised on it. It
// "connects" by opening a TCP connection to Host:Port (no VNC protocol) and paints the host and
// its state.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ViewerX
{
    public class NorneLorVNCViewer : Control, IConnectionPointContainer
    {
        private readonly EventConnectionPoint _events;
        private TcpClient _client;
        private string _state = "not connected";

        public NorneLorVNCViewer()
        {
            _events = new EventConnectionPoint(this);
        }

        public string Host { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// Raises Connecting, then opens the connection in the background: Connected and
        /// ServerDimension (this machine's screen) once it is open, Disconnected when it fails or
        /// closes. The events come on the control's thread.
        /// </summary>
        public void Connect()
        {
            SetState("connecting", sink => sink.Connecting());
            TcpClient client = _client = new TcpClient();
            Task.Run(() =>
            {
                try
                {
                    client.Connect(Host, Port);
                    BeginInvoke((MethodInvoker)(() => SetState("connected", sink =>
                    {
                        sink.Connected();
                        sink.ServerDimension(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                    })));
                    while (client.GetStream().Read(new byte[256], 0, 256) > 0)
                    {
                    }
                }
                catch (Exception)
                {
                    // Refused, unreachable or closed: all end as a disconnection.
                }
                if (!IsDisposed)
                    BeginInvoke((MethodInvoker)(() => SetState("disconnected", sink => sink.Disconnected())));
            });
        }

        private void SetState(string state, Action<_INorneLorVNCViewerEvents> raise)
        {
            _state = state;
            Invalidate();
            RaiseEvent(raise);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, Host + ":" + Port + " - " + _state, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && _client != null)
                _client.Close();
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(_INorneLorVNCViewerEvents).GUID)
                throw new COMException("No connection point for " + riid, unchecked((int)0x80040200));
            ppCP = _events;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            throw new NotSupportedException();
        }

        /// <summary>Calls one event method on every sink advised now, in the order they came.</summary>
        public void RaiseEvent(Action<_INorneLorVNCViewerEvents> raise)
        {
            foreach (_INorneLorVNCViewerEvents sink in _events.Sinks)
                raise(sink);
        }

        private sealed class EventConnectionPoint : IConnectionPoint
        {
            private readonly IConnectionPointContainer _container;
            private readonly SortedDictionary<int, _INorneLorVNCViewerEvents> _sinks = new SortedDictionary<int, _INorneLorVNCViewerEvents>();
            private int _lastCookie;

            public EventConnectionPoint(IConnectionPointContainer container)
            {
                _container = container;
            }

            public List<_INorneLorVNCViewerEvents> Sinks
            {
                get { lock (_sinks) return new List<_INorneLorVNCViewerEvents>(_sinks.Values); }
            }

            public void Advise(object pUnkSink, out int pdwCookie)
            {
                lock (_sinks)
                {
                    pdwCookie = ++_lastCookie;
                    _sinks.Add(pdwCookie, (_INorneLorVNCViewerEvents)pUnkSink);
                }
            }

            public void Unadvise(int dwCookie)
            {
                lock (_sinks)
                {
                    if (!_sinks.Remove(dwCookie))
                        throw new COMException("Unknown cookie " + dwCookie, unchecked((int)0x80040200));
                }
            }

            public void GetConnectionInterface(out Guid pIID)
            {
                pIID = typeof(_INorneLorVNCViewerEvents).GUID;
            }

            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
            {
                ppCPC = _container;
            }

            public void EnumConnections(out IEnumConnections ppEnum)
            {
                throw new NotSupportedException();
            }
        }
    }
}
