/*
 * The main window of a console that lists stations in a tree and opens the tool forms that act on
 * them. The constructor stores its services and applies a saved tree font. It then loads the
 * stations from the session, binds the tree, and adjusts the ribbon to the connection state and
 * the user's role. Last, it starts a background thread that reads the latest installer versions.
 * Afterwards it reacts to three events: station list changes refresh the affected nodes and the
 * status bar, connection changes switch the connection button, and script requests open addresses
 * or show warnings and can restart the app.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraBars.Helpers;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using QuaroNor.Console;
using QuaroNor.Console.Forms.Params;
using QuaroNor.Console.Forms.Views;
using QuaroNor.Dto;
using QuaroNor.Dto.Consts;

namespace FileTransfer
{
    public partial class MainForm : RibbonFormBase,
        IEventHandler<StationListChange>,
        IEventHandler<ConnectionState>,
        IEventHandler<ScriptRequest>
    {
        private partial class InstallerInfo
        {
            /// <summary>
            /// Fixed addresses whose response body is the latest version text; they are set once,
            /// in the constructor.
            /// </summary>
            private readonly string _agentInstallerUrl;
            /// <summary>
            /// Filled by ReadVersion; null when its address could not be reached.
            /// </summary>
            private string _agentVer;
            private readonly string _consoleInstallerUrl;
            private string _consoleVer;

            public InstallerInfo()
            {
                _agentInstallerUrl = @"http://opiekun24.pl/get-latest-agent-version/";
                _consoleInstallerUrl = @"http://opiekun24.pl/get-latest-console-version/";
            }

            public string AgentInstallerUrl
            {
                get { return _agentInstallerUrl; }
            }

            public string AgentVer
            {
                get { return _agentVer; }
                set { _agentVer = value; }
            }

            public string ConsoleInstallerUrl
            {
                get { return _consoleInstallerUrl; }
            }

            public string ConsoleVer
            {
                get { return _consoleVer; }
                set { _consoleVer = value; }
            }

            /// <summary>
            /// The organisation whose agents the installer sets up.
            /// </summary>
            public string ClientId { get; set; }

            /// <summary>
            /// Only a non-null id equal to ClientId matches, so a null ClientId, as when the
            /// session had no client when CheckForUpdates ran, never matches any station.
            /// </summary>
            public bool IsForStation(string clientId)
            {
                return clientId != null && clientId == ClientId;
            }
        }

        /// <summary>
        /// The process view, created the first time the tasks page is shown and reused afterwards;
        /// it is null until then.
        /// </summary>
        private IWorkspace _workspace;
        /// <summary>
        /// Cached by SelectedStation and read right afterwards by the button handlers and
        /// ChosenStations.
        /// </summary>
        private StationItem _selectedStation;
        private List<StationItem> _checkedStations;
        private readonly ClientSettings _settings;
        private readonly ApiSession _apiSession;
        private readonly IGenericHandler _handler;
        private readonly IWindowService _windowService;
        private readonly StationItemList _stationList;
        private bool _initialized;
        /// <summary>
        /// Written by the update thread when CheckForUpdates finishes; null until then.
        /// </summary>
        private InstallerInfo _installerInfo;
        /// <summary>
        /// While true, the first station in a list change that carries the installer's client id
        /// shows the ready message and clears the flag.
        /// </summary>
        private bool _waitingForInstaller;

        private IContainer components = null;

        private RibbonControl ribbonControl1;
        private BarButtonItem addAgentButton;
        private BarButtonItem deleteAgentButton;
        private BarButtonItem editAgentButton;
        private RibbonGalleryBarItem ribbonGalleryBarItem1;
        private RibbonPage ribbonPage1;
        private RibbonPageGroup ribbonPageGroup1;
        private RibbonPageGroup ribbonPageGroup2;
        private RibbonPage ribbonPageSettings;
        private RibbonPageGroup ribbonPageGroup5;
        private ApplicationMenu applicationMenu1;
        private RibbonStatusBar ribbonStatusBar;
        private ImageCollection _imageCollection;
        private ImageCollection _imageCollection1;
        private XtraTabControl xtraTabControl1;
        private XtraTabPage _tabProperties;
        private XtraTabPage _tabState;
        private SplitContainerControl splitContainerControl1;
        private TreeList agentTreeList;
        private RibbonPage ribbonPage2;
        private BarButtonItem makeScreenshotButton;
        private BarButtonItem refreshButton;
        private BarButtonItem variousStateChangesButton;
        private RibbonPageGroup ribbonPageGroup3;
        private RibbonPage ribbonPage3;
        private BarButtonItem impersonateButton;
        private RibbonPageGroup ribbonPageGroup4;
        private TreeListColumn colLastActivity;
        private ImageCollection _imageCollectionSmall;
        private BarButtonItem generateUrl;
        private BarButtonItem chatMessageButton;
        private RibbonPageGroup ribbonPageGroupStationOperations;
        private BarButtonItem infectionErrorButton;
        private BarButtonItem abstractImportButton;
        private BarButtonItem importFromFileButton;
        private RibbonPageGroup ribbonPageGroup6;
        private BarButtonItem launchWitnessButton;
        private RibbonPageGroup ribbonPageGroup7;
        private BarButtonItem refreshAgentTaskList;
        private BarButtonItem reportsButton;
        private RibbonPageGroup ribbonPageGroup8;
        private BarButtonItem remoteGpUpdateButton;
        private BarButtonItem chooseFontButton;
        private BarButtonItem exportStationReportButton;
        private BarButtonItem deleteCompletedTaskButton;
        private RibbonPageGroup ribbonPageGroup9;
        private BarButtonItem openBackupChooser;
        private BarButtonItem barButtonItem1;
        private BarButtonItem barButtonItem2;
        private BarButtonItem barButtonItem3;
        private BarButtonItem barButtonItem4;
        private BarButtonItem barButtonItem5;
        private AlertControl alertControl1;
        private TreeListColumn colSaResolved;
        private BarButtonItem connectionButton;
        private BarButtonItem barButtonItem6;
        private OpenFileDialog openFileDialog1;
        private BarButtonItem barButtonItem7;
        private BarButtonItem barButtonItem8;
        private RibbonPage ribbonPage4;
        private RibbonPageGroup ribbonPageGroup10;
        private BarButtonItem barButtonItem9;
        private TreeListColumn colSaResultValue;
        private BarButtonItem barButtonItem10;
        private BarButtonItem barButtonItem11;
        private PopupMenu popupMenuTestMode;
        private BarButtonItem barButtonItem12;
        private TreeListColumn colSaResolvedEmail;
        private TreeListColumn treeListColumnGroups;
        private BarButtonItem barButtonItem13;
        private FontDialog fontDialog1;
        private Timer _refreshTimer;
        private BarButtonItem barButtonItem14;
        private BarButtonItem barButtonItem15;
        private TreeListColumn colSaResolvedSms;
        private TreeListColumn colPersonAssignedToTask;
        private BarStaticItem statusBarCurrentTime;
        private BarButtonItem barButtonItem16;

        public MainForm(IWindowService windowService, IGenericHandler handler, ApiSession apiSession, StationItemList stationList, ClientSettings settings)
        {
            _settings = settings;
            _windowService = windowService;
            _handler = handler;
            _apiSession = apiSession;
            _stationList = stationList;
            // InitializeComponent has to run first, because every step below touches controls that
            // it creates.
            InitializeComponent();
            SkinHelper.InitSkinGallery(ribbonGalleryBarItem1, true);

            // A saved font is kept as FontConverter text; the empty default skips the conversion
            // and leaves the default font as it is.
            string fontText = SettingsProvider.For(_settings).GetValue(ApplicationSettingKeys.StationTreeListFont, string.Empty);
            if (fontText != string.Empty)
            {
                AppearanceObject.DefaultFont = (Font)new FontConverter().ConvertFromString(fontText);
            }

            // Loading the list first gives the tree its items when it is bound on the next step.
            ReloadAllStations();

            TreeListBinder.SetTreeListWithDefaultBehavior(agentTreeList, _stationList.Stations);

            // Tab headers are hidden because the ribbon page picks the tab. The page-changed
            // handler is called here by hand, so the first page gets its tab before any change
            // event fires.
            xtraTabControl1.ShowTabHeader = DefaultBoolean.False;
            ribbonControl1_SelectedPageChanged(ribbonControl1.SelectedPage, EventArgs.Empty);
            // Sets the connection button from the session's current state, just as a
            // ConnectionState event would.
            HandleEvent(new ConnectionState(_apiSession.IsConnected));
            // The caption becomes its designer text followed by the prefix, the 64-character
            // hardware hash and the suffix.
            Text = string.Concat(Text, ApplicationConstants.MainFormTitleHashPrefix, _settings.HardwareHash, ApplicationConstants.MainFormTitleHashSuffix);
            UpdateManagedRolesRibbon();
            openForms.Add(this);
            openForms.Add(splitContainerControl1);
            openForms.Add(agentTreeList);
            // The downloads run on their own thread so the window does not wait for the network;
            // the result shows up in _installerInfo once both reads are done.
            new System.Threading.Thread(CheckForUpdates).Start();
        }

        public void HandleEvent(StationListChange @event)
        {
            foreach (StationItem agent in @event.StationItemList)
            {
                // The client id is compared only while an installer is awaited; the first match
                // clears the flag, so the message is shown once per wait.
                if (_waitingForInstaller)
                {
                    if (_installerInfo.IsForStation(agent.ClientId))
                    {
                        _waitingForInstaller = false;
                        // The message is formatted with the agent installer address.
                        _windowService.ShowWarning(String.Format(ApplicationConstants.AgentInstallerReadyMessage, _installerInfo.AgentInstallerUrl));
                    }
                }
                // Stations with no tree node keyed by their Id are skipped.
                TreeListNode nodeItem = FindTreeListNode(agent);
                if (nodeItem != null)
                {
                    // The node's values are updated first, and then the node is redrawn so the
                    // tree shows them.
                    new StationNodeUpdateOperation().Execute(nodeItem);
                    agentTreeList.RefreshNode(nodeItem);
                }
            }

            // Counted once after the loop, over the whole list and not only the changed stations.
            UpdateBadge();
        }

        public void HandleEvent(ConnectionState @event)
        {
            BarButtonItem btn = connectionButton;
            string value;
            // Each connection state gives its own description, and the button can be used only
            // while connected.
            if (!@event.IsConnected)
            {
                value = ApplicationConstants.StationListSettingsRibbonButtonNaturaMode;
            }
            else
            {
                value = ApplicationConstants.StationListSettingsRibbonButtonTestMode;
            }
            btn.Description = value;
            connectionButton.Enabled = @event.IsConnected;
        }

        public void HandleEvent(ScriptRequest @event)
        {
            // Each line is split on the value separator, and its first part is the command.
            // Example: a line with the open command and an address opens that address with the
            // hash filled in, and a next line with the warning command and a text then shows that
            // text. Lines with an unknown command, or a known command with no second part, are
            // skipped, and any parts after the second are ignored.
            string[] lines = Regex.Split(@event.Script, ApplicationConstants.ScriptLineSeparator);
            for (int i = 0; i < lines.Length; i++)
            {
                string[] parts = lines[i].Split(new[] { ApplicationConstants.ScriptValueSeparator });
                if (parts.Length != 0)
                {
                    string command = parts[0];
                    if (command == ApplicationConstants.ScriptCommandOpenUrl)
                    {
                        if (parts.Length > 1)
                        {
                            // Every occurrence of the placeholder in the address is replaced with
                            // this machine's hardware hash.
                            string url = parts[1].Replace(ApplicationConstants.HardwareHashPlaceholder, _settings.HardwareHash);
                            _handler.ShowMessage<ServiceUrl>(new ServiceUrl(url));
                        }
                    }
                    else if (command == ApplicationConstants.ScriptCommandWarning)
                    {
                        if (parts.Length > 1)
                        {
                            _windowService.ShowWarning(parts[1]);
                        }
                    }
                }
            }
            // The restart comes only after every line has been handled, and it runs on a new
            // thread.
            if (@event.TerminateApp)
            {
                new System.Threading.Thread(() => Application.Restart()).Start();
            }
        }

        /// <summary>
        /// Reads the latest agent and console versions from the installer addresses; an address
        /// that cannot be reached leaves its version unknown.
        /// </summary>
        private void CheckForUpdates()
        {
            // Runs on the thread started by the constructor. The client id is read once, at the
            // start, and is what IsForStation later compares against.
            InstallerInfo info = new InstallerInfo();
            info.ClientId = _apiSession.ClientDto == null ? null : _apiSession.ClientDto.Id;
            // The two reads run one after the other; a null version means its address failed.
            info.AgentVer = ReadVersion(info.AgentInstallerUrl);
            info.ConsoleVer = ReadVersion(info.ConsoleInstallerUrl);
            // The object is stored only after both reads, so readers see either null or a complete
            // object.
            _installerInfo = info;
        }

        private static string ReadVersion(string url)
        {
            try
            {
                // Only a WebException turns into null; a downloaded text is trimmed of surrounding
                // whitespace.
                using (WebClient client = new WebClient())
                    return client.DownloadString(url).Trim();
            }
            catch (WebException)
            {
                return null;
            }
        }

        private TreeListNode FindTreeListNode(StationItem station)
        {
            // Returns null when no node has the station's Id as its key; HandleEvent relies on
            // that to skip stations.
            return agentTreeList.FindNodeByKeyID(station.Id);
        }

        /// <summary>
        /// Fills the station list from the session's station groups.
        /// </summary>
        private void ReloadAllStations()
        {
            // Refreshing the data source after the load makes the tree show the reloaded list.
            _stationList.Load(_apiSession.StationGroups);
            agentTreeList.RefreshDataSource();
        }

        /// <summary>
        /// The settings page shows the properties tab, every other page the state tab. The tasks
        /// page shows the process list of the chosen stations there (made the first time), the
        /// other pages hide it.
        /// </summary>
        private void ribbonControl1_SelectedPageChanged(object sender, EventArgs e)
        {
            // Runs on every page change and once from the constructor.
            xtraTabControl1.SelectedTabPage = ribbonControl1.SelectedPage == ribbonPageSettings ? _tabProperties : _tabState;
            if (ribbonControl1.SelectedPage == ribbonPage2)
            {
                // Created once: docked to fill the state tab, added to that tab, and its saved
                // state restored before it is first activated.
                if (_workspace == null)
                {
                    _workspace = new LazyControl<ProcessesView>(_windowService, WorkspaceKind.Default);
                    _workspace.WorkspaceControl.Dock = DockStyle.Fill;
                    _tabState.Controls.Add(_workspace.WorkspaceControl);
                    ((ConsoleViewBase)_workspace.WorkspaceControl).RestoreState();
                }
                // Each visit shows the view again and activates it with the current choice of
                // stations, so a selection changed on another page is picked up.
                _workspace.WorkspaceControl.Show();
                ((ConsoleViewBase)_workspace.WorkspaceControl).Activate(ChosenStations());
            }
            else if (_workspace != null && _workspace.WorkspaceControl.Visible)
            {
                ((ConsoleViewBase)_workspace.WorkspaceControl).Deactivate();
                // Leaving the tasks page deactivates the view before hiding it; the Visible check
                // skips both steps when it is already hidden.
                _workspace.WorkspaceControl.Hide();
            }
        }

        /// <summary>
        /// The processes button shows the tasks page, where the process list is.
        /// </summary>
        private void barButtonItem2_ItemClick(object sender, ItemClickEventArgs e)
        {
            ribbonControl1.SelectedPage = ribbonPage2;
        }

        private void refreshAgentTaskList_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Does nothing until the tasks page has been shown once and the view exists.
            if (_workspace != null)
                ((ConsoleViewBase)_workspace.WorkspaceControl).RefreshView();
        }

        /// <summary>
        /// The status bar tells the time of the last change and how many stations are online.
        /// </summary>
        private void UpdateBadge()
        {
            // Items without a Dto are left out of both counts. Example: with 3 of 5 stations
            // online at 14:05, the caption reads "14:05  3/5", with the time in the culture's
            // short pattern.
            int online = _stationList.Count(station => station.Dto != null && station.IsOnline);
            int stations = _stationList.Count(station => station.Dto != null);
            statusBarCurrentTime.Caption = string.Format("{0:t}  {1}/{2}", DateTime.Now, online, stations);
        }

        /// <summary>
        /// The commands of the settings page manage roles and permissions, so only a role with
        /// the administrator permission gets them.
        /// </summary>
        private void UpdateManagedRolesRibbon()
        {
            RoleDto role = _apiSession.CurrentUserRole;
            // Admin needs a non-null role with a non-null permission list that holds a permission
            // named ApiAdmin; anything else gives false.
            bool admin = role != null && role.Permission != null && role.Permission.Any(permission => permission.Name == Permissions.ApiAdmin);
            // Every item of the settings group follows the same flag, so they are all enabled
            // together or all disabled together.
            foreach (BarItem item in ribbonPageGroup5.ItemLinks)
                item.Enabled = admin;
        }

        /// <summary>
        /// The stations a command works on: the checked ones, else the selected station, or the
        /// stations of the selected group.
        /// </summary>
        private StationItemList ChosenStations()
        {
            // Called only for its side effect, which refreshes _selectedStation from the focused
            // node before it is read below.
            SelectedStation();
            // The field is filled again on each call, and checked items take priority over the
            // selection.
            _checkedStations = _stationList.Where(station => station.Dto != null && station.StationIsChecked).ToList();
            StationItemList chosen = new StationItemList();
            // Example: with nothing checked and group G focused, and stations A and B having
            // ParentId equal to G's Id, the result is G (if it has a Dto), A and B. Only direct
            // children match, and with no focus and nothing checked the list is empty.
            if (_checkedStations.Count > 0)
                chosen.AddRange(_checkedStations);
            else if (_selectedStation != null)
                chosen.AddRange(_stationList.Where(station => station.Dto != null && (station == _selectedStation || station.ParentId == _selectedStation.Id)));
            return chosen;
        }

        /// <summary>
        /// The item selected in the tree, a group or a station; null when none is.
        /// </summary>
        private StationItem SelectedStation()
        {
            // The result is also stored in _selectedStation, so callers can test the return value
            // and then use the field.
            return _selectedStation = (StationItem)agentTreeList.GetDataRecordByNode(agentTreeList.FocusedNode);
        }

        /// <summary>
        /// Seconds of the screenshot zoom, the zoom form's own default.
        /// </summary>
        private const int ScreenshotZoomTime = 3;

        private void barButtonItem1_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The main window and the file transfer window both get the stations chosen at click
            // time.
            _windowService.ShowForm<MainWindow, StationItemList>(ChosenStations(), this, null);
        }

        private void barButtonItem3_ItemClick(object sender, ItemClickEventArgs e)
        {
            _windowService.ShowForm<FileTransferForm, StationItemList>(ChosenStations(), this, null);
        }

        private void makeScreenshotButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The zoom form gets the constant's number of seconds.
            _windowService.ShowForm<ScreenshotZoomForm, FormScreenshotZoomParams>(new FormScreenshotZoomParams(ScreenshotZoomTime), this, null);
        }

        private void chatMessageButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _windowService.ShowForm<MessageToSendForm, FormMessageToSendParams>(new FormMessageToSendParams(), this, null);
        }

        private void impersonateButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            _windowService.ShowForm<WindowsLogonForm, FormLogonWindowsParams>(new FormLogonWindowsParams(), this, null);
        }

        private void barButtonItem8_ItemClick(object sender, ItemClickEventArgs e)
        {
            _windowService.ShowForm<MigrationWizard>(this);
        }

        private void barButtonItem10_ItemClick(object sender, ItemClickEventArgs e)
        {
            _windowService.ShowForm<StationGroupSelectorForm, FormStationGroupSelectorParams>(new FormStationGroupSelectorParams(), this, null);
        }

        /// <summary>
        /// The selected item's name, as a text to edit.
        /// </summary>
        private void barButtonItem11_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing happens unless an item is selected; the check also refreshes
            // _selectedStation, which is used next.
            if (SelectedStation() == null)
                return;
            FormTextValueEditParams text = new FormTextValueEditParams(_selectedStation.Name, treeListColumnGroups.Caption, _selectedStation.Name);
            _windowService.IsFormOpen<TextValueEditForm, FormTextValueEditParams>(PermissionKind.Edit, text, out text);
        }

        private void barButtonItem12_ItemClick(object sender, ItemClickEventArgs e)
        {
            _windowService.ShowForm<FileTransferProgressForm, FormFileTransferParams>(new FormFileTransferParams(false), this, null);
        }

        /// <summary>
        /// The question asked before a file on the selected station is overwritten.
        /// </summary>
        private void barButtonItem13_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The path is a backslash followed by the station name, so a station named PC01 gives
            // "\PC01".
            if (SelectedStation() != null)
                _windowService.IsFormOpen<FileOverrideConfirmForm, FormFileOverrideConfirmParams>(new FormFileOverrideConfirmParams(@"\" + _selectedStation.Name, false));
        }

        private void barButtonItem14_ItemClick(object sender, ItemClickEventArgs e)
        {
            _windowService.ShowForm<OperationStatusForm>(this);
        }

        private void barButtonItem4_ItemClick(object sender, ItemClickEventArgs e)
        {
            _windowService.ShowForm<PermissionsForm>(this);
        }

        /// <summary>
        /// The signed-in user with the role it has.
        /// </summary>
        private void barButtonItem5_ItemClick(object sender, ItemClickEventArgs e)
        {
            // The login, together with the current role's name and id, goes to the role selection
            // form.
            RoleDto role = _apiSession.CurrentUserRole;
            FormUserParams user = new FormUserParams(_apiSession.UserLogin, role.Name, role.Id);
            _windowService.IsFormOpen<RoleSelectionForm, FormUserParams>(PermissionKind.Edit, user, out user);
        }

        /// <summary>
        /// Domain users go to the first role of Windows users.
        /// </summary>
        private void barButtonItem6_ItemClick(object sender, ItemClickEventArgs e)
        {
            // FirstOrDefault gives null when no role of that type exists, and the form then gets a
            // null id.
            RoleDto role = _apiSession.RoleUsers.FirstOrDefault(item => item.Type == RoleType.WindowsUser);
            _windowService.ShowForm<DomainUsersImportForm, FormDomainUsersImportParams>(new FormDomainUsersImportParams(role == null ? null : role.Id), this, null);
        }

        private void barButtonItem7_ItemClick(object sender, ItemClickEventArgs e)
        {
            _windowService.ShowForm<SettingsForm>(this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on Dispose(true); the base call runs in both cases.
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
