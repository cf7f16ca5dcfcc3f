/*
 * Pairs a station with a TransferSession and a direct-connection flag, both fixed at construction
 * and exposed read-only.
 */
namespace FileTransfer {
    public class DirectConnectionRequest : StationMessageBase {
        private readonly bool _isDirectConnection;
        /// <summary>
        /// Only the reference is kept and handed out; this class calls nothing on the session.
        /// </summary>
        private readonly TransferSession _rpcClient;

        public DirectConnectionRequest(QuaroNor.Dto.StationDto station, TransferSession rpcClient, bool isDirectConnection) : base(station) {
            _rpcClient = rpcClient;
            _isDirectConnection = isDirectConnection;
        }

        public bool IsDirectConnection {
            get => _isDirectConnection;
        }

        public TransferSession RpcClient {
            get => _rpcClient;
        }
    }
}
