/*
 * Request and response shapes for agent install, uninstall, unknown-station registration and MAC
 * updates, plus a log record built from install data. Each routed request names its response type
 * through IReturn, so a ServiceStack client call with an AgentInstallDto is typed to
 * AgentInstallDtoResponse. The uninstall and unknown-station requests reuse that response shape.
 * AgentInstallLogDto is not a request: its constructor stamps the time and pulls a few fields out
 * of the sysInfo text.
 */
using System;
using ServiceStack;
using ServiceStack.FluentValidation;
using System.Collections.Generic;
using Sharp.CmnLib;

using QuaroNor.Dto.Consts;

namespace QuaroNor.Dto.Agent
{
    [Route("/agentinstall")]
    public class AgentInstallDto : IReturn<AgentInstallDtoResponse>
    {
        public string Info { get; set; }

        public AgentInstallDto()
        {
        }
    }

    public class AgentInstallDtoResponse : IHasResponseStatus
    {
        public string StationId { get; set; }
        public string ClientId { get; set; }
        public string MsgToUser { get; set; }
        public int MsgToUserIcon { get; set; }
        public string MsgToUserTitle { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public bool Result { get; set; }
        public string StationName { get; set; }
    }
}


namespace QuaroNor.Dto.Agent
{
    public class AgentInstallLogDto : ObjectWithId
    {
        public AgentInstallLogDto(string clientId, string stationId, AgentInstallLogOperation operation, string ip, string hostName, string agentVersion, string sysInfo)
        {
            ClientId = clientId;
            StationId = stationId;
            Operation = operation;
            IP = ip;
            HostName = hostName;
            AgentVersion = agentVersion;
            SysInfo = sysInfo;
            // Local time from DateTime.Now, not UTC, taken when the record is constructed.
            Timestamp = DateTime.Now;

            // sysInfo is parsed once into a key/value dictionary, and each lookup passes an
            // empty-string fallback. InstalledVersion, WinOs and Is64Bit come from its setupver,
            // winos and is64bit entries, while the raw text stays in SysInfo.
            Dictionary<string, string> d = SsStringUtils.StringToDictionary(sysInfo);
            InstalledVersion = d.GetValue("setupver", "");

            WinOs = d.GetValue("winos", "");
            // Only an exact "1" counts as 64-bit; "true", "0", the empty fallback or any other
            // text gives false.
            Is64Bit = d.GetValue("is64bit", "") == "1";

        }

        public string AgentVersion { get; set; }
        public string ClientId { get; set; }
        public string HostName { get; set; }
        public string InstalledVersion { get; set; }
        public string IP { get; set; }
        public bool Is64Bit { get; set; }
        public AgentInstallLogOperation Operation { get; set; }
        public string StationId { get; set; }
        public string SysInfo { get; set; }
        public DateTime Timestamp { get; set; }
        public string WinOs { get; set; }
    }
}

namespace QuaroNor.Dto.Agent
{
    /// <summary>
    /// Carries ClientId and StationId besides Info, unlike the plain install request.
    /// </summary>
    [Route("/agentinstallunknownstation")]
    public class AgentInstallUnknownStationDto : IReturn<AgentInstallDtoResponse>
    {
        public string ClientId { get; set; }
        public string Info { get; set; }
        public string StationId { get; set; }
 
    }

}

namespace QuaroNor.Dto.Agent
{
    [Route("/agentuninstall")]
    public class AgentUnInstallDto : AgentInstallDto, IReturn<AgentUnInstallDtoResponse>
    {
         public AgentUnInstallDto()
        {
        }
    }

    public class AgentUnInstallDtoResponse : AgentInstallDtoResponse
    {
       
    }
}


namespace QuaroNor.Dto.Agent
{
    [Route("/agentupdatemacs")]
    public class AgentUpdateMacsDto : IReturn<bool>
    {
        public AgentUpdateMacsDto(string clientId, string stationId, string macs)
        {
            ClientId = clientId;
            StationId = stationId;
            Macs = macs;
        }

        public string ClientId { get; set; }
        public string Macs { get; set; }
        public string StationId { get; set; }

    }

    public class AgentUpdateMacsDtoValidator : AbstractValidator<AgentUpdateMacsDto>
    {
        public AgentUpdateMacsDtoValidator()
        {
            // Validation fails if any of the three strings is null or empty, with a separate error
            // for each failing property.
            RuleFor(r => r.ClientId).NotEmpty();
            RuleFor(r => r.StationId).NotEmpty();
            RuleFor(r => r.Macs).NotEmpty();
        }

    }
}
