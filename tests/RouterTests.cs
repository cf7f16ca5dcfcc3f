using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList;
using FileTransfer;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The router session and its events, against the stand-in server.
    /// </summary>
    public class RouterTests
    {
        [Fact]
        public void ClientConnectsReportsTheLossAndReconnects()
        {
            var context = new QueueContext();
            var dispatcher = new SyncEventDispatcher(context);
            var states = new List<bool>();
            // Both clients share this dispatcher, so the exact sequence checked at the end also
            // shows the stranger raised no connection state of its own.
            dispatcher.Register<ConnectionState>(state => states.Add(state.IsConnected));
            var server = new StandInServer();
            using (var client = new StationClient(dispatcher, "c-0001", "session-1") { AutoReconnect = true })
            using (var stranger = new StationClient(dispatcher, "another organisation", "session-2"))
            {
                client.Connect(server.RouterEndpoint);
                stranger.Connect(server.RouterEndpoint);
                // The wait needs both the event count and the client's own flag, so the event and
                // IsConnected agree before the server goes away.
                Assert.True(context.RunUntil(() => states.Count == 1 && client.IsConnected));

                // Dropping the server is the only cause of the loss. AutoReconnect is set on the
                // client alone, so only the client is expected to come back.
                server.Dispose();
                Assert.True(context.RunUntil(() => states.Count == 2 && !client.IsConnected));

                // The client gets no new Connect call, so the third event can only come from it
                // retrying the endpoint it was first given.
                using (server = new StandInServer(server))
                    Assert.True(context.RunUntil(() => states.Count == 3));
                Assert.Equal(new[] { true, false, true }, states);
                // The unknown organisation id stays disconnected through the loss and the return.
                Assert.False(stranger.IsConnected);
            }
        }

        [Fact]
        public void RouterEventsBecomeTheProgramsMessages()
        {
            var context = new QueueContext();
            var dispatcher = new SyncEventDispatcher(context);
            var windows = new WindowsDouble();
            var urls = new List<string>();
            dispatcher.Register<ServiceUrl>(url => urls.Add(url.Url));
            using (var server = new StandInServer())
            {
                ApiSession session = server.SignIn(dispatcher);
                var container = ProgramContainer.For(session, dispatcher, windows);
                using (MainForm form = container.GetInstance<MainForm>())
                {
                    StationItemList stations = container.GetInstance<StationItemList>();
                    // Single() fails the test if the name is missing or used twice.
                    TreeList tree = (TreeList)form.Controls.Find("agentTreeList", true).Single();
                    Assert.True(context.RunUntil(() => stations.Count(station => station.IsOnline) == 3));
                    // s-03 starts with image 2, and the status command below must turn it into 1.
                    Assert.Equal(2, tree.FindNodeByKeyID("s-03").ImageIndex);

                    server.Command("status s-03 online");
                    Assert.True(context.RunUntil(() => tree.FindNodeByKeyID("s-03").ImageIndex == 1));

                    // "\\n" in this source is a backslash and an n, not a newline. The command
                    // text carries that pair, and the script still yields one WARNING and one
                    // OPENURL.
                    server.Command("script WARNING|Maintenance at noon\\nOPENURL|http://127.0.0.1/report?hw={HWHASH}");
                    Assert.True(context.RunUntil(() => urls.Count == 1));
                    Assert.Equal(new[] { "Maintenance at noon" }, windows.Warnings);
                    // {HWHASH} must match the hash of a fresh ClientSettings, so that hash has to
                    // be the same for every instance on this machine.
                    Assert.Equal("http://127.0.0.1/report?hw=" + new ClientSettings().HardwareHash, urls[0]);
                }
                session.Terminate(true);
            }
        }
    }
}
