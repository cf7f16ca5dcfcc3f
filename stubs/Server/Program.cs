// Stand-in for the servers the console talks to, all on this machine: the REST API server
// (Api.cs), the router (Router.cs), the stations' agents and their VNC ports (Agent.cs). Seeded
// from data.json; listens on 127.0.0.1 only; one line per request or message on stdout.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using QuaroNor.Dto;
using ServiceStack;

namespace Server
{
    internal static class Program
    {
        /// <summary>
        /// Server.exe --data data.json --api PORT --router PORT2 --agent PORT3 --vnc PORT4 --files DIR.
        /// Lines read from stdin are router commands (see Router.Command).
        /// </summary>
        private static int Main(string[] args)
        {
            var options = new Dictionary<string, string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
                options[args[i].TrimStart('-')] = args[i + 1];
            foreach (string name in new[] { "data", "api", "router", "agent", "vnc", "files" })
            {
                if (!options.ContainsKey(name))
                {
                    Console.Error.WriteLine("usage: Server.exe --data FILE --api PORT --router PORT --agent PORT --vnc PORT --files DIR");
                    return 2;
                }
            }
            Data data = File.ReadAllText(options["data"]).FromJson<Data>();
            int agentPort = int.Parse(options["agent"]);
            // Each station's agent listens on its own port, from --agent on in the data's order.
            int index = 0;
            foreach (StationGroupDto group in data.StationGroups)
                foreach (StationDto station in group.SubItems ?? new List<StationDto>())
                    station.IpAddr = station.IpAddr.Split(':')[0] + ":" + (agentPort + index++);

            var agent = new Agent(data, Path.GetFullPath(options["files"]), int.Parse(options["vnc"]));
            var router = new Router(data, int.Parse(options["router"]), agent, new Api(data, int.Parse(options["api"])));
            Log("ready: api " + options["api"] + ", router " + options["router"] + ", agents " + agentPort + "-" + (agentPort + index - 1) + ", vnc " + options["vnc"]);

            string line;
            while ((line = Console.ReadLine()) != null)
                router.Command(line);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public static void Log(string text)
        {
            lock (typeof(Program))
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + text);
        }
    }

    /// <summary>
    /// The organisation as data.json holds it.
    /// </summary>
    public class Data
    {
        public string Login { get; set; }
        public string Password { get; set; }
        public ClientDto Client { get; set; }
        public List<string> OnlineStations { get; set; }
        public List<StationGroupDto> StationGroups { get; set; }
        public List<RoleDto> Roles { get; set; }
        public List<SettingsGroupDto> Settings { get; set; }
        public List<UrlCategoryDto> UrlCategories { get; set; }
        public List<UrlHistoryDto> UrlHistory { get; set; }
        public List<PermissionDescriptionDto> Permissions { get; set; }
        public OpWeb5MigrateResponseDto Migration { get; set; }
    }
}
