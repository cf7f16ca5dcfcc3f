/*
 * A DevExpress dock panel filled by a VncViewer control. The parameterless constructor docks it on
 * the left, with a vertical scrollbar, under DockManagerFactory.Manager.
 */
using DevExpress.XtraBars.Docking;

namespace FileTransfer
{
  public class VncDockPanel : DockPanelBase
  {
    public VncDockPanel()
      : this( true, DockingStyle.Left, DockManagerFactory.Manager )
    {
    }

    public VncDockPanel( bool useVertScrollbar, DockingStyle style, DevExpress.XtraBars.Docking.DockManager dockManager )
      : base( useVertScrollbar, style, dockManager )
    {
      // Dock Fill makes the viewer take up the panel's whole client area.
      VncControl = new VncViewer { Dock = System.Windows.Forms.DockStyle.Fill };
      Controls.Add( VncControl );
    }

    public VncViewer VncControl { get; private set; }
  }
}
