/*
 * Distinguishes two workspace kinds; Default is zero, the enum's default value.
 */
namespace FileTransfer {
    public enum WorkspaceKind {
        Default = 0,
        Alternate = 1
    }
}
