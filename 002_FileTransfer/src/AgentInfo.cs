/*
 * Carries a station together with the agent version and the Windows OS name, domain and user, as a
 * message built on StationMessageBase.
 */
using QuaroNor.Dto;

namespace FileTransfer {
    public class AgentInfo : StationMessageBase {
        private string _agentVersion;
        private string _windowsDomain;
        private string _windowsUser;
        private string _windowsOsName;

        /// <summary>
        /// Domain and user default to null when omitted; every value is stored as given, without
        /// checks, and all four properties stay publicly settable afterwards.
        /// </summary>
        public AgentInfo(QuaroNor.Dto.StationDto station, string agentVersion, string windowsOsName, string windowsDomain = null, string windowsUser = null) : base(station) {
            AgentVersion = agentVersion;
            WindowsOsName = windowsOsName;
            WindowsDomain = windowsDomain;
            WindowsUser = windowsUser;
        }

        public string AgentVersion {
            get => _agentVersion;
            set => _agentVersion = value;
        }

        public string WindowsDomain {
            get => _windowsDomain;
            set => _windowsDomain = value;
        }

        public string WindowsUser {
            get => _windowsUser;
            set => _windowsUser = value;
        }

        public string WindowsOsName {
            get => _windowsOsName;
            set => _windowsOsName = value;
        }
    }
}
