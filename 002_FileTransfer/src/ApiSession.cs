/*
 * Ties a signed-in console user to the server through four parts: a REST client for requests, a
 * per-user SQLite cache, a router connection for pushed events, and one transfer session per
 * station agent. Construction only prepares the REST client. LogOn must succeed before Connection,
 * HandleEvent or the lazily built lists are used, because it opens the cache they read from. The
 * role, station group, settings and URL category lists are built on first access and get the cache
 * and the REST client. Settings version events from the handler cause a reload when their version
 * differs from the cached one, and Terminate, also reached through Dispose, closes the
 * connections.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using QuaroNor.Dto;

namespace FileTransfer
{
    public partial class ApiSession : IDisposable, IEventHandler<ApiSession.VersionEvent>
    {
        private readonly string _appLogFileName;
        private readonly IGenericHandler _handler;
        private readonly string _routerEndpoint;
        private readonly uint _retryDelayOnError;
        /// <summary>
        /// One session per agent endpoint, created on demand by AgentSession and reused for later
        /// calls to the same station; Terminate disposes and clears them.
        /// </summary>
        private readonly List<TransferSession> _serviceProxies = new List<TransferSession>();
        private readonly string _apiUrl;

        /// <summary>
        /// Null until LogOn, so Connection, HandleEvent and the lazily built lists all need a
        /// successful LogOn first.
        /// </summary>
        private DatabaseContext _lightDb;
        private bool _closing;
        private int _current_verion;
        private bool _isClient;

        private List<PermissionDescriptionDto> _permissionDescs;
        private SubItemBindingList<RoleDto, UserDto> _rolesManager;
        private StationClient _stationClient;
        private System.Threading.Timer _timer401;
        private int _userLevel;

        private SubItemBindingList<StationGroupDto, StationDto> _stationGroupManager;
        private SyncedBindingList<SettingsGroupDto> _settingsGroupManager;
        private SubItemBindingList<UrlCategoryDto, UrlDto> _urlGroupManager;
        private RecordLoader<UrlHistoryDto> _urlHistoryManager;
        private RoleDto _currentUserRole;
        /// <summary>
        /// Kept here so that a value set before LogOn is handed to the station client that LogOn
        /// creates.
        /// </summary>
        private bool _autoReconnect;
        private readonly string _sessionId;
        private ClientDto _clientDto;
        private bool _isLoggedOn;
        private readonly ApiClient _restService;
        private string _userLogin;
        /// <summary>
        /// The order of assignments matters: ApiUrl reads _apiUrl, so apiUrl must be
        /// stored before the ApiClient is built from it.
        /// </summary>
        public ApiSession(IGenericHandler handler, string appLogFileName, string apiUrl = "http://api.service.example/api", string routerEndpoint = "tcp://srv.service.example:80", uint retryDelayOnError = 10000)
        {
            _handler = handler;
            // Resolved against the current directory now, so later changes of the working
            // directory do not move the log.
            _appLogFileName = Path.GetFullPath(appLogFileName);
            _apiUrl = apiUrl;
            _sessionId = IdGenerator.Create(ConfigValues.Get(19680));
            _routerEndpoint = routerEndpoint;
            _retryDelayOnError = retryDelayOnError;
            _restService = new ApiClient(ApiUrl);
            // This setting is process-wide: it applies to every ServicePointManager connection in
            // the process, not only to this session's.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType)ConfigValues.Get(19684);
            Assembly.Load(PackedAssembly.Unpack(Resource1.OpiekunResources));
        }
        public string ApiUrl
        {
            get { return _apiUrl; }
        }

        public ClientDto ClientDto
        {
            get { return _clientDto; }
            private set { _clientDto = value; }
        }

        public IDbConnection Connection
        {
            get { return _lightDb.Db; }
        }
        public bool IsLoggedOn
        {
            get { return _isLoggedOn; }
            private set { _isLoggedOn = value; }
        }

        public bool IsConnected
        {
            get
            {
                // Before LogOn there is no station client, so the answer comes from a
                // configuration flag instead.
                if (_stationClient != null)
                    return _stationClient.IsConnected;
                return ConfigValues.Get(19388) != 0;
            }
        }
        public ApiClient RestService
        {
            get { return _restService; }
        }

        public SubItemBindingList<RoleDto, UserDto> RoleUsers
        {
            get
            {
                // Built once, and the _lightDb it receives is whatever is set at first access;
                // LogOn opens the cache before it first reads RoleUsers.
                if (_rolesManager == null)
                    _rolesManager = new SubItemBindingList<RoleDto, UserDto>("roles", _lightDb, RestService, new GetRoleListDto(), new DeleteRoleDto(string.Empty), new DeleteUserDto(string.Empty));
                return _rolesManager;
            }
        }

        public string SessionId
        {
            get { return _sessionId; }
        }

        public SubItemBindingList<StationGroupDto, StationDto> StationGroups
        {
            get
            {
                if (_stationGroupManager == null)
                    _stationGroupManager = new SubItemBindingList<StationGroupDto, StationDto>("stationGroups", _lightDb, RestService, new GetStationGroupListDto(), new DeleteStationGroupDto(string.Empty), new DeleteStationDto(string.Empty));
                return _stationGroupManager;
            }
        }

        public SyncedBindingList<SettingsGroupDto> SettingsGroups
        {
            get
            {
                if (_settingsGroupManager == null)
                    _settingsGroupManager = new SyncedBindingList<SettingsGroupDto>("settings", _lightDb, RestService, new GetAllStationSettingsDto(), new GetSettingsGroupDto(string.Empty));
                return _settingsGroupManager;
            }
        }

        public SubItemBindingList<UrlCategoryDto, UrlDto> UrlCategories
        {
            get
            {
                if (_urlGroupManager == null)
                {
                    UrlCategoryType? categoryType = null;
                    _urlGroupManager = new SubItemBindingList<UrlCategoryDto, UrlDto>("urlCategories", _lightDb, RestService, new GetUrlCategoryListDto(categoryType), new DeleteUrlCategoryDto(string.Empty), new DeleteUrlDto(string.Empty));
                }
                return _urlGroupManager;
            }
        }

        public string UserLogin
        {
            get { return _userLogin; }
            private set { _userLogin = value; }
        }

        public bool AutoReconnect
        {
            get { return _autoReconnect; }
            set
            {
                _autoReconnect = value;
                // Also passed to an existing client, so the value is not held back until the next
                // LogOn.
                if (_stationClient != null)
                    _stationClient.AutoReconnect = value;
            }
        }

        public void Dispose()
        {
            Terminate(ConfigValues.Get(19392) != 0);
            GC.SuppressFinalize(this);
        }



        /// <summary>
        /// Signs in, then reads the organisation, opens the local cache in cacheDir, finds the
        /// user's role (the role holding the user whose login this is), takes the settings
        /// version events and connects the router client. False when the server refuses the
        /// login or password.
        /// </summary>
        public bool LogOn(string login, string password, string cacheDir)
        {
            // A refused sign-in returns before any state changes, so IsLoggedOn stays false and no
            // cache is opened.
            if (!RestService.SignIn(login, password))
                return false;
            UserLogin = login;
            ClientDto = RestService.Send(new GetClientDto());
            // One cache file per login: cacheDir "C:\cache" and login "ops" give
            // "C:\cache\ops.sqlite".
            _lightDb = new DatabaseContext(System.IO.Path.Combine(cacheDir, login + ".sqlite"), login);
            _lightDb.Open();
            // Must follow Open, because the first RoleUsers access builds the list over _lightDb.
            // The role stays null when no role lists this login among its users.
            _currentUserRole = RoleUsers.FirstOrDefault(role => role.SubItems != null && role.SubItems.Any(user => user.Identy == login));
            // Registration comes after the cache is open because HandleEvent reads the cached
            // settings version.
            _handler.Add(this);
            _stationClient = new StationClient(_handler, ClientDto.Id, SessionId) { AutoReconnect = _autoReconnect };
            _stationClient.Connect(_routerEndpoint);
            // Set last, so an exception in any earlier step leaves IsLoggedOn false.
            IsLoggedOn = true;
            return true;
        }

        /// <summary>
        /// The role of the signed-in user; null before sign-in.
        /// </summary>
        internal RoleDto CurrentUserRole
        {
            get { return _currentUserRole; }
        }

        /// <summary>
        /// The permission descriptions from the server, asked for once.
        /// </summary>
        public List<PermissionDescriptionDto> GetManagedPermissions()
        {
            if (_permissionDescs == null)
                _permissionDescs = RestService.SendList(new GetPermissionDescriptionListDto());
            return _permissionDescs;
        }

        public OpWeb5MigrateResponseDto GetOpWeb5MigrateStatus()
        {
            return RestService.Send(new OpWeb5MigrateDto());
        }

        /// <summary>
        /// Asks the station's agent for its process list, as JSON in the given detail; the answer,
        /// or the error's text, goes to the callbacks on the calling thread, with the cookie.
        /// </summary>
        public void GetProcessListAsync(StationItem station, int listType, Action<StationItem, string, object> onResponse, Action<StationItem, string, object> onMessage, object cookie)
        {
            // The calling thread needs a synchronization context, such as a UI thread, because
            // FromCurrentSynchronizationContext throws without one; the callbacks then run on that
            // context.
            AgentSession(station).Call<StringResult>(ProcessService, "GetProcessList", new TypedResult(listType)).ContinueWith(task =>
            {
                // GetBaseException unwraps the AggregateException to its root cause, so an
                // RpcException is recognised and its ErrorText is reported instead of a generic
                // message.
                Exception error = task.IsFaulted ? task.Exception.GetBaseException() : null;
                if (error != null)
                    onMessage(station, error is RpcException ? ((RpcException)error).ErrorText : error.Message, cookie);
                else
                    onResponse(station, task.Result.Result, cookie);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Asks the station's agent to end the process; the answer is not waited for.
        /// </summary>
        public void KillProcessAsync(StationItem station, int pid)
        {
            // The returned task is dropped, so a failure is never reported to the caller.
            AgentSession(station).Call<SimpleResult>(ProcessService, "TerminateProcess", new TypedResult(pid));
        }

        /// <summary>
        /// The agent of a station listens at the station's address.
        /// </summary>
        private TransferSession AgentSession(StationItem station)
        {
            string endpoint = "tcp://" + station.GetKey();
            // The lock makes the find-and-add one step, so concurrent callers for one station get
            // a single shared session.
            lock (_serviceProxies)
            {
                // Matching is by endpoint string only, so stations whose keys are equal share one
                // session.
                TransferSession session = _serviceProxies.Find(proxy => proxy.Endpoint == endpoint);
                if (session == null)
                {
                    session = new TransferSession(endpoint);
                    _serviceProxies.Add(session);
                }
                return session;
            }
        }

        /// <summary>
        /// The agent's process service: GetProcessList takes the list's detail and answers JSON,
        /// TerminateProcess takes a process id.
        /// </summary>
        private const string ProcessService = "Processes";

        /// <summary>
        /// Closes the router connection, the agent connections and the local database.
        /// </summary>
        public void Terminate(bool closing)
        {
            _closing = closing;
            if (_stationClient != null)
                _stationClient.Dispose();
            foreach (TransferSession proxy in _serviceProxies)
                proxy.Dispose();
            // Clearing lets AgentSession open fresh sessions if more calls follow.
            _serviceProxies.Clear();
            // Before LogOn there is no cache to close. Afterwards only the connection is disposed,
            // and the context object stays in place.
            if (_lightDb != null && _lightDb.Db != null)
                _lightDb.Db.Dispose();
        }

        /// <summary>
        /// Reloads the settings groups from the server.
        /// </summary>
        public void UpdateConfigurationFiles()
        {
            SettingsGroups.Refresh();
        }

        #region EventHandler

        public void HandleEvent(VersionEvent @event)
        {
            // GetVersion gives 0 for a list that was never stored, so any non-zero event version
            // then causes a reload. With cached version 3, an event carrying 4 reloads and one
            // carrying 3 does nothing.
            if (_lightDb.GetVersion("settings") != @event.Version)
                UpdateConfigurationFiles();
        }

        /// <summary>
        /// Arrives through the handler that LogOn registers this session with, and carries the
        /// settings version to compare against the cache.
        /// </summary>
        public class VersionEvent
        {
            public VersionEvent(int version)
            {
                this.Version = version;
            }

            public int Version { get; set; }
        }
        #endregion

    }
}
