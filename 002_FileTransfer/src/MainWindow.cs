/*
 * MainWindow opens one tabbed VNC viewer document per station and points each viewer at that
 * station's host, using a single port read from the ini file. The stretch mode is also read from
 * the ini file and falls back to aspect mode if the read throws. Each time the form is made
 * visible, it activates the first tab (when there is more than one) and starts viewing on every
 * document. Selecting a tab resets the shared viewer state to Normal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using ViewerX;

namespace FileTransfer
{
	public partial class MainWindow : BaseForm
	{
		#region Private variables

		private readonly ApiSession _apiSession;

		/// <summary>
		/// Starts at Normal and is reset to Normal whenever a tab is selected.
		/// </summary>
		private VncViewer.ViewerState _viewerState;

		private System.Drawing.Rectangle _lastSizeAndPosition = default(Rectangle);

		private ScreenStretchMode _defaultStretchMode;

		#endregion

		#region Controls

		private System.ComponentModel.IContainer components;
		private DocumentHost documentHost1;
		private DocumentManager documentManager1;
		private TabbedView tabbedView1;
		private BarDockControl barDockControlTop;
		private BarDockControl barDockControlBottom;
		private BarDockControl barDockControlLeft;
		private BarDockControl barDockControlRight;
		private BarManager barManager1;
		private Bar bar1;
		private BarButtonItem barButtonItem1;
		private BarButtonItem barButtonItem2;
		private BarButtonItem barButtonItem3;
		private BarButtonItem barButtonItem4;
		private BarButtonItem barButtonItem5;
		private BarButtonItem barButtonItem6;
		private System.Windows.Forms.Timer timer1;
		private BarButtonItem barButtonItem7;
		private BarButtonItem barButtonItem8;
		private BarButtonItem barButtonItem9;
		private PopupMenu popupMenu1;
		private BarButtonItem barButtonItem10;
		private PopupMenu popupMenu2;
		private BarCheckItem barCheckItem1;
		private BarCheckItem barCheckItem2;
		private BarCheckItem barCheckItem3;
		private BarCheckItem barCheckItem4;
		private BarCheckItem barCheckItem5;
		private BarCheckItem barCheckItem6;

		#endregion

		/// <summary>
		/// The port of the stations' VNC servers, unless the ini file gives another.
		/// </summary>
		private const int DefaultVncPort = 5900;

		public MainWindow(ApiSession apiSession, ClientSettings iniSettings, StationItemList stations)
		{
			InitializeComponent();

			_apiSession = apiSession;
			this.documentHost1.TabSelected += new DocumentHost.TabSelectedHandler(documentHost1_TabSelected);
			_viewerState = VncViewer.ViewerState.Normal;

			// Get actual stretch mode
			try
			{
				// Both settings are read from an ini section named after this class, so the
				// stretch mode is stored there as an integer.
				_defaultStretchMode =
						(ScreenStretchMode)iniSettings.AppIniFile.GetSetting(GetType().Name, "StretchMode", (int)ScreenStretchMode.SSM_ASPECT);
			}
			catch (Exception) // Brute force for default stretch mode
			{
				_defaultStretchMode = ScreenStretchMode.SSM_ASPECT;
			}

			// One document per station, its viewer pointed at the station's host.
			int vncPort = iniSettings.AppIniFile.GetSetting(GetType().Name, "VncPort", DefaultVncPort);
			foreach (StationItem station in stations)
			{
				VncDockPanel panel = new VncDockPanel { Text = station.Name };
				panel.VncControl.Host = station.Dto.IpAddr.Split(':')[0];
				panel.VncControl.Port = vncPort;
				this.tabbedView1.AddDocument(panel);
			}

			PendingItems.Add(this);
		}

		protected override void SetVisibleCore(bool value)
		{
			base.SetVisibleCore(value);

			if (value == true)
			{
				// With a single document, that tab is already the only one, so no activation is
				// needed. Documents[0] is the first station in list order.
				if (this.tabbedView1.Documents.Count > 1)
					this.tabbedView1.ActivateDocument(this.tabbedView1.Documents[0].Control);

				// The cast holds because the constructor adds only VncDockPanel documents. This
				// runs on every show, not just the first.
				foreach (BaseDocument documentViewer in this.tabbedView1.Documents)
				{
					((VncDockPanel)documentViewer.Control).VncControl.StartViewing();
				}
			}
		}

		/// <summary>
		/// Another station's tab shows its viewer in the normal state.
		/// </summary>
		private void documentHost1_TabSelected(object sender, EventArgs e)
		{
			_viewerState = VncViewer.ViewerState.Normal;
		}

		#region Dispose

		/// <summary>
		///     Resource zasobów - wywoływane przy usuwaniu controlki
		/// </summary>
		/// <param name="disposing">
		///     Określa czy metoda jest wywoływana przez GC czy ręcznie
		/// </param>
		protected override void Dispose(bool disposing)
		{
			// The designer components are released only on explicit disposal, not on the finalizer
			// path.
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
