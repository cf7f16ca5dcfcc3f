using System;
using System.Collections.Generic;
using ViewerX;
using Xunit;

namespace Tests
{
    public class ViewerEventTests
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test starts with a fresh control and no
        /// handlers.
        /// </summary>
        readonly NorneLorVNCViewer _control = new NorneLorVNCViewer();
        readonly _INorneLorVNCViewerEvents_EventProvider _events;
        readonly List<string> _seen = new List<string>();

        public ViewerEventTests()
        {
            _events = new _INorneLorVNCViewerEvents_EventProvider(_control);
        }

        [Fact]
        public void HandlersReceiveTheControlsEventsWithTheirArguments()
        {
            _events.Connecting += () => _seen.Add("connecting");
            _events.ServerDimension += (w, h) => _seen.Add(w + "x" + h);
            _events.ConnectionAccepted += address => _seen.Add("accepted " + address);
            _events.OnMouseMove += (x, y) => _seen.Add("mouse " + x + "," + y);

            _control.RaiseEvent(s => s.Connecting());
            _control.RaiseEvent(s => s.ServerDimension(1280, 1024));
            _control.RaiseEvent(s => s.ConnectionAccepted("127.0.0.1"));
            _control.RaiseEvent(s => s.OnMouseMove(3, 4));
            // Disconnected has no handler here. Raising it must neither throw nor add an entry.
            _control.RaiseEvent(s => s.Disconnected());

            Assert.Equal(new[] { "connecting", "1280x1024", "accepted 127.0.0.1", "mouse 3,4" }, _seen);
        }

        bool CancelLogin()
        {
            bool cancel = false;
            // The cancel flags from all handlers are OR-ed, so one handler asking to cancel is
            // enough.
            _control.RaiseEvent(s => { bool c; s.AuthenticationFailed(AuthenticationStage.AS_SERVER, out c); cancel |= c; });
            return cancel;
        }

        AutoReconnectContinueState Reconnect(int attempt)
        {
            var state = AutoReconnectContinueState.ARCS_CONTINUE;
            // CONTINUE stays unless some handler returns STOP.
            _control.RaiseEvent(s => { AutoReconnectContinueState r; s.OnAutoReconnecting(attempt, out r); if (r == AutoReconnectContinueState.ARCS_STOP) state = r; });
            return state;
        }

        [Fact]
        public void OutValuesComeBackFromHandlersOrDefault()
        {
            // This handler is for another event. AuthenticationFailed and OnAutoReconnecting still
            // have none, so their out values keep the defaults.
            _events.Connected += () => { };
            Assert.False(CancelLogin());
            Assert.Equal(AutoReconnectContinueState.ARCS_CONTINUE, Reconnect(1));

            _events.AuthenticationFailed += (AuthenticationStage stage, out bool cancel) => cancel = stage == AuthenticationStage.AS_SERVER;
            // Attempts 1 and 2 continue, and attempt 3 stops.
            _events.OnAutoReconnecting += (int attempt, out AutoReconnectContinueState state) =>
                state = attempt < 3 ? AutoReconnectContinueState.ARCS_CONTINUE : AutoReconnectContinueState.ARCS_STOP;
            Assert.True(CancelLogin());
            Assert.Equal(AutoReconnectContinueState.ARCS_CONTINUE, Reconnect(2));
            Assert.Equal(AutoReconnectContinueState.ARCS_STOP, Reconnect(3));
        }

        [Fact]
        public void RemovingOneOfTwoHandlersStopsOnlyThatOne()
        {
            _INorneLorVNCViewerEvents_ConnectedEventHandler first = () => _seen.Add("first");
            _INorneLorVNCViewerEvents_ConnectedEventHandler second = () => _seen.Add("second");
            _events.Connected += first;
            _events.Connected += second;
            _events.Connected -= first;
            // A new lambda never equals a stored delegate, so this removal changes nothing.
            _events.Connected -= () => _seen.Add("never added");

            _control.RaiseEvent(s => s.Connected());

            Assert.Equal(new[] { "second" }, _seen);
        }

        [Fact]
        public void DisposeUnadvisesEveryHandler()
        {
            _events.Disconnected += () => _seen.Add("disconnected");
            _events.OnChatMessageReceived += text => _seen.Add(text);
            // After Dispose, raised events reach none of the handlers added before.
            _events.Dispose();

            _control.RaiseEvent(s => s.Disconnected());
            _control.RaiseEvent(s => s.OnChatMessageReceived("hello"));

            Assert.Empty(_seen);
        }
    }
}
