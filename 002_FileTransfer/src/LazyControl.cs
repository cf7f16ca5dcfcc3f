/*
 * Implements a workspace whose control is built through the window service on the first read of
 * WorkspaceControl and then cached. IsActive reports whether that has happened, and the title is
 * simply the name of T.
 */
namespace FileTransfer
{
    /// <summary>
    /// Defers creating a control of type T until WorkspaceControl is first read.
    /// </summary>
    public class LazyControl<T> : IWorkspace where T : System.Windows.Forms.Control
    {
        private readonly IWindowService windowService;

        private System.Windows.Forms.Control control;

        private WorkspaceKind workspaceType;

        public LazyControl(IWindowService windowService, WorkspaceKind workspaceType)
        {
            this.control = null;
            this.windowService = windowService;
            this.WorkspaceType = workspaceType;
        }

        public System.Windows.Forms.Control WorkspaceControl
        {
            get
            {
                // Later reads return the cached instance; if GetControl returned null, the next
                // read would ask again.
                if (this.control == null)
                {
                    this.control = this.windowService.GetControl<T>();
                }
                return this.control;
            }
        }

        /// <summary>
        /// Reading IsActive never creates the control.
        /// </summary>
        public bool IsActive { get { return this.control != null; } }

        public string Title
        {
            get
            {
                // For T of Panel the title is "Panel".
                return typeof(T).Name;
            }
        }

        public WorkspaceKind WorkspaceType
        {
            get
            {
                return this.workspaceType;
            }
            private set
            {
                this.workspaceType = value;
            }
        }
    }
}
