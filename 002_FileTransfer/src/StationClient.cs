using System;

namespace FileTransfer
{
    /// <summary>
    /// The console's session with the router.
    /// </summary>
    public class StationClient : IDisposable
    {
        public bool AutoReconnect { get; set; }

        public bool Connected2 { get; private set; }

        public void Dispose()
        {
        }
    }
}
