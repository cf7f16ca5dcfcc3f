using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using FileTransfer;
using QuaroNor.Console.Forms.Views;
using Xunit;
using static Tests.ProgramContainer;

namespace Tests
{
    /// <summary>
    /// The process list view of the main window, over the stand-in server's agents.
    /// </summary>
    public class ProcessViewTests
    {
        [Fact]
        public void TheTasksPageListsTheChosenStationsProcessesAndTerminatesTheSelectedOne()
        {
            // Callbacks from the session are posted through the WinForms context set on this
            // thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // The double records questions instead of showing dialogs, so the terminate prompt can
            // be checked.
            var windows = new WindowsDouble();
            using (var server = new StandInServer())
            using (Process sleeper = Process.Start(new ProcessStartInfo("sleep", "300") { UseShellExecute = false }))
            {
                var dispatcher = new SyncEventDispatcher(new QueueContext());
                ApiSession session = server.SignIn(dispatcher);
                using (MainForm main = ProgramContainer.For(session, dispatcher, windows).GetInstance<MainForm>())
                {
                    main.Show();
                    // Private controls are reached by field name, so renaming one of these fields
                    // breaks the test.
                    TreeList tree = Field<TreeList>(main, "agentTreeList");
                    // Focusing station s-02 selects whose processes are listed; the next checks
                    // require every row to come from it.
                    tree.FocusedNode = tree.FindNodeByKeyID("s-02");
                    RibbonControl ribbon = Field<RibbonControl>(main, "ribbonControl1");
                    ribbon.SelectedPage = Field<RibbonPage>(main, "ribbonPage2");
                    ProcessesView view = Field<IWorkspace>(main, "_workspace").WorkspaceControl as ProcessesView;
                    GridControl grid = Field<GridControl>(view, "gridProcessList");
                    IList rows = (IList)grid.DataSource;
                    // Rows are matched to the sleeper by their pid property, read by reflection.
                    Func<object> row = () => rows.Cast<object>().FirstOrDefault(process => (int)process.GetType().GetProperty("pid").GetValue(process) == sleeper.Id);
                    Assert.True(Pump(() => row() != null));
                    Assert.All(rows.Cast<object>(), process => Assert.Equal("s-02", ((StationItem)process.GetType().GetProperty("Station").GetValue(process)).Id));
                    Assert.Equal("sleep", row().GetType().GetProperty("name").GetValue(row()));
                    // The list type "pid" asks for the process ids alone.
                    Field<BarEditItem>(view, "cbProcessListType").EditValue = "pid";
                    Assert.True(Pump(() => row().GetType().GetProperty("name").GetValue(row()) == null));

                    GridView rowsShown = Field<GridView>(view, "gridViewProcessList");
                    // The grid hosts a single DataGridView. Selecting there must show up as the
                    // GridView's selected row.
                    DataGridView table = (DataGridView)grid.Controls.Cast<Control>().Single();
                    table.ClearSelection();
                    table.Rows[Enumerable.Range(0, rowsShown.RowCount).Single(index => rowsShown.GetRow(index) == row())].Selected = true;
                    Assert.Equal(new[] { row() }, rowsShown.GetSelectedRows().Select(rowsShown.GetRow));
                    Assert.True(Field<BarButtonItem>(view, "btnTerminateProcess").Enabled);
                    Field<BarButtonItem>(view, "btnTerminateProcess").PerformClick();
                    // The prompt names the pid, and the test goes on as if the double answered
                    // yes.
                    Assert.Equal(new[] { "Do you wish to terminate " + sleeper.Id + "?" }, windows.Questions);
                    Assert.True(sleeper.WaitForExit(10000));
                    // Refreshed until an answer from after the process ended comes.
                    Assert.True(Pump(() =>
                    {
                        Field<BarButtonItem>(view, "btnRefresh").PerformClick();
                        return row() == null;
                    }));
                }
                session.Terminate(true);
            }
        }

        [Fact]
        public void TheRefreshChoiceRunsTheTimerAndNoRefreshStopsIt()
        {
            var dispatcher = new SyncEventDispatcher(new QueueContext());
            var view = ProgramContainer.For(new ApiSession(dispatcher, "session.log"), dispatcher).GetInstance<ProcessesView>();
            System.Windows.Forms.Timer timer = Field<System.Windows.Forms.Timer>(view, "_refreshTimer");
            // State is restored before activation. The timer stays off until a refresh time is
            // chosen.
            view.RestoreState();
            view.Activate(new StationItemList());
            Assert.False(timer.Enabled);
            Field<BarEditItem>(view, "cbRefreshTime").EditValue = "5 seconds";
            Assert.True(timer.Enabled);
            // "5 seconds" becomes an interval of 5000 ms.
            Assert.Equal(5000, timer.Interval);
            // Deactivate stops the timer, and Activate restarts it with the chosen refresh time
            // kept.
            view.Deactivate();
            Assert.False(timer.Enabled);
            view.Activate(new StationItemList());
            Assert.True(timer.Enabled);
        }

        [Fact]
        public void ARefreshReplyUpdatesTheWindowTextOfAShownProcess()
        {
            var dispatcher = new SyncEventDispatcher(new QueueContext());
            var view = ProgramContainer.For(new ApiSession(dispatcher, "session.log"), dispatcher).GetInstance<ProcessesView>();
            var station = new StationItem(new QuaroNor.Dto.StationDto { Id = "s-01", IpAddr = "127.0.0.1:1" }, "g-office");
            MethodInfo reply = typeof(ProcessesView).GetMethod("ResponseReceived", BindingFlags.NonPublic | BindingFlags.Instance);
            // Replies are passed the view's own cookie. A second reply for pid 7 updates the same
            // row instead of adding one, so Single holds.
            reply.Invoke(view, new object[] { station, "{\"ProcessList\":[{\"pid\":7,\"WindowText\":\"Draft\"}]}", view.ViewCookie });
            reply.Invoke(view, new object[] { station, "{\"ProcessList\":[{\"pid\":7,\"WindowText\":\"Saved\"}]}", view.ViewCookie });
            object row = ((IList)Field<GridControl>(view, "gridProcessList").DataSource).Cast<object>().Single();
            Assert.Equal("Saved", row.GetType().GetProperty("WindowText").GetValue(row));
        }

        /// <summary>
        /// The agent does not answer before the session closes: the call fails with its text.
        /// </summary>
        [Fact]
        public void AFailedCallReachesTheMessageCallbackWithItsText()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (var server = new StandInServer())
            {
                ApiSession session = server.SignIn(new SyncEventDispatcher(new QueueContext()));
                // The station's address is the server's API port, so no agent answers the call.
                var station = new StationItem(new QuaroNor.Dto.StationDto { Id = "s-09", IpAddr = "127.0.0.1:" + server.ApiPort }, "g-office");
                string message = null;
                object cookie = new object(), seen = null;
                // The failure callback gets the error text and the cookie passed as state.
                session.GetProcessListAsync(station, 1, (item, json, state) => message = "answer", (item, text, state) => { message = text; seen = state; }, cookie);
                // Ending the session at once makes the pending call fail with "Closed".
                session.Terminate(true);
                Assert.True(Pump(() => message != null));
                Assert.Equal("Closed", message);
                Assert.Same(cookie, seen);
            }
        }
    }
}
