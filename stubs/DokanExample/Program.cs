// Plays the Dokan driver's part for StationDokanOperations (the driver is a device and cannot run
// here): signs in to the API server as the console does, opens one TransferSession per station's
// agent, then calls the operations the driver calls on a mounted drive and prints what comes back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CommandLine;
using DokanNet;
using FileTransfer;
using NLog;
using QuaroNor.Dto;
using QuaroNor.Dto.Consts;
using FileAccess = DokanNet.FileAccess;

namespace DokanExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var options = new CommandLineOptions();
            Parser.Default.ParseArguments(args, options);
            var session = new ApiSession(new SyncEventDispatcher(new SynchronizationContext()), "session.log", options.ApiUrl ?? ApiConst.ApiUrlForDebugOrRelease, options.RouterEndpoint ?? ApiConst.RouterEndpointForDebugOrRelease);
            string cache = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "DokanExample-" + Guid.NewGuid().ToString("N"))).FullName;
            if (!session.LogOn(options.LoginFromRegistry, options.PasswordFromRegistry, cache))
            {
                Console.WriteLine("Sign-in refused");
                return 1;
            }
            Dictionary<StationDto, TransferSession> agents = session.StationGroups.SelectMany(group => group.SubItems).ToDictionary(station => station, station => new TransferSession("tcp://" + station.IpAddr, 5000));
            var operations = new StationDokanOperations(LogManager.GetLogger("StationDokanOperations"), agents);

            string stationFolder = @"\" + agents.Keys.First().Name;
            IList<FileInformation> files = null;
            foreach (string folder in new[] { @"\", stationFolder })
            {
                var info = new DokanFileInfo();
                Console.WriteLine("CreateFile({0}) -> {1}, IsDirectory {2}", folder, operations.CreateFile(folder, FileAccess.ReadData, FileShare.Read, FileMode.Open, FileOptions.None, FileAttributes.Normal, info), info.IsDirectory);
                FileInformation about;
                Console.WriteLine("GetFileInformation({0}) -> {1}, {2}", folder, operations.GetFileInformation(folder, out about, info), about.Attributes);
                Console.WriteLine("FindFiles({0}) -> {1}", folder, operations.FindFiles(folder, out files, info));
                foreach (FileInformation file in files)
                    Console.WriteLine("    {0,-12} {1,-10} {2,6}", file.FileName, file.Attributes, file.Length);
            }

            FileInformation first = files.FirstOrDefault(file => file.Attributes != FileAttributes.Directory);
            if (first.FileName != null)
            {
                string path = stationFolder + @"\" + first.FileName;
                var buffer = new byte[16];
                int read;
                var info = new DokanFileInfo();
                operations.CreateFile(path, FileAccess.ReadData, FileShare.Read, FileMode.Open, FileOptions.None, FileAttributes.Normal, info);
                FileInformation about;
                Console.WriteLine("GetFileInformation({0}) -> {1}, {2}", path, operations.GetFileInformation(path, out about, info), about.Attributes);
                Console.WriteLine("ReadFile({0}, offset {1}) -> {2}, {3} bytes: \"{4}\"", path, first.Length / 2, operations.ReadFile(path, buffer, out read, first.Length / 2, info), read, Encoding.UTF8.GetString(buffer, 0, read));
                // A mounted drive gets Cleanup for a handle before CloseFile; here only CloseFile
                // follows the read.
                operations.CloseFile(path, info);
            }

            foreach (TransferSession agent in agents.Values)
                agent.Dispose();
            session.Terminate(true);
            Directory.Delete(cache, true);
            return 0;
        }
    }
}
