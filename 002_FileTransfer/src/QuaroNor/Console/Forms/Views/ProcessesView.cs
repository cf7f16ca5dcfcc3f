/*
 * Shows a merged, periodically refreshed list of running processes from every station in
 * _stationItemList and lets the user terminate selected ones. GetProcessList starts one
 * asynchronous request per station that has none outstanding, tracked by station key in
 * _stationInProgress. ResponseReceived or MessageReceived frees that key, drops replies whose
 * cookie differs from ViewCookie, and merges or removes that station's rows in _processList, which
 * the grid is bound to. Requests start on view activation or refresh, the Refresh button, a
 * list-type change while the view is active, a confirmed termination, and timer ticks while the
 * user is not idle. Apart from the constructor, every method and accessor logs any exception with
 * its arguments through ExceptionLogger and rethrows it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using FileTransfer;
using QuaroNor.Console.ExportToExcel;
using QuaroNor.Console.Forms.Controllers;
using QuaroNor.Console.Util;
using ServiceStack;
using ServiceStack.Text;
using StationItem = FileTransfer.StationItem;

namespace QuaroNor.Console.Forms.Views
{
    /// <summary>
    /// Builds on ConsoleViewBase, from which ConsoleApi, Controller, ViewCookie, IsViewActivated
    /// and _stationItemList are taken; the constructor hands it the settings, API session and
    /// station list.
    /// </summary>
    public class ProcessesView : ConsoleViewBase
    {
        #region Private fields

        private readonly IWindowService _windowService;
        /// <summary>
        /// Rows for all stations in one list, bound to gridProcessList in the constructor; the two
        /// callbacks add, update and remove rows per station, and ViewRefresh clears it.
        /// </summary>
        private readonly BindingList<ProcessInfo> _processList;
        private readonly Timer _refreshTimer;
        /// <summary>
        /// Keys of stations with a process-list request outstanding. GetProcessList adds a key and
        /// either callback removes it, so a station has at most one pending request however often
        /// the timer or the Refresh button fires.
        /// </summary>
        private readonly List<string> _stationInProgress;
        /// <summary>
        /// List type sent with each request: 1 for "pid, name, path", 2 for "pid, name", 3 for
        /// "pid". Only cbProcessListType_EditValueChanged sets it; an unknown choice shows a
        /// message and keeps the previous value.
        /// </summary>
        private int _processListType;

        /// <summary>
        /// Holds components created with it, such as barManager, and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private BarDockControl barDockControlRight;
        private BarManager barManager;
        private Bar barMenu;
        private BarButtonItem btnRefresh;
        private BarEditItem cbRefreshTime;
        private RepositoryItemComboBox repositoryRefreshTime;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private GridControl gridProcessList;
        private GridView gridViewProcessList;
        private GridColumn gridColumnPid;
        private GridColumn gridColumnName;
        private GridColumn gridColumnDescription;
        private GridColumn gridColumnMemory;
        private GridColumn gridColumnUser;
        private GridColumn gridColumnStationName;
        private GridColumn gridColumnWindowText;
        private BarEditItem cbProcessListType;
        private RepositoryItemComboBox repositoryProcessListType;
        private BarDockControl barDockControl1;
        private GridColumn gridColumnCurrent;
        private GridColumn gridColumnCpuUsage;
        private BarButtonItem btnTerminateProcess;
        private BarButtonItem barButtonExport;

        #endregion

        #region Constructors

        public ProcessesView(ClientSettings appConfiguration, StationItemList stationItemList,
            ApiSession consoleApi, IWindowService windowService)
            : base(appConfiguration, consoleApi, stationItemList)
        {
            _windowService = windowService;
            _processList = new BindingList<ProcessInfo>();
            _stationInProgress = new List<string>();

            // Starts disabled; SetRefreshTimer and ViewActivate turn it on only for a refresh time
            // above zero.
            _refreshTimer = new Timer { Enabled = false };
            _refreshTimer.Tick += RefreshTimerOnTick;

            // Must run before the lines below, which use the grid, combo boxes and repository
            // items it creates.
            InitializeComponent();

            gridProcessList.SetDataSource(_processList);

            InitializeToolbarComboBox(cbProcessListType);
            InitializeToolbarComboBox(cbRefreshTime);

            // The items are "pid", "pid, name", "pid, name, path", so index 2 picks the fullest
            // list; the change runs cbProcessListType_EditValueChanged, which sets
            // _processListType to 1 and requests a list only if IsViewActivated is already true.
            cbProcessListType.EditValue = repositoryProcessListType.Items[2];

            // The refresh-time choices come from ErrorCodeMap, and the same set bounds the edit
            // value of cbRefreshTime.
            ErrorCodeMap.AddRefreshTimeItems(repositoryRefreshTime);
            cbRefreshTime.SetEditValueBounds(ErrorCodeMap.GetRefreshTimeItems());
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Applies the refresh time held in cbRefreshTime to the timer, so a value restored into
        /// the combo box takes effect for both Enabled and Interval.
        /// </summary>
        protected override void AfterRestoreState()
        {
            try
            {
                SetRefreshTimer(cbRefreshTime.EditValue.AsRepositoryRefreshTime());
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Requests fresh data on every activation, restarts the timer only for a positive refresh
        /// time, and enables Terminate only when Controller has the ProcManKill package.
        /// </summary>
        protected override void ViewActivate()
        {
            try
            {
                GetProcessList();

                // Interval is not touched here; it keeps the value last set by SetRefreshTimer.
                _refreshTimer.Enabled = cbRefreshTime.EditValue.AsRepositoryRefreshTime() > 0;

                btnTerminateProcess.Enabled = Controller.HasPackage(FormPackages.ProcManKill);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Stops periodic requests while the view is inactive; replies still pending free their
        /// station keys when they arrive, because the callbacks remove the key before any other
        /// check.
        /// </summary>
        protected override void ViewDeactivate()
        {
            try
            {
                // Called with no message, whereas ViewRefresh passes the loading message.
                SetTaskMessage();
                _refreshTimer.Enabled = false;
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this);
                throw;
            }
        }

        protected override void ViewRefresh()
        {
            try
            {
                SetTaskMessage(Constants.View.LoadingData);

                // Emptying first makes every row come back as a new ProcessInfo from the next
                // replies; stations that already have a request pending are not asked again by
                // GetProcessList.
                _processList.Clear();

                GetProcessList();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this);
                throw;
            }
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose, then always lets the base
        /// class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (components != null)
                        components.Dispose();
                }

                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, disposing);
                throw;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Exports the grid's current view through the ExportGridforExcel extension.
        /// </summary>
        private void barButtonExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                gridViewProcessList.ExportGridforExcel();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, sender, e);
                throw;
            }
        }

        private void btnRefresh_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                GetProcessList();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, sender, e);
                throw;
            }
        }

        /// <summary>
        /// Locals are declared before the try so the catch can log how far the selection loop and
        /// the kill loop got.
        /// </summary>
        private void btnTerminateProcess_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<ProcessInfo> selectedRecords = null;
            int selectedRecord = 0;
            int rowIndex = 0;
            ProcessInfo processInfo = null;
            List<ProcessInfo>.Enumerator enumerator = new List<ProcessInfo>.Enumerator();
            ProcessInfo processToKill = null;

            try
            {
                selectedRecords = new List<ProcessInfo>();

                // SelectedRowsCount and GetSelectedRows give row handles of the sorted view;
                // GetRow maps each handle back to its ProcessInfo, and rows that are not a
                // ProcessInfo are skipped.
                for (selectedRecord = 0; selectedRecord < gridViewProcessList.SelectedRowsCount; selectedRecord++)
                {
                    rowIndex = gridViewProcessList.GetSelectedRows()[selectedRecord];
                    processInfo = gridViewProcessList.GetRow(rowIndex) as ProcessInfo;

                    if (processInfo != null)
                        selectedRecords.Add(processInfo);
                }

                if (selectedRecords.Count == 0)
                {
                    _windowService.ShowWarning("No process has been selected.");
                    return;
                }

                // The question names the pid for one row and the count otherwise, for example "Do
                // you wish to terminate 1234?" or "Do you wish to terminate 3 selected
                // processes?"; nothing is killed unless _windowService.FormExists returns true.
                if (_windowService.FormExists("Do you wish to terminate " +
                                                   (selectedRecords.Count == 1
                                                       ? selectedRecords[0].pid.ToString()
                                                       : selectedRecords.Count +
                                                         " selected processes") + "?"))
                {
                    enumerator = selectedRecords.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        processToKill = enumerator.Current;

                        // Each kill goes to the station stored on that row, so a mixed selection
                        // reaches several stations.
                        ConsoleApi.KillProcessAsync(processToKill.Station, processToKill.pid);
                    }

                    // The new list is requested right after the kill calls are issued, without
                    // waiting on them; stations still awaiting a list reply are skipped.
                    GetProcessList();
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, sender, e,
                    selectedRecords, selectedRecord, rowIndex, processInfo, enumerator, processToKill);
                throw;
            }
        }

        /// <summary>
        /// Compares the edit value with the three item strings. A list is requested only while the
        /// view is active, and requests already pending keep the type they were sent with.
        /// </summary>
        private void cbProcessListType_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (cbProcessListType.EditValue == "pid, name, path")
                    _processListType = 1;
                else
                if (cbProcessListType.EditValue == "pid, name")
                {
                    _processListType = 2;
                }
                else
                if (cbProcessListType.EditValue == "pid")
                {
                    _processListType = 3;
                }
                else
                {
                    _windowService.ShowMessage("Unknown process list type.");
                }

                if (IsViewActivated)
                    GetProcessList();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, sender, e);
                throw;
            }
        }

        /// <summary>
        /// Walks the station list and starts one asynchronous request per station not in
        /// _stationInProgress, passing the current list type, both callbacks and ViewCookie, which
        /// the callbacks compare with the current ViewCookie. Example: with stations A and B and a
        /// request for A still pending, only B is asked.
        /// </summary>
        private void GetProcessList()
        {
            List<StationItem>.Enumerator enumerator = new List<StationItem>.Enumerator();

            try
            {
                enumerator = _stationItemList.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    StationItem station = enumerator.Current;

                    if (!_stationInProgress.Contains(station.GetKey()))
                    {
                        // Marking happens before the request starts, so a callback for this
                        // station always finds the key to remove.
                        _stationInProgress.Add(station.GetKey());

                        ConsoleApi.GetProcessListAsync(station, _processListType, ResponseReceived,
                            MessageReceived, ViewCookie);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, enumerator);
                throw;
            }
        }

        /// <summary>
        /// Skips the tick while IdleDetection reports the user idle, so polling pauses without
        /// stopping the timer.
        /// </summary>
        private void RefreshTimerOnTick(object sender, EventArgs eventArgs)
        {
            try
            {
                if (!IdleDetection.IsIdle())
                    GetProcessList();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, sender, eventArgs);
                throw;
            }
        }

        /// <summary>
        /// The sender is the editor raising the change; its value is converted to seconds and
        /// applied at once.
        /// </summary>
        private void repositoryRefreshTime_EditValueChanged(object sender, EventArgs e)
        {
            try
            {
                SetRefreshTimer(sender.AsRepositoryRefreshTime());
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, sender, e);
                throw;
            }
        }

        /// <summary>
        /// Zero seconds disables the timer and any positive value enables it with an interval in
        /// milliseconds, for example 30 gives 30000. Zero still sets 1000 because a Windows Forms
        /// Timer rejects an interval below one.
        /// </summary>
        private void SetRefreshTimer(int seconds)
        {
            try
            {
                _refreshTimer.Enabled = seconds > 0;
                _refreshTimer.Interval = seconds != 0 ? seconds*1000 : 1000;
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, seconds);
                throw;
            }
        }

        /// <summary>
        /// Creates and lays out the toolbar and grid. Each column FieldName names a ProcessInfo
        /// property, with "Station.Name" reading through Station; a format condition bolds whole
        /// rows whose current equals 1; rows are read-only, multi-select and sorted by name
        /// ascending. The list-type and refresh-time item strings are the values the handlers
        /// compare and convert.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = null;
            StyleFormatCondition styleFormatCondition1 = null;

            try
            {
                components = new Container();
                resources = new ComponentResourceManager(typeof(ProcessesView));
                styleFormatCondition1 = new StyleFormatCondition();
                gridColumnCurrent = new GridColumn();
                barDockControlRight = new BarDockControl();
                barManager = new BarManager(components);
                barMenu = new Bar();
                cbProcessListType = new BarEditItem();
                repositoryProcessListType = new RepositoryItemComboBox();
                btnRefresh = new BarButtonItem();
                cbRefreshTime = new BarEditItem();
                repositoryRefreshTime = new RepositoryItemComboBox();
                btnTerminateProcess = new BarButtonItem();
                barDockControlTop = new BarDockControl();
                barDockControlBottom = new BarDockControl();
                barDockControlLeft = new BarDockControl();
                barDockControl1 = new BarDockControl();
                gridProcessList = new GridControl();
                gridViewProcessList = new GridView();
                gridColumnStationName = new GridColumn();
                gridColumnName = new GridColumn();
                gridColumnDescription = new GridColumn();
                gridColumnMemory = new GridColumn();
                gridColumnUser = new GridColumn();
                gridColumnPid = new GridColumn();
                gridColumnWindowText = new GridColumn();
                gridColumnCpuUsage = new GridColumn();
                barButtonExport = new BarButtonItem();
                ((ISupportInitialize) barManager).BeginInit();
                ((ISupportInitialize) repositoryProcessListType).BeginInit();
                ((ISupportInitialize) repositoryRefreshTime).BeginInit();
                ((ISupportInitialize) gridProcessList).BeginInit();
                ((ISupportInitialize) gridViewProcessList).BeginInit();
                SuspendLayout();
                // 
                // gridColumnCurrent
                // 
                gridColumnCurrent.Caption = "Current";
                gridColumnCurrent.FieldName = "current";
                gridColumnCurrent.Name = "gridColumnCurrent";
                // 
                // barDockControlRight
                // 
                barDockControlRight.CausesValidation = false;
                barDockControlRight.Dock = DockStyle.Right;
                barDockControlRight.Location = new Point(800, 31);
                barDockControlRight.Size = new Size(0, 469);
                // 
                // barManager
                // 
                barManager.AllowQuickCustomization = false;
                barManager.Bars.AddRange(new Bar[] {
                    barMenu});
                barManager.DockControls.Add(barDockControlTop);
                barManager.DockControls.Add(barDockControlBottom);
                barManager.DockControls.Add(barDockControlLeft);
                barManager.DockControls.Add(barDockControl1);
                barManager.Form = this;
                barManager.Items.AddRange(new BarItem[] {
                    btnRefresh,
                    cbRefreshTime,
                    cbProcessListType,
                    btnTerminateProcess,
                    barButtonExport});
                barManager.MainMenu = barMenu;
                barManager.MaxItemId = 6;
                barManager.RepositoryItems.AddRange(new RepositoryItem[] {
                    repositoryRefreshTime,
                    repositoryProcessListType});
                // 
                // barMenu
                // 
                barMenu.BarName = "Main menu";
                barMenu.CanDockStyle = BarCanDockStyle.Top;
                barMenu.DockCol = 0;
                barMenu.DockRow = 0;
                barMenu.DockStyle = BarDockStyle.Top;
                barMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                    new LinkPersistInfo(cbProcessListType),
                    new LinkPersistInfo(btnRefresh),
                    new LinkPersistInfo(cbRefreshTime),
                    new LinkPersistInfo(btnTerminateProcess),
                    new LinkPersistInfo(barButtonExport)});
                barMenu.OptionsBar.AllowQuickCustomization = false;
                barMenu.OptionsBar.DrawDragBorder = false;
                barMenu.OptionsBar.UseWholeRow = true;
                barMenu.Text = "Main menu";
                // 
                // cbProcessListType
                // 
                cbProcessListType.Caption = "List type";
                cbProcessListType.Edit = repositoryProcessListType;
                cbProcessListType.Id = 3;
                cbProcessListType.Name = "cbProcessListType";
                cbProcessListType.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                cbProcessListType.Width = 120;
                cbProcessListType.EditValueChanged += cbProcessListType_EditValueChanged;
                // 
                // repositoryProcessListType
                // 
                repositoryProcessListType.AutoHeight = false;
                repositoryProcessListType.Buttons.AddRange(new EditorButton[] {
                    new EditorButton(ButtonPredefines.Combo)});
                repositoryProcessListType.Items.AddRange(new object[] {
                    "pid",
                    "pid, name",
                    "pid, name, path"});
                repositoryProcessListType.Name = "repositoryProcessListType";
                repositoryProcessListType.TextEditStyle = TextEditStyles.DisableTextEditor;
                // 
                // btnRefresh
                // 
                btnRefresh.Border = BorderStyles.NoBorder;
                btnRefresh.Caption = "Refresh";
                btnRefresh.Glyph = (Image) resources.GetObject("btnRefresh.Glyph");
                btnRefresh.Id = 1;
                btnRefresh.LargeGlyph = (Image) resources.GetObject("btnRefresh.LargeGlyph");
                btnRefresh.Name = "btnRefresh";
                btnRefresh.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                btnRefresh.ItemClick += btnRefresh_ItemClick;
                // 
                // cbRefreshTime
                // 
                cbRefreshTime.Caption = "Refresh every";
                cbRefreshTime.Edit = repositoryRefreshTime;
                cbRefreshTime.Id = 2;
                cbRefreshTime.Name = "cbRefreshTime";
                cbRefreshTime.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                cbRefreshTime.Width = 100;
                // 
                // repositoryRefreshTime
                // 
                repositoryRefreshTime.AutoComplete = false;
                repositoryRefreshTime.AutoHeight = false;
                repositoryRefreshTime.Buttons.AddRange(new EditorButton[] {
                    new EditorButton(ButtonPredefines.Combo)});
                repositoryRefreshTime.Items.AddRange(new object[] {
                    "No refresh",
                    "5 seconds",
                    "10 seconds",
                    "15 seconds",
                    "30 seconds",
                    "1 minute",
                    "2 minutes",
                    "5 minutes"});
                repositoryRefreshTime.Name = "repositoryRefreshTime";
                repositoryRefreshTime.EditValueChanged += repositoryRefreshTime_EditValueChanged;
                // 
                // btnTerminateProcess
                // 
                btnTerminateProcess.Border = BorderStyles.NoBorder;
                btnTerminateProcess.Caption = "Terminate";
                btnTerminateProcess.Glyph = (Image) resources.GetObject("btnTerminateProcess.Glyph");
                btnTerminateProcess.Id = 4;
                btnTerminateProcess.LargeGlyph = (Image) resources.GetObject("btnTerminateProcess.LargeGlyph");
                btnTerminateProcess.Name = "btnTerminateProcess";
                btnTerminateProcess.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                btnTerminateProcess.ItemClick += btnTerminateProcess_ItemClick;
                // 
                // barDockControlTop
                // 
                barDockControlTop.CausesValidation = false;
                barDockControlTop.Dock = DockStyle.Top;
                barDockControlTop.Location = new Point(0, 0);
                barDockControlTop.Size = new Size(800, 31);
                // 
                // barDockControlBottom
                // 
                barDockControlBottom.CausesValidation = false;
                barDockControlBottom.Dock = DockStyle.Bottom;
                barDockControlBottom.Location = new Point(0, 500);
                barDockControlBottom.Size = new Size(800, 0);
                // 
                // barDockControlLeft
                // 
                barDockControlLeft.CausesValidation = false;
                barDockControlLeft.Dock = DockStyle.Left;
                barDockControlLeft.Location = new Point(0, 31);
                barDockControlLeft.Size = new Size(0, 469);
                // 
                // barDockControl1
                // 
                barDockControl1.CausesValidation = false;
                barDockControl1.Dock = DockStyle.Right;
                barDockControl1.Location = new Point(800, 31);
                barDockControl1.Size = new Size(0, 469);
                // 
                // gridProcessList
                // 
                gridProcessList.Dock = DockStyle.Fill;
                gridProcessList.Location = new Point(0, 31);
                gridProcessList.MainView = gridViewProcessList;
                gridProcessList.MenuManager = barManager;
                gridProcessList.Name = "gridProcessList";
                gridProcessList.Size = new Size(800, 469);
                gridProcessList.TabIndex = 4;
                gridProcessList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                    gridViewProcessList});
                // 
                // gridViewProcessList
                // 
                gridViewProcessList.Columns.AddRange(new GridColumn[] {
                    gridColumnStationName,
                    gridColumnName,
                    gridColumnDescription,
                    gridColumnMemory,
                    gridColumnUser,
                    gridColumnPid,
                    gridColumnWindowText,
                    gridColumnCurrent,
                    gridColumnCpuUsage});
                styleFormatCondition1.Appearance.FontStyleDelta = FontStyle.Bold;
                styleFormatCondition1.Appearance.Options.UseFont = true;
                styleFormatCondition1.ApplyToRow = true;
                styleFormatCondition1.Column = gridColumnCurrent;
                styleFormatCondition1.Condition = FormatConditionEnum.Expression;
                styleFormatCondition1.Expression = "[current] = 1";
                styleFormatCondition1.Value1 = "1";
                gridViewProcessList.FormatConditions.AddRange(new StyleFormatCondition[] {
                    styleFormatCondition1});
                gridViewProcessList.GridControl = gridProcessList;
                gridViewProcessList.Name = "gridViewProcessList";
                gridViewProcessList.OptionsBehavior.Editable = false;
                gridViewProcessList.OptionsSelection.MultiSelect = true;
                gridViewProcessList.OptionsView.ShowGroupPanel = false;
                gridViewProcessList.SortInfo.AddRange(new GridColumnSortInfo[] {
                    new GridColumnSortInfo(gridColumnName, DevExpress.Data.ColumnSortOrder.Ascending)});
                // 
                // gridColumnStationName
                // 
                gridColumnStationName.Caption = "Station";
                gridColumnStationName.FieldName = "Station.Name";
                gridColumnStationName.Name = "gridColumnStationName";
                gridColumnStationName.Visible = true;
                gridColumnStationName.VisibleIndex = 0;
                // 
                // gridColumnName
                // 
                gridColumnName.Caption = "Name";
                gridColumnName.FieldName = "name";
                gridColumnName.Name = "gridColumnName";
                gridColumnName.Visible = true;
                gridColumnName.VisibleIndex = 1;
                // 
                // gridColumnDescription
                // 
                gridColumnDescription.Caption = "Description";
                gridColumnDescription.FieldName = "desc";
                gridColumnDescription.Name = "gridColumnDescription";
                gridColumnDescription.Visible = true;
                gridColumnDescription.VisibleIndex = 2;
                // 
                // gridColumnMemory
                // 
                gridColumnMemory.Caption = "Memory";
                gridColumnMemory.FieldName = "mem";
                gridColumnMemory.Name = "gridColumnMemory";
                gridColumnMemory.Visible = true;
                gridColumnMemory.VisibleIndex = 3;
                // 
                // gridColumnUser
                // 
                gridColumnUser.Caption = "User";
                gridColumnUser.FieldName = "user";
                gridColumnUser.Name = "gridColumnUser";
                gridColumnUser.Visible = true;
                gridColumnUser.VisibleIndex = 4;
                // 
                // gridColumnPid
                // 
                gridColumnPid.Caption = "PID";
                gridColumnPid.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                gridColumnPid.FieldName = "pid";
                gridColumnPid.Name = "gridColumnPid";
                gridColumnPid.Visible = true;
                gridColumnPid.VisibleIndex = 5;
                // 
                // gridColumnWindowText
                // 
                gridColumnWindowText.Caption = "Window text";
                gridColumnWindowText.FieldName = "WindowText";
                gridColumnWindowText.Name = "gridColumnWindowText";
                gridColumnWindowText.Visible = true;
                gridColumnWindowText.VisibleIndex = 6;
                // 
                // gridColumnCpuUsage
                // 
                gridColumnCpuUsage.Caption = "CPU";
                gridColumnCpuUsage.DisplayFormat.FormatString = "n2";
                gridColumnCpuUsage.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
                gridColumnCpuUsage.FieldName = "cpuusage";
                gridColumnCpuUsage.Name = "gridColumnCpuUsage";
                gridColumnCpuUsage.Visible = true;
                gridColumnCpuUsage.VisibleIndex = 7;
                // 
                // barButtonExport
                // 
                barButtonExport.Caption = "Export";
                barButtonExport.Glyph = Properties.Resources.ExportToExcel;
                barButtonExport.Id = 5;
                barButtonExport.Name = "barButtonExport";
                barButtonExport.PaintStyle = BarItemPaintStyle.CaptionGlyph;
                barButtonExport.ItemClick += barButtonExport_ItemClick;
                // 
                // ProcessesView
                // 
                AutoScaleDimensions = new SizeF(6F, 13F);
                AutoScaleMode = AutoScaleMode.Font;
                Controls.Add(gridProcessList);
                Controls.Add(barDockControlRight);
                Controls.Add(barDockControlLeft);
                Controls.Add(barDockControl1);
                Controls.Add(barDockControlBottom);
                Controls.Add(barDockControlTop);
                Name = "ProcessesView";
                Size = new Size(800, 500);
                ((ISupportInitialize) barManager).EndInit();
                ((ISupportInitialize) repositoryProcessListType).EndInit();
                ((ISupportInitialize) repositoryRefreshTime).EndInit();
                ((ISupportInitialize) gridProcessList).EndInit();
                ((ISupportInitialize) gridViewProcessList).EndInit();
                ResumeLayout(false);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, resources, styleFormatCondition1);
                throw;
            }
        }

        #region Private classes

        /// <summary>
        /// Shape of a reply as read by ServiceStack's FromJson in ResponseReceived; the reply's
        /// list of rows fills the ProcessList property.
        /// </summary>
        private class GetProcessListResponse
        {
            private List<ProcessInfo> _processList;

            #region Accessors

            public List<ProcessInfo> ProcessList
            {
                get
                {
                    try
                    {
                        return _processList;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _processList = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            #endregion
        }

        /// <summary>
        /// One grid row and one element of a reply. The lower-case property names match the grid's
        /// FieldName values; Station does not come from the reply but is assigned in
        /// ResponseReceived when the row is first added.
        /// </summary>
        private class ProcessInfo
        {
            private float _cpuusage;
            private int _current;
            private string _desc;
            private string _filename;
            private int _flags;
            private int _hung;
            private string _mem;
            private string _name;
            private int _pid;
            private StationItem _station;
            private string _user;
            private string _windowText;

            #region Accessors

            /// <summary>
            /// Shown with two decimals by the CPU column.
            /// </summary>
            public float cpuusage
            {
                get
                {
                    try
                    {
                        return _cpuusage;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _cpuusage = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            /// <summary>
            /// A value of 1 bolds the whole row through the grid's format condition.
            /// </summary>
            public int current
            {
                get
                {
                    try
                    {
                        return _current;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _current = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            public string desc
            {
                get
                {
                    try
                    {
                        return _desc;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _desc = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            public string filename
            {
                get
                {
                    try
                    {
                        return _filename;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _filename = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            public int flags
            {
                get
                {
                    try
                    {
                        return _flags;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _flags = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            public int hung
            {
                get
                {
                    try
                    {
                        return _hung;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _hung = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            public string mem
            {
                get
                {
                    try
                    {
                        return _mem;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _mem = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            public string name
            {
                get
                {
                    try
                    {
                        return _name;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _name = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            /// <summary>
            /// Together with the station key, identifies a row when replies are merged, and is what
            /// a kill request sends.
            /// </summary>
            public int pid
            {
                get
                {
                    try
                    {
                        return _pid;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _pid = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            /// <summary>
            /// Set once when the row is added; updates in ResponseReceived leave it alone, and
            /// Terminate sends kills to it.
            /// </summary>
            public StationItem Station
            {
                get
                {
                    try
                    {
                        return _station;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _station = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            public string user
            {
                get
                {
                    try
                    {
                        return _user;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _user = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            public string WindowText
            {
                get
                {
                    try
                    {
                        return _windowText;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        _windowText = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Error(ex, this, value);
                        throw;
                    }
                }
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Callback for a list reply. The station key is freed first, whatever the cookie, so the
        /// next GetProcessList can ask that station again; replies for another cookie are then
        /// dropped, and the rest are merged into the station's rows by pid.
        /// </summary>
        private void ResponseReceived(StationItem stationItem, string response, object cookie)
        {
            try
            {
                _stationInProgress.Remove(stationItem.GetKey());

                if (!Equals(cookie, ViewCookie))
                    return;

                var processListResponse = response.FromJson<GetProcessListResponse>();

                // A reply that parses to null empties this station's rows and ends the merge.
                if (processListResponse == null)
                {
                    // Rows are gathered with ToList before removal so the BindingList is not
                    // changed while it is being enumerated.
                    foreach (ProcessInfo process in
                        _processList.Where(x => IPAddress.AreEqual(x.Station.GetKey(), stationItem.GetKey())).ToList())
                        _processList.Remove(process);
                    gridViewProcessList.RefreshData();
                    return;
                }

                // Removes this station's rows whose pid is absent from the reply. Example: rows
                // with pids 4 and 8 and a reply with 8 and 12: 4 is removed here, 8 is updated
                // below and 12 is added below.
                foreach (ProcessInfo process in
                    _processList.Where(x => IPAddress.AreEqual(x.Station.GetKey(), stationItem.GetKey()))
                        .Where(
                            x =>
                                !processListResponse.ProcessList.Any(
                                    y => y.pid == x.pid)).ToList())
                    _processList.Remove(process);

                // Matches by station key and pid, then copies fields onto the existing object
                // rather than replacing it, so the row keeps its place and its Station; pid and
                // Station are never overwritten.
                foreach (ProcessInfo process in processListResponse.ProcessList)
                {
                    ProcessInfo matchingProcessInfo =
                        _processList.FirstOrDefault(
                            x => IPAddress.AreEqual(x.Station.GetKey(), stationItem.GetKey()) && x.pid == process.pid);

                    if (matchingProcessInfo == null)
                    {
                        process.Station = stationItem;
                        _processList.Add(process);
                    }
                    else
                    {
                        matchingProcessInfo.cpuusage = process.cpuusage;
                        matchingProcessInfo.current = process.current;
                        matchingProcessInfo.desc = process.desc;
                        matchingProcessInfo.filename = process.filename;
                        matchingProcessInfo.mem = process.mem;
                        matchingProcessInfo.name = process.name;
                        matchingProcessInfo.user = process.user;
                        matchingProcessInfo.WindowText = process.WindowText;
                        matchingProcessInfo.flags = process.flags;
                        matchingProcessInfo.hung = process.hung;
                    }
                }

                // ProcessInfo raises no change notifications, so edits to existing rows reach the
                // grid only through this refresh.
                gridViewProcessList.RefreshData();
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, stationItem, response, cookie);
                throw;
            }
        }

        /// <summary>
        /// Callback for a message instead of a list. It frees the station key and drops other
        /// cookies in the same order as ResponseReceived; when ServerRestarted is true for the
        /// message, all of that station's rows are removed, and any other message changes nothing.
        /// </summary>
        private void MessageReceived(StationItem stationItem, string message, object cookie)
        {
            try
            {
                _stationInProgress.Remove(stationItem.GetKey());

                if (!Equals(cookie, ViewCookie))
                    return;

                if (ServerRestarted(message))
                {
                    foreach (ProcessInfo process in
                        _processList.Where(x => IPAddress.AreEqual(x.Station.GetKey(), stationItem.GetKey())).ToList())
                        _processList.Remove(process);
                }
            }
            catch (Exception ex)
            {
                ExceptionLogger.Error(ex, this, stationItem, message, cookie);
                throw;
            }
        }

        #endregion
    }
}
