namespace FileTransfer {
    /// <summary>
    /// Pairs a script with a flag saying whether to terminate the app; both stay settable after
    /// construction.
    /// </summary>
    public class ScriptRequest {
        private string _script;
        private bool _terminateApp;

        public ScriptRequest(string script, bool terminateApp) {
            Script = script;
            TerminateApp = terminateApp;
        }

        public string Script {
            get => _script;
            set => _script = value;
        }

        public bool TerminateApp {
            get => _terminateApp;
            set => _terminateApp = value;
        }
    }
}
