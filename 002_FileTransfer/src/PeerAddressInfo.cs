/*
 * Carries a station with its IP address list, a direct-address string and a peer address, all set
 * once through private setters; IsPeerAddressMissing reports whether the peer address is blank.
 */
using System.Collections.Generic;
using QuaroNor.Dto;

namespace FileTransfer {
    public class PeerAddressInfo : StationMessageBase {
        private string _directAddresses;
        private List<string> _ipAddresses;
        private string _peerAddress;

        public PeerAddressInfo(QuaroNor.Dto.StationDto station, List<string> ipAddresses, string directAddresses, string peerAddress) : base(station) {
            // The list is stored by reference, so later changes made by the caller show through
            // IpAddresses.
            IpAddresses = ipAddresses;
            DirectAddresses = directAddresses;
            PeerAddress = peerAddress;
        }

        public string DirectAddresses {
            get => _directAddresses;
            private set => _directAddresses = value;
        }

        public List<string> IpAddresses {
            get => _ipAddresses;
            private set => _ipAddresses = value;
        }

        public bool IsPeerAddressMissing {
            get => PeerAddress.IsBlank();
        }

        public string PeerAddress {
            get => _peerAddress;
            private set => _peerAddress = value;
        }
    }
}
