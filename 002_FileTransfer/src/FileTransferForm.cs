/*
 * Sets up a form that gathers stations, files and a target for upload transfers, and tracks each
 * transfer in a row object. The constructor binds the file list and the station list to their
 * grids, fills the target combo box from a dictionary of resource strings, and sets the tab
 * control from configuration values. The station button passes the same parameters object that
 * backs the stations grid to the window service. TransferItem pairs one station with an
 * UploadTransfer and holds that station's progress, speed, log, error and status values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;
using QuaroNor.Console;
using QuaroNor.Console.Forms.Params;

namespace FileTransfer
{
    public partial class FileTransferForm : BaseForm
    {
        public FileTransferForm(IWindowService windowService, ApiSession session, StationItemList stations)
        {
            // The window service and the session's API URL are stored before InitializeComponent
            // runs. basePath keeps the URL string as it is at this moment, so a later change to
            // session.ApiUrl does not reach it.
            this.windowService = windowService;
            this.basePath = session.ApiUrl;
            this.InitializeComponent();
            this.fileList = new List<string>();
            // The transfers list starts empty and holds one TransferItem per entry. A BindingList
            // raises change notifications when items are added or removed.
            this.transfers = new BindingList<FileTransferForm.TransferItem>();
            // The grid is bound to the same List instance that fileList refers to, so paths must
            // be added through fileList. A plain List<T> raises no list-change notifications, so
            // the grid is not told of additions by itself.
            this.filesGrid.DataSource = this.fileList;
            this.stationParams = new FormStationSelectorParams();
            // AddRange copies the station references into the parameters' SelectedStations list,
            // so the StationItemList passed in is not altered. The grid then binds to
            // SelectedStations, the list the station button later hands to the selector.
            this.stationParams.SelectedStations.AddRange(stations.Items);
            this.stationsGrid.DataSource = this.stationParams.SelectedStations;
            // Dictionary.Add throws ArgumentException if two of the key lookups below return the
            // same text, and the constructor then fails. Both keys and values come from resource
            // ids, so their texts are not fixed in this code.
            this.targetOptions = new Dictionary<string, string>();
            this.targetOptions.Add(ResourceLookup.GetString(11130), ResourceLookup.GetString(11157));
            this.targetOptions.Add(ResourceLookup.GetString(11216), ResourceLookup.GetString(11247));
            this.targetOptions.Add(ResourceLookup.GetString(11322), ResourceLookup.GetString(11351));
            this.targetOptions.Add(ResourceLookup.GetString(11424), ResourceLookup.GetString(11443));
            this.targetOptions.Add(ResourceLookup.GetString(11474), ResourceLookup.GetString(11493));
            // Only the values are shown in the combo box, in the dictionary's enumeration order.
            // The keys stay in targetOptions alone.
            foreach (KeyValuePair<string, string> entry in this.targetOptions)
            {
                this.targetComboBox.Properties.Items.Add(entry.Value);
            }
            // Both combo boxes are registered with the base form's PendingItems only after the
            // target items have been filled in.
            this.PendingItems.Add(this.targetComboBox);
            this.PendingItems.Add(this.optionComboBox);
            // Header visibility and the starting page both come from ConfigValues. Casting an int
            // to DefaultBoolean never throws, even for a value that names no member, and
            // SelectedTabPageIndex takes the raw int as it is.
            this.tabControl.ShowTabHeader = (DefaultBoolean)ConfigValues.GetInt(3380);
            this.tabControl.SelectedTabPageIndex = ConfigValues.GetInt(3384);
        }

        /// <summary>
        /// Components are disposed only when disposing is true, while BaseDispose runs in both
        /// cases. Exceptions are logged with the flag and rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (this.components != null)
                    {
                        this.components.Dispose();
                    }
                }
                this.BaseDispose(disposing);
            }
            catch (Exception ex)
            {
                ExceptionLogger.Log(ex, this, disposing);
                throw;
            }
        }

        /// <summary>
        /// The station button opens the station selector over the stations of this transfer.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            // stationParams is the object whose SelectedStations list backs stationsGrid, so any
            // change the selector makes to that list is made to the list the grid displays.
            this.windowService.IsFormOpen<StationSelectorForm, FormStationSelectorParams>(this.stationParams);
        }

        /// <summary>
        /// Because the field is static, one counter is shared by every FileTransferForm instance
        /// rather than kept per form.
        /// </summary>
        private static int instanceCounter;

        /// <summary>
        /// The dictionary is filled once in the constructor. readonly fixes the reference, not the
        /// contents.
        /// </summary>
        private readonly Dictionary<string, string> targetOptions;

        private readonly List<string> fileList;

        private readonly IWindowService windowService;

        /// <summary>
        /// This holds the session's ApiUrl as captured at construction.
        /// </summary>
        private readonly string basePath;

        private readonly BindingList<FileTransferForm.TransferItem> transfers;

        /// <summary>
        /// isCancelled and isRunning both start false, the default for bool fields.
        /// </summary>
        private bool isCancelled;

        /// <summary>
        /// A uint starts at zero and cannot go negative. In the default unchecked context,
        /// incrementing past uint.MaxValue wraps back to zero.
        /// </summary>
        private uint transferCounter;

        /// <summary>
        /// Unlike the other collaborators, this field is not readonly, so the reference can be
        /// replaced. stationsGrid stays bound to the SelectedStations list of the object assigned
        /// in the constructor.
        /// </summary>
        private FormStationSelectorParams stationParams;

        private bool isRunning;

        private IContainer components;

        private OpenFileDialog openFileDialog;

        private FolderBrowserDialog folderBrowserDialog;

        private XtraTabControl tabControl;

        private XtraTabPage tabPage1;

        private XtraTabPage tabPage2;

        private DevExpress.XtraEditors.SimpleButton simpleButton1;

        private DevExpress.XtraEditors.GroupControl groupControl1;

        private DevExpress.XtraGrid.GridControl stationsGrid;

        private CardView cardView1;

        private GridColumn gridColumn1;

        private Panel panel1;

        private DevExpress.XtraEditors.SimpleButton simpleButton2;

        private DevExpress.XtraEditors.GroupControl groupControl2;

        private DevExpress.XtraEditors.ComboBoxEdit targetComboBox;

        private DevExpress.XtraEditors.GroupControl groupControl3;

        private DevExpress.XtraGrid.GridControl filesGrid;

        private GridView filesView;

        private GridColumn gridColumn2;

        private Panel panel2;

        private DevExpress.XtraEditors.SimpleButton simpleButton3;

        private DevExpress.XtraEditors.SimpleButton simpleButton4;

        private DevExpress.XtraEditors.SimpleButton simpleButton5;

        private DevExpress.XtraGrid.GridControl transfersGrid;

        private GridView transfersView;

        private GridColumn gridColumn3;

        private GridColumn gridColumn4;

        private GridColumn gridColumn5;

        private RepositoryItemProgressBar progressBarRepository;

        private GridColumn gridColumn6;

        private GridColumn gridColumn7;

        private GridView logView;

        private GridColumn gridColumn8;

        private DevExpress.XtraEditors.LabelControl labelControl1;

        private DevExpress.XtraEditors.ComboBoxEdit optionComboBox;

        private DevExpress.XtraEditors.LabelControl labelControl2;

        private DevExpress.XtraEditors.SimpleButton simpleButton6;

        /// <summary>
        /// Holds one row of transfer state for a single station. Each property below wraps a
        /// private field in try/catch. A getter failure goes to ExceptionLogger.Capture with the
        /// item, and a setter failure goes to ExceptionLogger.Log with the item and the new value.
        /// Both rethrow with throw; so the caller still gets the original exception and stack
        /// trace.
        /// </summary>
        internal class TransferItem
        {
            /// <summary>
            /// station must not be null, because its Id, Dto and IsOnline are read here. targetPath
            /// and sourcePath arrive in that order, but they are passed to UploadTransfer as
            /// sourcePath, targetPath.
            /// </summary>
            public TransferItem(StationItem station, List<string> files, string targetPath, string sourcePath, object userState)
            {
                this.StationItem = station;
                // If the UploadTransfer constructor throws, the exception leaves this constructor
                // and no TransferItem reference is returned, even though StationItem was already
                // set.
                this.FilesWriter = new UploadTransfer(station.Id, sourcePath, targetPath, files, userState, station.Dto);
                // Log and ErrorText start empty rather than null, so code can append to or display
                // them without a null check.
                this.Log = new List<string>();
                this.ErrorText = string.Empty;
                // The initial status is a ConfigValues integer cast to TransferStatus, with a
                // different id chosen when the station is offline. The cast relies on the enum's
                // implicit numbering, Waiting = 0 through Cancelled = 4, so reordering the members
                // changes which status each configured number means.
                this.Status = (TransferStatus)(!station.IsOnline ? ConfigValues.GetInt(21708) : ConfigValues.GetInt(21704));
            }

            /// <summary>
            /// AllFilesSize and BytesTransfered are int, so byte counts are bounded by
            /// int.MaxValue, which is 2,147,483,647 bytes (about 2 GiB).
            /// </summary>
            public int AllFilesSize
            {
                get
                {
                    try
                    {
                        return this.allFilesSize;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.allFilesSize = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            /// <summary>
            /// Speed and remaining time are stored as ready-made strings. Nothing in this class
            /// formats or parses them.
            /// </summary>
            public string BytesPerSecAsString
            {
                get
                {
                    try
                    {
                        return this.bytesPerSecAsString;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.bytesPerSecAsString = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            public int BytesTransfered
            {
                get
                {
                    try
                    {
                        return this.bytesTransfered;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.bytesTransfered = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            public string ErrorText
            {
                get
                {
                    try
                    {
                        return this.errorText;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.errorText = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            /// <summary>
            /// The setter only assigns. Replacing FilesWriter drops the item's reference to the
            /// UploadTransfer built in the constructor, and nothing here disposes or stops that old
            /// instance.
            /// </summary>
            public UploadTransfer FilesWriter
            {
                get
                {
                    try
                    {
                        return this.filesWriter;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.filesWriter = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            /// <summary>
            /// The setter replaces the whole list, so code still holding the old list keeps writing
            /// to an object the item no longer exposes.
            /// </summary>
            public List<string> Log
            {
                get
                {
                    try
                    {
                        return this.log;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.log = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            /// <summary>
            /// The setter does no range check, so any float is stored as given, including negatives
            /// and NaN.
            /// </summary>
            public float Progress
            {
                get
                {
                    try
                    {
                        return this.progress;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.progress = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            public string SecRemainAsString
            {
                get
                {
                    try
                    {
                        return this.secRemainAsString;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.secRemainAsString = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            public StationItem StationItem
            {
                get
                {
                    try
                    {
                        return this.stationItem;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.stationItem = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            /// <summary>
            /// Status accepts any TransferStatus value without checking, including an integer cast
            /// that falls outside the five defined members.
            /// </summary>
            public FileTransferForm.TransferItem.TransferStatus Status
            {
                get
                {
                    try
                    {
                        return this.status;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Capture(ex, this);
                        throw;
                    }
                }
                set
                {
                    try
                    {
                        this.status = value;
                    }
                    catch (Exception ex)
                    {
                        ExceptionLogger.Log(ex, this, value);
                        throw;
                    }
                }
            }

            private int allFilesSize;

            private string bytesPerSecAsString;

            private int bytesTransfered;

            private string errorText;

            private UploadTransfer filesWriter;

            private List<string> log;

            private float progress;

            private string secRemainAsString;

            private StationItem stationItem;

            private FileTransferForm.TransferItem.TransferStatus status;

            /// <summary>
            /// Members take implicit values 0 to 4 in declaration order, and the constructor's cast
            /// depends on those values.
            /// </summary>
            public enum TransferStatus
            {
                Waiting,
                Running,
                Completed,
                Failed,
                Cancelled
            }
        }
    }
}
