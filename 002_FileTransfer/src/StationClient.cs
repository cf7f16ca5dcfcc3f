using System;

namespace FileTransfer
{
    /// <summary>
    /// The console's session with the router.
    /// </summary>
    public class StationClient : IDisposable
    {
        /// <summary>
        /// The router's event topics: a station's status (Content: online as a bool), a server
        /// script (its text, then the restart flag), the settings version (an int).
        /// </summary>
        public const string StatusTopic = "status";
        public const string ScriptTopic = "script";
        public const string SettingsTopic = "settings";

        public bool AutoReconnect { get; set; }

        public bool Connected2 { get; private set; }

        public void Dispose()
        {
        }
    }
}
