using System.Windows.Forms;

namespace FileTransfer
{
    /// <summary>
    /// The remote-desktop view of one station.
    /// </summary>
    public class VncViewer : UserControl
    {
        public enum ViewerState
        {
            Normal
        }

        public void StartViewing()
        {
        }
    }
}
