using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using DokanNet;
using FileAccess = DokanNet.FileAccess;
using FileTransfer;
using NLog;
using OpiekunConsole.OpiekunTellefenServiceReference;
using QuaroNor.Dto;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The station file system (StationDokanOperations over TransferSessions), called as the Dokan
    /// driver calls it.
    /// </summary>
    public class FileSystemTests
    {
        private static readonly ILogger log = LogManager.GetCurrentClassLogger();

        [Fact]
        public void TheRootListsTheStationsAStationListsItsFilesAndAReadReturnsTheBytesAtTheOffset()
        {
            using (var server = new StandInServer())
            {
                File.WriteAllText(Path.Combine(server.Files, "notes.txt"), "0123456789");
                Directory.CreateDirectory(Path.Combine(server.Files, "logs"));
                ApiSession session = server.SignIn(new SyncEventDispatcher(new SynchronizationContext()));
                Dictionary<StationDto, TransferSession> agents = session.StationGroups.SelectMany(group => group.SubItems).ToDictionary(station => station, station => new TransferSession("tcp://" + station.IpAddr));
                var operations = new StationDokanOperations(log, agents);
                try
                {
                    IList<FileInformation> files;
                    Assert.Equal(DokanResult.Success, operations.FindFiles(@"\", out files, new DokanFileInfo()));
                    // The root lists the station names, and their order is part of the check.
                    Assert.Equal(new[] { "OFFICE-PC1", "OFFICE-PC2", "CLASS-PC1", "CLASS-PC2", "STORE-PC1" }, files.Select(file => file.FileName));

                    Assert.Equal(DokanResult.Success, operations.FindFiles(@"\CLASS-PC2", out files, new DokanFileInfo()));
                    Assert.Equal(new[] { "logs", "notes.txt" }, files.Select(file => file.FileName));
                    Assert.Equal(new[] { true, false }, files.Select(file => file.Attributes == FileAttributes.Directory));
                    // Length 10 is the ten bytes written to notes.txt.
                    Assert.Equal(10, files[1].Length);

                    // One DokanFileInfo is shared by open, query and read, so the read sees the
                    // file opened by CreateFile. The directory query uses a fresh one.
                    var info = new DokanFileInfo();
                    var buffer = new byte[4];
                    int read;
                    Assert.Equal(DokanResult.Success, operations.CreateFile(@"\CLASS-PC2\notes.txt", FileAccess.ReadData, FileShare.Read, FileMode.Open, FileOptions.None, FileAttributes.Normal, info));
                    FileInformation about;
                    Assert.Equal(DokanResult.Success, operations.GetFileInformation(@"\CLASS-PC2\notes.txt", out about, info));
                    Assert.Equal(FileAttributes.Normal, about.Attributes);
                    Assert.Equal(DokanResult.Success, operations.GetFileInformation(@"\CLASS-PC2", out about, new DokanFileInfo()));
                    Assert.Equal(FileAttributes.Directory, about.Attributes);
                    Assert.Equal(DokanResult.Success, operations.ReadFile(@"\CLASS-PC2\notes.txt", buffer, out read, 3, info));
                    // Four bytes from offset 3 of "0123456789" give "3456".
                    Assert.Equal("3456", Encoding.ASCII.GetString(buffer, 0, read));
                }
                finally
                {
                    // Runs even when an assertion fails. Sessions are disposed before the API
                    // session ends.
                    foreach (TransferSession agent in agents.Values)
                        agent.Dispose();
                    session.Terminate(true);
                }
            }
        }

        [Fact]
        public void APathOnNoStationIsNotFound()
        {
            var station = new StationDto { Name = "OFFICE-PC1" };
            // The station has no session, so a path naming an unlisted station must return
            // PathNotFound without touching one.
            var operations = new StationDokanOperations(log, new Dictionary<StationDto, TransferSession> { { station, null } });
            Assert.Equal(DokanResult.PathNotFound, operations.CreateFile(@"\OFFICE-PC9\notes.txt", FileAccess.ReadData, FileShare.Read, FileMode.Open, FileOptions.None, FileAttributes.Normal, new DokanFileInfo()));
        }

        [Fact]
        public void AWriteWithNoOpenStreamOverwritesTheLocalFileAtItsOffset()
        {
            // With no stream open, a write lands on the file of the same name in the local
            // "DummyDir" under the temp folder.
            string local = Path.Combine(Path.GetTempPath(), "DummyDir");
            Directory.CreateDirectory(local);
            // A unique name keeps parallel or repeated runs from sharing a file.
            string name = "write-" + System.Guid.NewGuid().ToString("N") + ".txt";
            File.WriteAllText(Path.Combine(local, name), "0123456789");
            var operations = new StationDokanOperations(log, new Dictionary<StationDto, TransferSession>());
            int written;
            Assert.Equal(DokanResult.Success, operations.WriteFile(@"\" + name, Encoding.ASCII.GetBytes("ab"), out written, 3, new DokanFileInfo()));
            // "ab" written at offset 3 replaces two bytes and keeps the length: "0123456789"
            // becomes "012ab56789".
            Assert.Equal("012ab56789", File.ReadAllText(Path.Combine(local, name)));
            File.Delete(Path.Combine(local, name));
        }

        [Fact]
        public void ACallToAnAgentThatDoesNotAnswerEndsWithTheTimeoutError()
        {
            // A port is taken from the system and released, so nothing listens on it during the
            // call.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (var agent = new TransferSession("tcp://127.0.0.1:" + port, 300))
            {
                var download = agent.Rpc<IOpiekunTellefenService>().DownloadFileAsync("OFFICE-PC1", "notes.txt", false);
                // The bounded wait makes a hang fail the test instead of blocking it.
                Assert.True(download.Wait(10000));
                // The timeout comes back as a result code with no Blob, not as an exception.
                Assert.Equal(ErrorCodes.timeoutCode, download.Result.ResultCode.Code);
                Assert.Null(download.Result.Blob);
            }
        }
    }
}
