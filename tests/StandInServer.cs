using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using FileTransfer;

namespace Tests
{
    /// <summary>
    /// The stand-in server (stubs/Server) on free ports, with a files folder of its own; stopped
    /// when disposed.
    /// </summary>
    public sealed class StandInServer : IDisposable
    {
        public const string Login = "admin@example.com";
        public const string Password = "admin123";
        private readonly Process process;
        private readonly ManualResetEventSlim ready = new ManualResetEventSlim();

        public StandInServer() : this(null)
        {
        }

        /// <summary>
        /// A server on the ports of the one before it, when one is given (a restart).
        /// </summary>
        public StandInServer(StandInServer before)
        {
            Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"))).FullName;
            Files = Directory.CreateDirectory(Path.Combine(Folder, "files")).FullName;
            // One block of free ports, so that no two of them meet: API, router, VNC, then the
            // agents' ports.
            ApiPort = before != null ? before.ApiPort : FreePort(11);
            RouterPort = ApiPort + 1;
            VncPort = ApiPort + 2;
            AgentPort = ApiPort + 3;
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            process = new Process
            {
                StartInfo = new ProcessStartInfo("mono", string.Format("\"{0}\" --data \"{1}\" --api {2} --router {3} --agent {4} --vnc {5} --files \"{6}\"",
                    Path.Combine(bin, "Server.exe"), Path.Combine(bin, "data.json"), ApiPort, RouterPort, AgentPort, VncPort, Files))
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                }
            };
            process.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null && e.Data.Contains(" ready: "))
                    ready.Set();
            };
            process.Start();
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            if (!ready.Wait(TimeSpan.FromSeconds(30)))
                throw new System.TimeoutException("The stand-in server did not start");
        }

        public string Folder { get; private set; }
        public string Files { get; private set; }
        public int ApiPort { get; private set; }
        public int RouterPort { get; private set; }
        public int AgentPort { get; private set; }
        public int VncPort { get; private set; }

        public string ApiUrl
        {
            get { return "http://127.0.0.1:" + ApiPort + "/api/"; }
        }

        public string RouterEndpoint
        {
            get { return "tcp://127.0.0.1:" + RouterPort; }
        }

        /// <summary>
        /// A session signed in as the data's console login, with a cache folder of its own
        /// unless one is given.
        /// </summary>
        public ApiSession SignIn(IGenericHandler handler, string cacheDir = null)
        {
            var session = new ApiSession(handler, "session.log", ApiUrl, RouterEndpoint);
            if (!session.LogOn(Login, Password, cacheDir ?? Directory.CreateDirectory(Path.Combine(Folder, Guid.NewGuid().ToString("N"))).FullName))
                throw new InvalidOperationException("Sign-in refused");
            return session;
        }

        /// <summary>
        /// A router command line (see stubs/Server/Router.cs).
        /// </summary>
        public void Command(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        public void Dispose()
        {
            try
            {
                process.Kill();
                process.WaitForExit(5000);
            }
            catch (InvalidOperationException)
            {
            }
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// The first of count free ports in a row.
        /// </summary>
        private static int FreePort(int count)
        {
            while (true)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                int port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                try
                {
                    for (int i = 1; i < count; i++)
                    {
                        var next = new TcpListener(IPAddress.Loopback, port + i);
                        next.Start();
                        next.Stop();
                    }
                    return port;
                }
                catch (SocketException)
                {
                }
            }
        }
    }
}
