/*
 * Describes a workspace: its hosting control, active flag, title and kind.
 */
namespace FileTransfer {
    using System.Windows.Forms;

    public interface IWorkspace {
        Control WorkspaceControl { get; }

        bool IsActive { get; }

        string Title { get; }

        WorkspaceKind WorkspaceType { get; }
    }
}
