/*
 * Holds client settings and a window service in private static fields.
 */
namespace FileTransfer {
    public static class SharedState {
        private static ClientSettings settings;
        private static IWindowService windowService;
    }
}
