using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using FileTransfer;
using QuaroNor.Console.Forms.Controllers;
using QuaroNor.Dto;
using QuaroNor.Dto.Consts;

namespace QuaroNor.Console.Forms.Views
{
    /// <summary>
    /// A view of the main window's workspace, working on the stations of the station list.
    /// </summary>
    public class ConsoleViewBase : UserControl
    {
        /// <summary>
        /// The message an agent answers with after it was restarted.
        /// </summary>
        private const string ServerRestartedMessage = "RESTARTED";

        protected readonly List<StationItem> _stationItemList;

        public ConsoleViewBase(ClientSettings appConfiguration, ApiSession consoleApi, StationItemList stationItemList)
        {
            ConsoleApi = consoleApi;
            Controller = new ViewController(consoleApi);
            ViewCookie = new object();
            _stationItemList = stationItemList.Items.Where(item => item.Dto != null).ToList();
        }

        public ApiSession ConsoleApi { get; private set; }

        public ViewController Controller { get; private set; }

        public bool IsViewActivated { get; private set; }

        /// <summary>
        /// Travels with each request, so that answers to a request of an earlier view state can be
        /// told apart.
        /// </summary>
        public object ViewCookie { get; private set; }

        /// <summary>
        /// The host shows the view: it works on the given stations from now on.
        /// </summary>
        public void Activate(StationItemList stations)
        {
            _stationItemList.Clear();
            _stationItemList.AddRange(stations.Items.Where(item => item.Dto != null));
            IsViewActivated = true;
            ViewActivate();
        }

        /// <summary>
        /// The host hides the view.
        /// </summary>
        public void Deactivate()
        {
            IsViewActivated = false;
            ViewDeactivate();
        }

        /// <summary>
        /// The host asks for the view's data again.
        /// </summary>
        public void RefreshView()
        {
            ViewRefresh();
        }

        /// <summary>
        /// The host placed the view: it takes up its saved choices.
        /// </summary>
        public void RestoreState()
        {
            AfterRestoreState();
        }

        protected virtual void AfterRestoreState()
        {
        }

        protected virtual void ViewActivate()
        {
        }

        protected virtual void ViewDeactivate()
        {
        }

        protected virtual void ViewRefresh()
        {
        }

        /// <summary>
        /// A toolbar combo box offers only its own items: its text cannot be typed.
        /// </summary>
        protected void InitializeToolbarComboBox(BarEditItem item)
        {
            ((RepositoryItemComboBox)item.Edit).TextEditStyle = TextEditStyles.DisableTextEditor;
        }

        protected bool ServerRestarted(string message)
        {
            return message == ServerRestartedMessage;
        }

        protected void SetTaskMessage()
        {
            SetTaskMessage(string.Empty);
        }

        /// <summary>
        /// The view's text tells what it is busy with; the host shows it.
        /// </summary>
        protected void SetTaskMessage(string message)
        {
            Text = message;
        }
    }
}

namespace QuaroNor.Console.Forms.Controllers
{
    /// <summary>
    /// Groups of view operations that the signed-in user's role must allow.
    /// </summary>
    public enum FormPackages
    {
        ProcManKill
    }

    public class ViewController
    {
        private readonly ApiSession _session;

        public ViewController(ApiSession session)
        {
            _session = session;
        }

        /// <summary>
        /// The role allows the package's remote permission (for ProcManKill, the only package: to
        /// terminate processes), unless its value is "never".
        /// </summary>
        public bool HasPackage(FormPackages package)
        {
            RoleDto role = _session.CurrentUserRole;
            PermissionDto permission = role == null || role.Permission == null ? null
                : role.Permission.FirstOrDefault(p => p.Name == Permissions.RemoteTerminateProcess);
            return permission != null && permission.Value != RemotePermissionValueNames.RemoteControlNever;
        }
    }
}

namespace QuaroNor.Console.Properties
{
    public static class Resources
    {
        /// <summary>
        /// The art is not shipped: a blank glyph stands in its place.
        /// </summary>
        public static Image ExportToExcel
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
