using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FileTransfer;
using QuaroNor.Console;
using QuaroNor.Console.Api;
using QuaroNor.Dto;
using ServiceStack.OrmLite;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Station system info and station log (job 10), URL history loading (job 11).
    /// </summary>
    public class StationInfoTests
    {
        /// <summary>
        /// A plain SynchronizationContext posts to the thread pool, so nothing here has to be
        /// pumped.
        /// </summary>
        private readonly SyncEventDispatcher dispatcher = new SyncEventDispatcher(new SynchronizationContext());

        [Fact]
        public void SystemInfoTextBecomesDescriptionsAndABlankOneLeavesThemEmpty()
        {
            var station = new StationDto { Id = "s-01", Name = "OFFICE-PC1" };
            // ip2 is absent while ipcount says 3. The count is taken from ipcount, and the
            // description lists only the addresses present.
            var info = new StationSystemInfo(station, "displayname=VGA\nmemtotal=8589934592\nipcount=3\nip1=127.0.0.1\nip3=192.168.10.21\n"
                + "width=1920\nheight=1080\nbpp=32\nmonitor=PnP\ncpu=x86-64\nhddtotal=256060514304\nis64bit=1\nwinos=Windows 10 Pro\nosver=10.0.19045");
            Assert.Equal("VGA", info.DisplayName);
            // Memory: 8589934592 / 1000000 = 8589.93 MB. The expected text uses the current
            // culture's n2, so the test holds under any culture.
            Assert.Equal(string.Format("{0:n2} MB", 8589.93), info.MemoryTotal);
            // Disk: 256060514304 / 1024³ = 238.47 GB. Disk and memory scale by different rules.
            Assert.Equal(string.Format("{0:n2} GB", 238.47), info.HddDescription);
            Assert.Equal(3, info.IpCount);
            Assert.Equal("127.0.0.1,192.168.10.21", info.IpDescription.TrimEnd());
            Assert.Equal("1920 x 1080 x 32", info.DisplayResolution);
            // is64bit=1 puts "64-bit" between the OS name and its version.
            Assert.Equal("Windows 10 Pro 64-bit 10.0.19045", info.WindowsDescription);
            // A few thousand bytes stay in bytes; a size past the last unit stays in terabytes.
            var sizes = new StationSystemInfo(station, "memtotal=5000\nhddtotal=100000000000000000");
            Assert.Equal(string.Format("{0:n2} B", 5000), sizes.MemoryTotal);
            // 100000000000000000 / 1024⁴ = 90949.47.
            Assert.Equal(string.Format("{0:n2} TB", 90949.47), sizes.HddDescription);

            // Text that is only whitespace counts as blank. The name still comes from the
            // StationDto.
            var blank = new StationSystemInfo(station, " ");
            Assert.Equal("OFFICE-PC1", blank.StationName);
            Assert.Null(blank.MemoryTotal);
            Assert.Null(blank.IpDescription);
            Assert.Null(blank.DisplayResolution);
            Assert.Null(blank.WindowsDescription);
            Assert.Equal(0, blank.IpCount);
        }

        [Fact]
        public void StationLogItemDescribesItsOperation()
        {
            var log = new StationLog(dispatcher);
            log.Items.Add(new StationLogItem("s-01", "OFFICE-PC1", AgentRpcOperation.TerminateProcess, true));
            Assert.Equal("Zakończenie procesu", log.Items.Single().OperationDescription);
        }

        /// <summary>
        /// The given SQL names OnlineTime, which UrlHistoryDto lacks: each day fails on the local
        /// database before asking the server, and nothing is stored.
        /// </summary>
        [Fact]
        public async Task UrlHistoryLoadOfTwoDaysRaisesItsEvents()
        {
            using (var server = new StandInServer())
            {
                ApiSession session = server.SignIn(dispatcher);
                var loader = new RecordLoader<UrlHistoryDto>(session.Connection, session.RestService, () => new GetUrlHistoryDto());
                var events = new List<string>();
                loader.Started += (sender, e) => events.Add("Started");
                loader.Loading += (sender, e) => events.Add("Loading " + e.Day.Day);
                loader.Loaded += (sender, e) => events.Add("Loaded " + e.Day.Day);
                loader.Failed += (sender, e) => events.Add("Failed " + e.Exception.Message.Contains("OnlineTime"));
                loader.Completed += (sender, e) => events.Add("Completed");

                // Both ends of the range are loaded, and the result is false because a day failed.
                Assert.False(await loader.LoadRangeAsync(new DateTime(2026, 12, 10), new DateTime(2026, 12, 11)));
                // Loaded is raised for each day before its failure is known. Both Failed events
                // follow the last day, and Completed still closes the run.
                Assert.Equal(new[] { "Started", "Loading 10", "Loaded 10", "Loading 11", "Loaded 11", "Failed True", "Failed True", "Completed" }, events);
                Assert.Empty(session.Connection.Select<UrlHistoryDto>());
                session.Terminate(true);
            }
        }
    }
}
