// Jobs 10 and 11 through their public calls: a station's system-info descriptions, a station-log
// item's description, and the URL-history load of two days, against the stand-in server.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CommandLine;
using FileTransfer;
using QuaroNor.Console;
using QuaroNor.Console.Api;
using QuaroNor.Dto;
using QuaroNor.Dto.Consts;
using ServiceStack.OrmLite;

namespace StationInfoExample
{
    /// <summary>
    /// The console's options, with the system-info file and the station it belongs to.
    /// </summary>
    public class ExampleOptions : CommandLineOptions
    {
        [Option("sysinfo", DefaultValue = null, HelpText = "A station's system-info text")]
        public string SystemInfoFile { get; set; }

        [Option("station", DefaultValue = "s-01", HelpText = "The station the text belongs to")]
        public string StationId { get; set; }
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            var options = new ExampleOptions();
            // Exit codes: 2 when the arguments fail to parse or --sysinfo is missing, 1 when
            // sign-in is refused, and 0 on success.
            if (!Parser.Default.ParseArguments(args, options) || options.SystemInfoFile == null)
            {
                Console.Error.WriteLine("usage: StationInfoExample.exe --apiUrl URL [--routerendpoint ENDPOINT] --login L --password P --sysinfo FILE [--station ID]");
                return 2;
            }
            // A new folder with a random name on every run, so no run reuses another's cache. The
            // finally block below deletes it.
            string cacheDir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "StationInfoExample-" + Guid.NewGuid().ToString("N"))).FullName;
            var handler = new SyncEventDispatcher(new SynchronizationContext());
            var session = new ApiSession(handler, "StationInfoExample.log", options.ApiUrl ?? ApiConst.ApiUrlForDebugOrRelease, options.RouterEndpoint ?? ApiConst.RouterEndpointForDebugOrRelease);
            if (!session.LogOn(options.LoginFromRegistry, options.PasswordFromRegistry, cacheDir))
            {
                Console.Error.WriteLine("sign-in refused");
                return 1;
            }
            try
            {
                // First() throws InvalidOperationException when no station has the given id. The
                // exception leaves Main, but the finally block still runs.
                StationDto station = session.StationGroups.Find.AllSubItemsAsList(item => item.Id == options.StationId).First();
                var info = new StationSystemInfo(station, File.ReadAllText(options.SystemInfoFile));
                Console.WriteLine("System info of " + info.StationName + " (" + info.Id + ")");
                Console.WriteLine("  display:    " + info.DisplayName + ", " + info.MonitorName);
                Console.WriteLine("  resolution: " + info.DisplayResolution);
                Console.WriteLine("  memory:     " + info.MemoryTotal);
                Console.WriteLine("  disk:       " + info.HddDescription);
                Console.WriteLine("  cpu:        " + info.Cpu);
                // ToCsv ends the row with a line break.
                Console.WriteLine("  IP list:    " + info.IpDescription.TrimEnd() + " (count " + info.IpCount + ")");
                Console.WriteLine("  Windows:    " + info.WindowsDescription);

                var log = new StationLog(handler);
                log.Items.Add(new StationLogItem(station.Id, station.Name, AgentRpcOperation.GetSystemInfo, true));
                StationLogItem logged = log.Items[0];
                Console.WriteLine("Station log: " + logged.StationName + " " + logged.RpcOperation + " = \"" + logged.OperationDescription + "\"");

                // Two days of the stand-in server's URL history (data.json holds 2026-12-10..12).
                var loader = new RecordLoader<UrlHistoryDto>(session.Connection, session.RestService, () => new GetUrlHistoryDto());
                loader.Started += (sender, e) => Console.WriteLine("URL history: Started");
                loader.Loading += (sender, e) => Console.WriteLine("URL history: Loading " + e.Day.ToString("yyyy-MM-dd"));
                loader.Loaded += (sender, e) => Console.WriteLine("URL history: Loaded " + e.Day.ToString("yyyy-MM-dd"));
                loader.Failed += (sender, e) => Console.WriteLine("URL history: Failed: " + e.Exception.GetType().Name + ": " + e.Exception.Message.Replace(Environment.NewLine, " "));
                loader.Completed += (sender, e) => Console.WriteLine("URL history: Completed");
                // Result blocks Main until the load task ends. A faulted task is rethrown here
                // wrapped in an AggregateException.
                bool loaded = loader.LoadRangeAsync(new DateTime(2026, 12, 10), new DateTime(2026, 12, 11)).Result;
                // The count comes from the local table on session.Connection, so it shows what the
                // loader stored there.
                Console.WriteLine("LoadRangeAsync returned " + loaded + "; rows in the local UrlHistoryDto table: " + session.Connection.Select<UrlHistoryDto>().Count);
                return 0;
            }
            finally
            {
                // The session is ended before its cache folder is deleted, because it was logged
                // on with that folder.
                session.Terminate(true);
                Directory.Delete(cacheDir, true);
            }
        }
    }
}
