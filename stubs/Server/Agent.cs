// Stand-in for the stations' agents and their VNC servers: this machine's real processes and the
// files under one folder, over the console's RPC frames (RequestEnvelope/ResponseEnvelope).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading;
using FileTransfer;
using NetMQ;
using NetMQ.Sockets;
using QuaroNor.Dto;
using ServiceStack;

namespace Server
{
    /// <summary>
    /// One router socket per station, on the port of the station's address. Services:
    ///   Processes.GetProcessList(TypedResult detail) → StringResult JSON {"ProcessList":[...]}
    ///   Processes.TerminateProcess(TypedResult pid) → SimpleResult
    ///   Files.DownloadFile(SessionFileInfo) → DownloadResult (handle, size, hash)
    ///   Files.ReadFile(StreamSegment) → DataResult
    ///   Files.CloseFile(CancelStatus) → SimpleResult
    ///   Files.ListFiles(SessionFileInfo folder) → OperationResult, FileStatInfoList
    /// File names are relative to the files folder, with '\' or '/'. A VNC listener on its own
    /// port accepts the viewers' connections (no VNC protocol).
    /// </summary>
    public class Agent
    {
        private readonly string root;
        private readonly Dictionary<int, FileStream> open = new Dictionary<int, FileStream>();
        private int lastHandle;

        public Agent(Data data, string root, int vncPort)
        {
            this.root = root;
            var poller = new NetMQPoller();
            foreach (StationDto station in data.StationGroups.SelectMany(group => group.SubItems ?? new List<StationDto>()))
            {
                var socket = new RouterSocket();
                socket.Bind("tcp://" + station.IpAddr);
                StationDto owner = station;
                socket.ReceiveReady += (sender, e) =>
                {
                    NetMQMessage message = null;
                    while (socket.TryReceiveMultipartMessage(ref message))
                    {
                        NetMQFrame identity = message.Pop();
                        NetMQMessage reply = Handle(owner, message);
                        reply.Push(identity);
                        socket.SendMultipartMessage(reply);
                    }
                };
                poller.Add(socket);
            }
            poller.RunAsync();

            var vnc = new TcpListener(IPAddress.Loopback, vncPort);
            vnc.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = vnc.AcceptTcpClient();
                    new Thread(() => Viewer(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Answers one request for the station: the response envelope, then the response.
        /// </summary>
        public NetMQMessage Handle(StationDto station, NetMQMessage request)
        {
            var input = new MessageFrame(request);
            var envelope = new RequestEnvelope(null, null, null);
            var output = new MessageFrame(new NetMQMessage());
            Action<IValueReader> answer = null;
            string error = null;
            try
            {
                lock (open)
                {
                    envelope.Read(input);
                    answer = Answer(envelope.ServiceName + "." + envelope.MethodName, input);
                }
                if (answer == null)
                    error = "Unknown method " + envelope.ServiceName + "." + envelope.MethodName;
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            new ResponseEnvelope(envelope.RequestId, answer == null, answer == null ? ErrorCodes.failureCode : ErrorCodes.successCode, error).Write(output);
            if (answer != null)
                answer(output);
            Program.Log("agent " + station.Name + " " + envelope.RequestId + " " + envelope.ServiceName + "." + envelope.MethodName + " -> " + (error ?? "ok"));
            return output.Message;
        }

        private Action<IValueReader> Answer(string method, IValueReader input)
        {
            var number = new TypedResult();
            var file = new SessionFileInfo();
            switch (method)
            {
                case "Processes.GetProcessList":
                    number.Read(input);
                    string json = new Dictionary<string, object> { { "ProcessList", Process.GetProcesses().Select(p => Describe(p, number.ResultType)).ToList() } }.ToJson();
                    return w => new StringResult(json).Write(w);
                case "Processes.TerminateProcess":
                    number.Read(input);
                    OperationResult killed = Try(() => Process.GetProcessById(number.ResultType).Kill());
                    return w => new SimpleResult(killed).Write(w);
                case "Files.DownloadFile":
                    file.Read(input);
                    string path = PathOf(file.FileName);
                    if (!File.Exists(path))
                        return w => new DownloadResult(Failure("File not found: " + file.FileName), 0, 0, "").Write(w);
                    FileStream stream = File.OpenRead(path);
                    string hash;
                    using (SHA256 sha = SHA256.Create())
                        hash = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "");
                    open[++lastHandle] = stream;
                    int handle = lastHandle;
                    return w => new DownloadResult(Success(), handle, stream.Length, hash).Write(w);
                case "Files.ReadFile":
                    var segment = new StreamSegment();
                    segment.Read(input);
                    FileStream source;
                    if (!open.TryGetValue(segment.Handle, out source))
                        return w => new DataResult(Failure("Unknown handle"), new ByteArray(new byte[0])).Write(w);
                    var chunk = new byte[segment.Length];
                    source.Position = segment.Position;
                    int read = source.Read(chunk, 0, chunk.Length);
                    Array.Resize(ref chunk, read);
                    return w => new DataResult(Success(), new ByteArray(chunk)).Write(w);
                case "Files.CloseFile":
                    var close = new CancelStatus();
                    close.Read(input);
                    FileStream closed;
                    if (open.TryGetValue(close.Handle, out closed))
                    {
                        closed.Dispose();
                        open.Remove(close.Handle);
                    }
                    return w => new SimpleResult(closed != null ? Success() : Failure("Unknown handle")).Write(w);
                case "Files.ListFiles":
                    file.Read(input);
                    string folder = PathOf(file.FileName);
                    if (!Directory.Exists(folder))
                        return w => { Failure("Folder not found: " + file.FileName).Write(w); new FileStatInfoList(new FileStatInfo[0]).Write(w); };
                    FileStatInfo[] entries = new DirectoryInfo(folder).GetFileSystemInfos().OrderBy(entry => entry.Name).Select(Stat).ToArray();
                    return w => { Success().Write(w); new FileStatInfoList(entries).Write(w); };
            }
            return null;
        }

        /// <summary>
        /// One process in the detail asked for: 3 pid, 2 also name, memory, processor and user,
        /// 1 also path and command line.
        /// </summary>
        private static Dictionary<string, object> Describe(Process process, int detail)
        {
            var row = new Dictionary<string, object> { { "pid", process.Id } };
            if (detail == 3)
                return row;
            row["name"] = Safe(() => process.ProcessName);
            row["mem"] = Safe(() => (process.WorkingSet64 / 1024).ToString("N0") + " K");
            row["cpuusage"] = Safe(() => (float)(100 * process.TotalProcessorTime.TotalSeconds / Math.Max(1, (DateTime.Now - process.StartTime).TotalSeconds) / Environment.ProcessorCount));
            row["user"] = Safe(() => UserOf(process.Id));
            row["current"] = process.Id == Process.GetCurrentProcess().Id ? 1 : 0;
            if (detail == 1)
            {
                row["filename"] = Safe(() => process.MainModule.FileName);
                row["desc"] = Safe(() => File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\0', ' ').Trim());
            }
            return row;
        }

        /// <summary>
        /// The name of the process's owner, from /proc and /etc/passwd.
        /// </summary>
        private static string UserOf(int pid)
        {
            string uid = File.ReadLines("/proc/" + pid + "/status").First(line => line.StartsWith("Uid:")).Split('\t')[1];
            string entry = File.ReadLines("/etc/passwd").FirstOrDefault(line => line.Split(':')[2] == uid);
            return entry == null ? uid : entry.Split(':')[0];
        }

        private static object Safe<T>(Func<T> value)
        {
            try
            {
                return value();
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static OperationResult Try(Action action)
        {
            try
            {
                action();
                return Success();
            }
            catch (Exception ex)
            {
                return Failure(ex.Message);
            }
        }

        private static OperationResult Success()
        {
            return new OperationResult(ErrorCodes.successCode, null);
        }

        private static OperationResult Failure(string text)
        {
            return new OperationResult(ErrorCodes.failureCode, text);
        }

        private static FileStatInfo Stat(FileSystemInfo entry)
        {
            return new FileStatInfo
            {
                Name = entry.Name,
                IsDirectory = entry is DirectoryInfo,
                Length = entry is FileInfo ? ((FileInfo)entry).Length : 0,
                LastWriteTime = entry.LastWriteTime
            };
        }

        /// <summary>
        /// The file's path under the files folder; a name that leads out of it is not found.
        /// </summary>
        private string PathOf(string name)
        {
            string path = Path.GetFullPath(Path.Combine(root, (name ?? "").Replace('\\', '/').TrimStart('/')));
            if (!path.StartsWith(root))
                throw new UnauthorizedAccessException("Outside the files folder: " + name);
            return path;
        }

        private static void Viewer(TcpClient client)
        {
            string peer = client.Client.RemoteEndPoint.ToString();
            Program.Log("vnc connected " + peer);
            using (client)
            {
                try
                {
                    while (client.GetStream().Read(new byte[256], 0, 256) > 0)
                    {
                    }
                }
                catch (IOException)
                {
                }
            }
            Program.Log("vnc closed " + peer);
        }
    }
}
