/*
 * Each test writes the program's ini file and takes the main form from the fixture's container. It
 * focuses a station group in the form's tree and clicks a ribbon button, which opens the
 * remote-desktop window. WhileShown passes that window and its VNC viewers to a check, then closes
 * the window. The ini file is deleted after each opening.
 */
using System;
using System.IO;
using System.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraTreeList;
using FileTransfer;
using ViewerX;
using Xunit;
using static Tests.ProgramContainer;

namespace Tests
{
    /// <summary>
    /// The remote-desktop window, opened from the main window's ribbon, with its settings in the
    /// program's ini file.
    /// </summary>
    public class RemoteDesktopTests : IClassFixture<DialogFixture>
    {
        private readonly DialogFixture program;
        /// <summary>
        /// The file sits beside the assembly that holds ClientSettings. It is written anew before
        /// each opening and deleted after.
        /// </summary>
        private readonly string ini = Path.Combine(Path.GetDirectoryName(typeof(ClientSettings).Assembly.Location), ResourceLookup.GetString(263));

        public RemoteDesktopTests(DialogFixture program)
        {
            this.program = program;
        }

        /// <summary>
        /// Opens the remote-desktop window from the ribbon for the stations of the group, with the
        /// given lines in the window's ini section, and checks it and its viewers.
        /// </summary>
        private void OpenForGroup(string groupId, string settings, Action<MainWindow, VncViewer[]> check)
        {
            // Any ini file already there is overwritten, and the given key=value lines go under
            // the [MainWindow] section.
            File.WriteAllText(ini, "[MainWindow]\n" + settings);
            try
            {
                using (MainForm main = program.Container.GetInstance<MainForm>())
                {
                    TreeList tree = Field<TreeList>(main, "agentTreeList");
                    tree.FocusedNode = tree.FindNodeByKeyID(groupId);
                    // The viewers come from the tabbed documents' controls, in the documents'
                    // order, so they line up with the captions the first test checks.
                    WhileShown<MainWindow>(() => Field<BarButtonItem>(main, "barButtonItem1").PerformClick(),
                        form => check(form, Field<TabbedView>(form, "tabbedView1").Documents.Select(document => ((VncDockPanel)document.Control).VncControl).ToArray()));
                }
            }
            finally
            {
                // This runs in finally, so a failing check leaves no settings behind to change the
                // next test's window.
                File.Delete(ini);
            }
        }

        [Fact]
        public void TheWindowForAGroupHasOneConnectedViewerPerStation()
        {
            OpenForGroup("g-class", "StretchMode=1\nVncPort=" + program.Server.VncPort + "\n", (form, viewers) =>
            {
                Assert.Equal(new[] { "CLASS-PC1", "CLASS-PC2" }, Field<TabbedView>(form, "tabbedView1").Documents.Select(document => document.Caption));
                // The events come through each viewer's event provider, on this thread.
                Pump(() => viewers.All(viewer => viewer.IsConnected), 10);
                // This is asserted again because Pump only returns false on a timeout and does not
                // fail the test.
                Assert.All(viewers, viewer => Assert.True(viewer.IsConnected));
                // The numeric StretchMode from the ini is kept as the window's default stretch
                // mode.
                Assert.Equal((ScreenStretchMode)1, Field<ScreenStretchMode>(form, "_defaultStretchMode"));
            });
        }

        [Fact]
        public void MissingSettingsGiveTheDefaultsAndABrokenStretchModeFallsBack()
        {
            OpenForGroup("g-store", "", (form, viewers) =>
            {
                // With no VncPort line, the viewer gets port 5900.
                Assert.Equal(5900, viewers.Single().Port);
                // With no StretchMode line, the default is SSM_ASPECT.
                Assert.Equal(ScreenStretchMode.SSM_ASPECT, Field<ScreenStretchMode>(form, "_defaultStretchMode"));
            });
            OpenForGroup("g-store", "StretchMode=wide\nVncPort=" + program.Server.VncPort + "\n", (form, viewers) =>
            {
                Assert.Equal(program.Server.VncPort, viewers.Single().Port);
                // A StretchMode that is not a number ("wide") also falls back to SSM_ASPECT, while
                // VncPort from the same section is still used.
                Assert.Equal(ScreenStretchMode.SSM_ASPECT, Field<ScreenStretchMode>(form, "_defaultStretchMode"));
            });
        }
    }
}
