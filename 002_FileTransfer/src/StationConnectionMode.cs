/*
 * Carries a station plus a direct-connection flag fixed at construction; unlike
 * DirectConnectionRequest it holds no transfer session.
 */
using QuaroNor.Dto;

namespace FileTransfer {
    public class StationConnectionMode : StationMessageBase {
        private readonly bool _isDirectConnection;

        public StationConnectionMode(QuaroNor.Dto.StationDto station, bool isDirectConnection) : base(station) {
            _isDirectConnection = isDirectConnection;
        }

        public bool IsDirectConnection {
            get => _isDirectConnection;
        }
    }
}
