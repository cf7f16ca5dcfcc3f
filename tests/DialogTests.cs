using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraWizard;
using FileTransfer;
using QuaroNor.Console.Forms.Params;
using QuaroNor.Dto;
using StructureMap;
using Xunit;
using static Tests.ProgramContainer;

namespace Tests
{
    /// <summary>
    /// One signed-in program for the dialog tests.
    /// </summary>
    public sealed class DialogFixture : IDisposable
    {
        public DialogFixture()
        {
            Server = new StandInServer();
            var dispatcher = new SyncEventDispatcher(new QueueContext());
            // One session is signed in and shared by every test in the class, so state changed on
            // stations stays for the tests that follow.
            Session = Server.SignIn(dispatcher);
            Container = ProgramContainer.For(Session, dispatcher);
            Windows = Container.GetInstance<ContainerResolver>();
            Stations = Container.GetInstance<StationItemList>();
            // Stations are loaded from the session's groups so that Station(id) can find the ids
            // used by the tests.
            Stations.Load(Session.StationGroups);
        }

        public StandInServer Server { get; private set; }
        public ApiSession Session { get; private set; }
        public Container Container { get; private set; }
        public ContainerResolver Windows { get; private set; }
        public StationItemList Stations { get; private set; }

        public StationItem Station(string id)
        {
            // Single throws when the id is missing or appears more than once.
            return Stations.Single(item => item.Id == id);
        }

        public void Dispose()
        {
            // The session is terminated before the server it talks to is disposed.
            Session.Terminate(true);
            Server.Dispose();
        }
    }

    /// <summary>
    /// Each dialog opened through the window service with a real argument, and what its own code
    /// computed from it.
    /// </summary>
    public class DialogTests : IClassFixture<DialogFixture>
    {
        private readonly DialogFixture program;

        public DialogTests(DialogFixture program)
        {
            this.program = program;
        }

        private static IList Rows(GridControl grid)
        {
            // The grid's data source is expected to be a list, and the cast throws otherwise.
            return (IList)grid.DataSource;
        }

        [Fact]
        public void FileTransferShowsTheChosenStationsAndTheTargetOptions()
        {
            var chosen = new StationItemList { program.Station("s-01"), program.Station("s-03") };
            WhileShown<FileTransferForm>(() => program.Windows.ShowForm<FileTransferForm, StationItemList>(chosen, null, null), form =>
            {
                // The grid lists exactly the chosen stations, in the order they were given.
                Assert.Equal(new[] { "s-01", "s-03" }, Rows(Field<GridControl>(form, "stationsGrid")).Cast<StationItem>().Select(station => station.Id));
                Assert.Equal(5, Field<ComboBoxEdit>(form, "targetComboBox").Properties.Items.Count);
                XtraTabControl tabs = Field<XtraTabControl>(form, "tabControl");
                // The tab header is hidden and the first page is shown.
                Assert.Equal(DefaultBoolean.False, tabs.ShowTabHeader);
                Assert.Equal(0, tabs.SelectedTabPageIndex);
                // The station button opens the selector over this transfer's stations.
                WhileShown<StationSelectorForm>(() => Field<SimpleButton>(form, "simpleButton1").PerformClick(),
                    selector => Assert.Same(Field<FormStationSelectorParams>(form, "stationParams"), Field<FormStationSelectorParams>(selector, "parameters")));
            });
        }

        [Fact]
        public void TransferProgressTitleTellsIncrementalFromFull()
        {
            // The title resource differs with the flag given to FormFileTransferParams.
            WhileShown<FileTransferProgressForm>(() => program.Windows.ShowForm<FileTransferProgressForm, FormFileTransferParams>(new FormFileTransferParams(true), null, null),
                form => Assert.Equal(ResourceLookup.GetString(12821), form.Text));
            WhileShown<FileTransferProgressForm>(() => program.Windows.ShowForm<FileTransferProgressForm, FormFileTransferParams>(new FormFileTransferParams(false), null, null),
                form => Assert.Equal(ResourceLookup.GetString(12788), form.Text));
        }

        [Fact]
        public void OverrideConfirmationShowsItsMessage()
        {
            WhileShown<FileOverrideConfirmForm>(() => program.Windows.IsFormOpen<FileOverrideConfirmForm, FormFileOverrideConfirmParams>(new FormFileOverrideConfirmParams(@"\\PC1\a.txt", true)),
                form => Assert.Equal(string.Format(ResourceLookup.GetString(11887), ResourceLookup.GetString(11872), @"\\PC1\a.txt"), Field<LabelControl>(form, "messageLabel").Text));
        }

        [Fact]
        public void ErrorReportShowsTheDetailsWithTheirContextAndReportPath()
        {
            var error = new InvalidOperationException("station list broken");
            var settings = program.Container.GetInstance<ClientSettings>();
            bool goesOn = false;
            // The result is assigned inside the lambda so that it can be checked after the form
            // has closed.
            WhileShown<ErrorReportForm>(() => goesOn = program.Windows.IsFormOpen<ErrorReportForm, Exception>(error), form =>
            {
                string details = string.Join("\n", Field<MemoEdit>(form, "messageMemo").Lines);
                Assert.Contains("station list broken", details);
                Assert.Contains(StandInServer.Login, details);
                string path = Field<string>(form, "reportFilePath");
                // The report file goes under the backup folder and its name contains the hardware
                // hash. The same path also appears in the details shown.
                Assert.StartsWith(settings.BackupDir, path);
                Assert.Contains(settings.HardwareHash, path);
                Assert.Contains(path, details);
            });
            Assert.True(goesOn);
        }

        [Fact]
        public void PermissionsAreSplitByPrincipalTypeBesideTheRolesUsers()
        {
            WhileShown<PermissionsForm>(() => program.Windows.ShowForm<PermissionsForm>(null), form =>
            {
                // Permissions are split into two lists, one in the grid and one in a second
                // catalog field, each keeping its own order.
                Assert.Equal(new[] { "ApiAdmin", "RemoteTerminateProcess", "RemoteRemoteDesktop" },
                    Rows(Field<GridControl>(form, "gridManagedPermissions")).Cast<PermissionDescriptionDto>().Select(permission => permission.Name));
                Assert.Equal(new[] { "DenyProcessList", "SettingsInternetAccess" },
                    Field<IEnumerable<PermissionDescriptionDto>>(form, "_managedCatalog2").Select(permission => permission.Name));
                Assert.Same(program.Session.RoleUsers, Field<GridControl>(form, "gridDomainUsers").DataSource);
            });
        }

        [Fact]
        public void RoleSelectionOffersTheRolesOfTheUsersTypeAndLabelsByType()
        {
            var pupil = new FormUserParams(@"EXAMPLE\anna", "Anna", "r-pupils");
            // The out argument overwrites pupil with the answer of the dialog.
            WhileShown<RoleSelectionForm>(() => program.Windows.IsFormOpen<RoleSelectionForm, FormUserParams>(PermissionKind.Edit, pupil, out pupil), form =>
            {
                // Only roles of the user's role type are offered: r-pupils and r-teachers for this
                // user, and r-admin and r-oper for the administrator below.
                Assert.Equal(new[] { "r-pupils", "r-teachers" }, Field<List<RoleDto>>(form, "_allRoles").Select(role => role.Id));
                Assert.Equal("r-pupils", ((RoleDto)Field<TreeListLookUpEdit>(form, "treeListLookUpRoleType").EditValue).Id);
                // This label text is expected only for the administrator role type opened in Add
                // mode.
                Assert.NotEqual(ResourceLookup.GetString(33189), Field<LabelControl>(form, "lblAccessLevelRegistration").Text);
            });
            var admin = new FormUserParams(StandInServer.Login, "Administrator", "r-admin");
            WhileShown<RoleSelectionForm>(() => program.Windows.IsFormOpen<RoleSelectionForm, FormUserParams>(PermissionKind.Add, admin, out admin), form =>
            {
                Assert.Equal(new[] { "r-admin", "r-oper" }, Field<List<RoleDto>>(form, "_allRoles").Select(role => role.Id));
                Assert.Equal(ResourceLookup.GetString(33189), Field<LabelControl>(form, "lblAccessLevelRegistration").Text);
                Assert.True(Field<TextEdit>(form, "txtRoleDesc").Visible);
            });
        }

        [Fact]
        public void DomainImportOffersTheWindowsUserRolesWithTheGivenOneChosen()
        {
            WhileShown<DomainUsersImportForm>(() => program.Windows.ShowForm<DomainUsersImportForm, FormDomainUsersImportParams>(new FormDomainUsersImportParams("r-teachers"), null, null), form =>
            {
                Assert.Equal(new[] { "r-pupils", "r-teachers" }, Field<List<RoleDto>>(form, "roles").Select(role => role.Id));
                Assert.Equal("r-teachers", ((RoleDto)Field<TreeListLookUpEdit>(form, "lookUpEditRole").EditValue).Id);
                Assert.Equal(Environment.UserDomainName, Field<TextEdit>(form, "textEditDomain").Text);
                // The import button starts disabled.
                Assert.False(Field<SimpleButton>(form, "buttonImport").Enabled);
            });
        }

        [Fact]
        public void MigrationCheckWritesAResultForEachLocalOrOnlineStation()
        {
            // These flags are not reset, so they stay set for later tests that share the fixture.
            program.Station("s-01").IsOnline = true;
            program.Station("s-04").IsLocal = true;
            WhileShown<MigrationWizard>(() => program.Windows.ShowForm<MigrationWizard>(null), form =>
            {
                // Moving to page 2 runs the check. s-05 is neither online nor local, so it gets no
                // result.
                Field<WizardControl>(form, "wizardControl").SelectedPageIndex = 2;
                Assert.Contains("Station: OFFICE-PC1, Path: C:\\ProgramData\\Agent, ConnectionString: Data Source=agent.db\nOFFICE-PC2\n", program.Station("s-01").CheckResult);
                Assert.Contains("Station: CLASS-PC2", program.Station("s-04").CheckResult);
                Assert.Null(program.Station("s-05").CheckResult);
                Assert.True(Field<CompletionWizardPage>(form, "completionPage").AllowFinish);
            });
        }

        [Fact]
        public void ScreenshotZoomTimerFollowsTheZoomTimeAndTheFormIsCentred()
        {
            WhileShown<ScreenshotZoomForm>(() => program.Windows.ShowForm<ScreenshotZoomForm, FormScreenshotZoomParams>(new FormScreenshotZoomParams(1), null, null), form =>
            {
                // A zoom time of 1 gives 3000 ms here and a zoom time of 5 gives 5000 ms.
                Assert.Equal(3000, Field<Timer>(form, "timer").Interval);
                Assert.Equal(FormStartPosition.CenterParent, form.StartPosition);
            });
            WhileShown<ScreenshotZoomForm>(() => program.Windows.ShowForm<ScreenshotZoomForm, FormScreenshotZoomParams>(new FormScreenshotZoomParams(5), null, null),
                form => Assert.Equal(5000, Field<Timer>(form, "timer").Interval));
        }

        [Fact]
        public void StationSelectorFiltersCheckedStationsWhenAChosenOneIsChecked()
        {
            var chosen = new FormStationSelectorParams();
            chosen.SelectedStations.Add(program.Station("s-02"));
            WhileShown<StationSelectorForm>(() => program.Windows.IsFormOpen<StationSelectorForm, FormStationSelectorParams>(chosen), form =>
            {
                Assert.False(Field<CheckEdit>(form, "checkEdit").Checked);
                // Nodes are counted down to three levels, and the total must equal the number of
                // loaded station items.
                Assert.Equal(program.Stations.Count, Field<TreeList>(form, "treeList").Nodes.Sum(node => 1 + node.Nodes.Count + node.Nodes.Sum(child => child.Nodes.Count)));
            });
            // With a chosen station checked the check box starts checked. The flag is reset
            // afterwards because the stations are shared with other tests.
            program.Station("s-02").StationIsChecked = true;
            WhileShown<StationSelectorForm>(() => program.Windows.IsFormOpen<StationSelectorForm, FormStationSelectorParams>(chosen),
                form => Assert.True(Field<CheckEdit>(form, "checkEdit").Checked));
            program.Station("s-02").StationIsChecked = false;
        }

        [Fact]
        public void StationGroupSelectorShowsTheTreeWithTheFirstCheck()
        {
            WhileShown<StationGroupSelectorForm>(() => program.Windows.ShowForm<StationGroupSelectorForm, FormStationGroupSelectorParams>(new FormStationGroupSelectorParams(), null, null), form =>
            {
                TreeList tree = Field<TreeList>(form, "treeList1");
                // Only the top-level groups appear as root nodes, and the first of them starts
                // checked.
                Assert.Equal(new[] { "g-office", "g-class" }, tree.Nodes.Select(node => ((StationItem)tree.GetDataRecordByNode(node)).Id));
                Assert.True(tree.OptionsView.ShowCheckBoxes);
                Assert.True(tree.Nodes[0].Checked);
            });
        }

        [Fact]
        public void TextEditShowsTitleContentAndDescriptionWithTheAnswerSuffixOnce()
        {
            var text = new FormTextValueEditParams("OFFICE-PC1", "Name", "PC 1");
            WhileShown<TextValueEditForm>(() => program.Windows.IsFormOpen<TextValueEditForm, FormTextValueEditParams>(PermissionKind.Edit, text, out text), form =>
            {
                Assert.Equal("OFFICE-PC1", form.Text);
                Assert.Equal("PC 1", Field<TextEdit>(form, "textBoxExtI1").Text);
                // A colon is appended to the description only when it is missing, so "Name" and
                // "Name:" both show "Name:".
                Assert.Equal("Name:", Field<LabelControl>(form, "labelExt1").Text);
            });
            var suffixed = new FormTextValueEditParams("t", "Name:", "");
            WhileShown<TextValueEditForm>(() => program.Windows.IsFormOpen<TextValueEditForm, FormTextValueEditParams>(PermissionKind.Edit, suffixed, out suffixed),
                form => Assert.Equal("Name:", Field<LabelControl>(form, "labelExt1").Text));
        }

        [Fact]
        public void TheMainWindowsButtonsOpenTheirForms()
        {
            program.Session.RoleUsers.ToList();
            using (MainForm main = program.Container.GetInstance<MainForm>())
            {
                Action<string> click = name => Field<BarButtonItem>(main, name).PerformClick();
                WhileShown<SettingsForm>(() => click("barButtonItem7"), form => { });
                WhileShown<WindowsLogonForm>(() => click("impersonateButton"), form => { });
                WhileShown<MessageToSendForm>(() => click("chatMessageButton"), form => { });
                WhileShown<OperationStatusForm>(() => click("barButtonItem14"), form => { });
                WhileShown<RoleSelectionForm>(() => click("barButtonItem5"),
                    form => Assert.Equal(StandInServer.Login, Field<TextEdit>(form, "dteLoginFrom3").Text));
                // Focusing group g-class makes the transfer button take that group's stations,
                // s-03 and s-04.
                Field<TreeList>(main, "agentTreeList").FocusedNode = Field<TreeList>(main, "agentTreeList").FindNodeByKeyID("g-class");
                WhileShown<FileTransferForm>(() => click("barButtonItem3"),
                    form => Assert.Equal(new[] { "s-03", "s-04" }, Rows(Field<GridControl>(form, "stationsGrid")).Cast<StationItem>().Select(station => station.Id)));
            }
        }
    }
}
