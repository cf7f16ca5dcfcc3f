/*
 * Holds one mutable flag telling whether a connection is up, with its starting value set by the
 * constructor.
 */
namespace FileTransfer {
    public class ConnectionState {
        private bool _isConnected;

        public ConnectionState(bool isConnected) {
            IsConnected = isConnected;
        }

        public bool IsConnected {
            get => _isConnected;
            set => _isConnected = value;
        }
    }
}
