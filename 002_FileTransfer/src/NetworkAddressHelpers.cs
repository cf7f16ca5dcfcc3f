/*
 * A static class that declares no members and cannot be instantiated.
 */
namespace FileTransfer {
    public static class NetworkAddressHelpers {
    }
}
