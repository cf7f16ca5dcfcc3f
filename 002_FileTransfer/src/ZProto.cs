/*
 * Defines record types that each read and write their fields one after another through an
 * IValueReader, each paired with an ObjectArray list type, and adds an awaitable call wrapper
 * built on TaskCompletionSource. It also holds an abstract NetMQ dealer client driven by a table
 * of states and events. Outside calls reach the client through Raise, which schedules work onto
 * the poller's thread. Socket messages and timer ticks run on that same thread and turn into
 * events. Execute looks up each event's row for the current state and runs the subclass's abstract
 * steps in order. Start must run before any event, and Dispose closes the connection and stops the
 * poller.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using NetMQ;
using NetMQ.Sockets;


namespace FileTransfer
{
    #region Structures
    public partial struct ClientIdentity : IEventSubscriber
    {
        /// <summary>
        /// Held exactly as given, null included; Read fills it straight from the reader, bypassing
        /// the property.
        /// </summary>
        string _clientId;

        #region Constructors
        /// <summary>
        /// Builds a record from a plain value by going through the ClientId property.
        /// </summary>
        public ClientIdentity(string clientId)
        {
            // A struct constructor must assign every field before it may touch a property or call
            // a method, so zeroing the whole struct first makes the property set below legal.
            this = new ClientIdentity();
            ClientId = clientId;
        }
        /// <summary>
        /// Reads the record from a reader; here the ignoreMissing flag comes from ConfigValues,
        /// while the overload below lets the caller choose it.
        /// </summary>
        public ClientIdentity(IValueReader dict)
        {
            // The same zeroing comes first so that Read, an instance method, may be called inside
            // the constructor.
            this = new ClientIdentity();
            Read(dict, ConfigValues.Get(15760) != 0);
        }
        public ClientIdentity(IValueReader dict, bool ignoreMissing)
        {
            this = new ClientIdentity();
            Read(dict, ignoreMissing);
        }
        #endregion

        #region Properties
        public string ClientId
        {
            get
            {
                // Any exception is passed to ExceptionLogger.DoException with this instance and
                // then rethrown with a bare throw, which keeps the original stack trace.
                try
                {
                    return _clientId;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                // The setter's logger call also receives the value that was being assigned.
                try
                {
                    _clientId = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// Takes exactly one string from the reader's current position, so this record occupies one
        /// value in the stream and Write must emit exactly that.
        /// </summary>
        public void Read(IValueReader reader, bool ignoreMissing)
        {
            _clientId = reader.ReadString();
        }

        /// <summary>
        /// Emits the same single string that Read consumes, so writing a record and reading it back
        /// at the same position gives an equal record.
        /// </summary>
        public void Write(IValueReader writer)
        {
            writer.WriteString(_clientId);
        }
    }

    /// <summary>
    /// Typed array of ClientIdentity records; every constructor hands its argument straight to
    /// ObjectArray with no work of its own.
    /// </summary>
    public class ClientIdentityList : ObjectArray<ClientIdentity>
    {
        public ClientIdentityList(ClientIdentity[] array) : base (array)
        {
        }

        public ClientIdentityList(IValueReader dictionary) : base (dictionary)
        {
        }

        public ClientIdentityList(IValueReader dictionary, bool ignoreMissing) : base (dictionary, ignoreMissing)
        {
        }
    }
    public partial struct ChangesetInfo : IEventSubscriber
    {
        /// <summary>
        /// Wire order follows declaration order: one int, then two strings.
        /// </summary>
        int _prevVersion;
        string _changeset;
        string _sqlBefore;

        #region Constructors
        /// <summary>
        /// Assigns through the properties, after the zeroing line that permits it.
        /// </summary>
        public ChangesetInfo(int prevVersion, string changeset, string sqlBefore)
        {
            this = new ChangesetInfo();
            PrevVersion = prevVersion;
            Changeset = changeset;
            SqlBefore = sqlBefore;
        }
        public ChangesetInfo(IValueReader dict)
        {
            this = new ChangesetInfo();
            // As in ClientIdentity, ignoreMissing comes from ConfigValues, under a key of its own
            // for this record type.
            Read(dict, ConfigValues.Get(15776) != 0);
        }
        public ChangesetInfo(IValueReader dict, bool ignoreMissing)
        {
            this = new ChangesetInfo();
            Read(dict, ignoreMissing);
        }
        #endregion

        #region Properties
        public int PrevVersion
        {
            get
            {
                try
                {
                    return _prevVersion;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _prevVersion = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public string Changeset
        {
            get
            {
                try
                {
                    return _changeset;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _changeset = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public string SqlBefore
        {
            get
            {
                try
                {
                    return _sqlBefore;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _sqlBefore = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// Order is the contract: prevVersion, changeset, sqlBefore. Writing (3, "a", "b") emits
        /// int 3, string "a", string "b", and this method assigns them back in that order. Swapping
        /// the two ReadString calls would still read without error but would exchange changeset and
        /// sqlBefore.
        /// </summary>
        public void Read(IValueReader reader, bool ignoreMissing)
        {
            _prevVersion = reader.ReadInt();
            _changeset = reader.ReadString();
            _sqlBefore = reader.ReadString();
        }

        /// <summary>
        /// Mirror of Read; any field added must take the same position in both methods.
        /// </summary>
        public void Write(IValueReader writer)
        {
            writer.WriteInt(_prevVersion);
            writer.WriteString(_changeset);
            writer.WriteString(_sqlBefore);
        }
    }

    /// <summary>
    /// Typed array of ChangesetInfo records; the constructors only forward to ObjectArray.
    /// </summary>
    public class ChangesetInfoList : ObjectArray<ChangesetInfo>
    {
        public ChangesetInfoList(ChangesetInfo[] array) : base (array)
        {
        }

        public ChangesetInfoList(IValueReader dictionary) : base (dictionary)
        {
        }

        public ChangesetInfoList(IValueReader dictionary, bool ignoreMissing) : base (dictionary, ignoreMissing)
        {
        }
    }
    public partial struct ChangesetDetail : IEventSubscriber
    {
        /// <summary>
        /// Carries the same three pieces as ChangesetInfo, but in a different wire order (int,
        /// string, bytes), and the changeset is held as a ByteArray instead of a string.
        /// </summary>
        int _prevVersion;
        string _sqlBefore;
        /// <summary>
        /// ByteArray reads and writes itself: Read builds it from the reader, and Write calls its
        /// own Write.
        /// </summary>
        ByteArray _changeset;

        #region Constructors
        public ChangesetDetail(int prevVersion, string sqlBefore, ByteArray changeset)
        {
            this = new ChangesetDetail();
            PrevVersion = prevVersion;
            SqlBefore = sqlBefore;
            Changeset = changeset;
        }
        public ChangesetDetail(IValueReader dict)
        {
            this = new ChangesetDetail();
            // The ignoreMissing flag again comes from ConfigValues, under this type's key.
            Read(dict, ConfigValues.Get(15792) != 0);
        }
        public ChangesetDetail(IValueReader dict, bool ignoreMissing)
        {
            this = new ChangesetDetail();
            Read(dict, ignoreMissing);
        }
        #endregion

        #region Properties
        public int PrevVersion
        {
            get
            {
                try
                {
                    return _prevVersion;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _prevVersion = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public string SqlBefore
        {
            get
            {
                try
                {
                    return _sqlBefore;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _sqlBefore = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public ByteArray Changeset
        {
            get
            {
                try
                {
                    return _changeset;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _changeset = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// The ByteArray is built from the reader only after the int and the string are consumed,
        /// so it takes whatever encoding ByteArray defines from that point in the stream.
        /// </summary>
        public void Read(IValueReader reader, bool ignoreMissing)
        {
            _prevVersion = reader.ReadInt();
            _sqlBefore = reader.ReadString();
            _changeset = new ByteArray(reader);
        }

        /// <summary>
        /// Must stay in step with Read: the int, the string, then the ByteArray writing itself.
        /// </summary>
        public void Write(IValueReader writer)
        {
            writer.WriteInt(_prevVersion);
            writer.WriteString(_sqlBefore);
            _changeset.Write(writer);
        }
    }

    /// <summary>
    /// Typed array of ChangesetDetail records; the constructors only forward to ObjectArray.
    /// </summary>
    public class ChangesetDetailList : ObjectArray<ChangesetDetail>
    {
        public ChangesetDetailList(ChangesetDetail[] array) : base (array)
        {
        }

        public ChangesetDetailList(IValueReader dictionary) : base (dictionary)
        {
        }

        public ChangesetDetailList(IValueReader dictionary, bool ignoreMissing) : base (dictionary, ignoreMissing)
        {
        }
    }
    public partial struct ServerStatistics : IEventSubscriber
    {
        /// <summary>
        /// Eleven int counters followed by three strings; Read and Write walk them in exactly this
        /// order.
        /// </summary>
        int _connectedClients;
        int _connectedStations;
        int _connectedConsoles;
        int _rpcCallCount;
        int _rpcResultCount;
        int _subscribeCount;
        int _publishedEventCount;
        int _helloCount;
        int _helloRejectedCount;
        int _errorCount;
        int _urlBlockedCount;
        string _stationAppVersions;
        string _stationWinOsNames;
        string _consoleWinOsNames;

        #region Constructors
        /// <summary>
        /// Takes fourteen arguments, one per field, and assigns them through the properties in
        /// declaration order.
        /// </summary>
        public ServerStatistics(int connectedClients, int connectedStations, int connectedConsoles, int rpcCallCount, int rpcResultCount, int subscribeCount, int publishedEventCount, int helloCount, int helloRejectedCount, int errorCount, int urlBlockedCount, string stationAppVersions, string stationWinOsNames, string consoleWinOsNames)
        {
            this = new ServerStatistics();
            ConnectedClients = connectedClients;
            ConnectedStations = connectedStations;
            ConnectedConsoles = connectedConsoles;
            RpcCallCount = rpcCallCount;
            RpcResultCount = rpcResultCount;
            SubscribeCount = subscribeCount;
            PublishedEventCount = publishedEventCount;
            HelloCount = helloCount;
            HelloRejectedCount = helloRejectedCount;
            ErrorCount = errorCount;
            UrlBlockedCount = urlBlockedCount;
            StationAppVersions = stationAppVersions;
            StationWinOsNames = stationWinOsNames;
            ConsoleWinOsNames = consoleWinOsNames;
        }
        public ServerStatistics(IValueReader dict)
        {
            this = new ServerStatistics();
            // The ignoreMissing flag comes from ConfigValues under this type's key.
            Read(dict, ConfigValues.Get(15852) != 0);
        }
        public ServerStatistics(IValueReader dict, bool ignoreMissing)
        {
            this = new ServerStatistics();
            Read(dict, ignoreMissing);
        }
        #endregion

        #region Properties
        public int ConnectedClients
        {
            get
            {
                try
                {
                    return _connectedClients;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _connectedClients = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int ConnectedStations
        {
            get
            {
                try
                {
                    return _connectedStations;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _connectedStations = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int ConnectedConsoles
        {
            get
            {
                try
                {
                    return _connectedConsoles;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _connectedConsoles = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int RpcCallCount
        {
            get
            {
                try
                {
                    return _rpcCallCount;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _rpcCallCount = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int RpcResultCount
        {
            get
            {
                try
                {
                    return _rpcResultCount;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _rpcResultCount = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int SubscribeCount
        {
            get
            {
                try
                {
                    return _subscribeCount;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _subscribeCount = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int PublishedEventCount
        {
            get
            {
                try
                {
                    return _publishedEventCount;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _publishedEventCount = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int HelloCount
        {
            get
            {
                try
                {
                    return _helloCount;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _helloCount = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int HelloRejectedCount
        {
            get
            {
                try
                {
                    return _helloRejectedCount;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _helloRejectedCount = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int ErrorCount
        {
            get
            {
                try
                {
                    return _errorCount;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _errorCount = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public int UrlBlockedCount
        {
            get
            {
                try
                {
                    return _urlBlockedCount;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _urlBlockedCount = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public string StationAppVersions
        {
            get
            {
                try
                {
                    return _stationAppVersions;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _stationAppVersions = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public string StationWinOsNames
        {
            get
            {
                try
                {
                    return _stationWinOsNames;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _stationWinOsNames = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public string ConsoleWinOsNames
        {
            get
            {
                try
                {
                    return _consoleWinOsNames;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _consoleWinOsNames = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// Position decides meaning: the fourth int read is always taken as the RPC call count,
        /// whatever the writer meant. Adding a counter means adding a read here and a write in
        /// Write at the same position; otherwise every later field shifts by one.
        /// </summary>
        public void Read(IValueReader reader, bool ignoreMissing)
        {
            _connectedClients = reader.ReadInt();
            _connectedStations = reader.ReadInt();
            _connectedConsoles = reader.ReadInt();
            _rpcCallCount = reader.ReadInt();
            _rpcResultCount = reader.ReadInt();
            _subscribeCount = reader.ReadInt();
            _publishedEventCount = reader.ReadInt();
            _helloCount = reader.ReadInt();
            _helloRejectedCount = reader.ReadInt();
            _errorCount = reader.ReadInt();
            _urlBlockedCount = reader.ReadInt();
            _stationAppVersions = reader.ReadString();
            _stationWinOsNames = reader.ReadString();
            _consoleWinOsNames = reader.ReadString();
        }

        /// <summary>
        /// Same fourteen values in the same order as Read: eleven ints, then three strings.
        /// </summary>
        public void Write(IValueReader writer)
        {
            writer.WriteInt(_connectedClients);
            writer.WriteInt(_connectedStations);
            writer.WriteInt(_connectedConsoles);
            writer.WriteInt(_rpcCallCount);
            writer.WriteInt(_rpcResultCount);
            writer.WriteInt(_subscribeCount);
            writer.WriteInt(_publishedEventCount);
            writer.WriteInt(_helloCount);
            writer.WriteInt(_helloRejectedCount);
            writer.WriteInt(_errorCount);
            writer.WriteInt(_urlBlockedCount);
            writer.WriteString(_stationAppVersions);
            writer.WriteString(_stationWinOsNames);
            writer.WriteString(_consoleWinOsNames);
        }
    }

    /// <summary>
    /// Typed array of ServerStatistics records; the constructors only forward to ObjectArray.
    /// </summary>
    public class ServerStatisticsList : ObjectArray<ServerStatistics>
    {
        public ServerStatisticsList(ServerStatistics[] array) : base (array)
        {
        }

        public ServerStatisticsList(IValueReader dictionary) : base (dictionary)
        {
        }

        public ServerStatisticsList(IValueReader dictionary, bool ignoreMissing) : base (dictionary, ignoreMissing)
        {
        }
    }
    public partial struct MacListEntry : IEventSubscriber
    {
        /// <summary>
        /// The whole entry is one string; nothing here splits it or checks its contents.
        /// </summary>
        string _macList;

        #region Constructors
        public MacListEntry(string macList)
        {
            this = new MacListEntry();
            MacList = macList;
        }
        public MacListEntry(IValueReader dict)
        {
            this = new MacListEntry();
            // The ignoreMissing flag comes from ConfigValues under this type's key.
            Read(dict, ConfigValues.Get(15860) != 0);
        }
        public MacListEntry(IValueReader dict, bool ignoreMissing)
        {
            this = new MacListEntry();
            Read(dict, ignoreMissing);
        }
        #endregion

        #region Properties
        public string MacList
        {
            get
            {
                try
                {
                    return _macList;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _macList = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// Takes exactly one string from the reader.
        /// </summary>
        public void Read(IValueReader reader, bool ignoreMissing)
        {
            _macList = reader.ReadString();
        }

        public void Write(IValueReader writer)
        {
            writer.WriteString(_macList);
        }
    }

    /// <summary>
    /// Typed array of MacListEntry records; the constructors only forward to ObjectArray.
    /// </summary>
    public class MacListEntryList : ObjectArray<MacListEntry>
    {
        public MacListEntryList(MacListEntry[] array) : base (array)
        {
        }

        public MacListEntryList(IValueReader dictionary) : base (dictionary)
        {
        }

        public MacListEntryList(IValueReader dictionary, bool ignoreMissing) : base (dictionary, ignoreMissing)
        {
        }
    }
    public partial struct ClientFilesVersion : IEventSubscriber
    {
        /// <summary>
        /// Wire order is clientId, then filesVersions, both strings.
        /// </summary>
        string _clientId;
        string _filesVersions;

        #region Constructors
        public ClientFilesVersion(string clientId, string filesVersions)
        {
            this = new ClientFilesVersion();
            ClientId = clientId;
            FilesVersions = filesVersions;
        }
        public ClientFilesVersion(IValueReader dict)
        {
            this = new ClientFilesVersion();
            Read(dict, ConfigValues.Get(15872) != 0);
        }
        public ClientFilesVersion(IValueReader dict, bool ignoreMissing)
        {
            this = new ClientFilesVersion();
            Read(dict, ignoreMissing);
        }
        #endregion

        #region Properties
        public string ClientId
        {
            get
            {
                try
                {
                    return _clientId;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _clientId = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        public string FilesVersions
        {
            get
            {
                try
                {
                    return _filesVersions;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _filesVersions = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// Reads clientId before filesVersions; Write below keeps the same order.
        /// </summary>
        public void Read(IValueReader reader, bool ignoreMissing)
        {
            _clientId = reader.ReadString();
            _filesVersions = reader.ReadString();
        }

        public void Write(IValueReader writer)
        {
            writer.WriteString(_clientId);
            writer.WriteString(_filesVersions);
        }
    }

    /// <summary>
    /// Typed array of ClientFilesVersion records; the constructors only forward to ObjectArray.
    /// </summary>
    public class ClientFilesVersionList : ObjectArray<ClientFilesVersion>
    {
        public ClientFilesVersionList(ClientFilesVersion[] array) : base (array)
        {
        }

        public ClientFilesVersionList(IValueReader dictionary) : base (dictionary)
        {
        }

        public ClientFilesVersionList(IValueReader dictionary, bool ignoreMissing) : base (dictionary, ignoreMissing)
        {
        }
    }
    public partial struct ClientRecord : IEventSubscriber
    {
        /// <summary>
        /// Same single-string layout as ClientIdentity, but a separate type with its own
        /// ConfigValues key.
        /// </summary>
        string _clientId;

        #region Constructors
        public ClientRecord(string clientId)
        {
            this = new ClientRecord();
            ClientId = clientId;
        }
        public ClientRecord(IValueReader dict)
        {
            this = new ClientRecord();
            Read(dict, ConfigValues.Get(15880) != 0);
        }
        public ClientRecord(IValueReader dict, bool ignoreMissing)
        {
            this = new ClientRecord();
            Read(dict, ignoreMissing);
        }
        #endregion

        #region Properties
        public string ClientId
        {
            get
            {
                try
                {
                    return _clientId;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _clientId = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }
        #endregion

        /// <summary>
        /// Takes exactly one string from the reader.
        /// </summary>
        public void Read(IValueReader reader, bool ignoreMissing)
        {
            _clientId = reader.ReadString();
        }

        public void Write(IValueReader writer)
        {
            writer.WriteString(_clientId);
        }
    }

    /// <summary>
    /// Typed array of ClientRecord records; the constructors only forward to ObjectArray.
    /// </summary>
    public class ClientRecordList : ObjectArray<ClientRecord>
    {
        public ClientRecordList(ClientRecord[] array) : base (array)
        {
        }

        public ClientRecordList(IValueReader dictionary) : base (dictionary)
        {
        }

        public ClientRecordList(IValueReader dictionary, bool ignoreMissing) : base (dictionary, ignoreMissing)
        {
        }
    }
    #endregion

    #region Consts
    
    /// <summary>
    /// Static fields shared across the whole process. None is assigned here, so each reads as zero
    /// until other code sets it.
    /// </summary>
    public class ProtocolConstants
    {
        public static int
            protocolVersion;

        public static ushort
            headerSize,
            optionsSize,
            chunkSize,
            paddingSize,
            maxCount,
            minCount;
    }
    #endregion

}

namespace ZProto
{
    /// <summary>
    /// Ties an outgoing call's event to a TaskCompletionSource&lt;T&gt; whose Task the caller can
    /// await. As an IAsyncOperation it can be cancelled or failed from outside, for example by
    /// Dispose cancelling every pending operation.
    /// </summary>
    internal class ApiCallTask<T> : FileTransfer.IAsyncOperation
    {
        public ApiCallTask(FileTransfer.ZProtoClient.ZProtoEvent @event)
        {
            Event = @event;
            // Created in the constructor, so Cancel and SetException always have a source to
            // complete.
            TaskCompletionSource = new System.Threading.Tasks.TaskCompletionSource<T>();
            // UTC creation instant, so time measured from it is not shifted by local time-zone or
            // daylight-saving changes.
            StartTime = System.DateTime.UtcNow;
        }

        public FileTransfer.ZProtoClient.ZProtoEvent Event { get; private set; }
        public System.DateTime StartTime { get; private set; }
        public System.Threading.Tasks.TaskCompletionSource<T> TaskCompletionSource { get; private set; }

        public void Cancel()
        {
            // TrySetCanceled returns false instead of throwing when the task has already finished,
            // so a cancel after a result, or a second cancel, leaves the task unchanged.
            TaskCompletionSource.TrySetCanceled();
        }

        public void SetException(System.Exception ex)
        {
            // Same rule as Cancel: whichever completion comes first wins, and later ones are
            // ignored.
            TaskCompletionSource.TrySetException(ex);
        }
    }
}
namespace FileTransfer
{
    #region Classes
    public abstract partial class ZProtoClient : IDisposable
    {
        #region Fields
        /// <summary>
        /// Data for the event being run. OnReceiveReady rebuilds it from each inbound message, and
        /// a Raise fill action can set it for outside events.
        /// </summary>
        protected ZProtoFrame frame;
        /// <summary>
        /// Null until Open and again after Close; Close and Dispose both check for null before
        /// using it.
        /// </summary>
        protected DealerSocket dealerSocket;
        /// <summary>
        /// A single outgoing message object created in the constructor and kept for the client's
        /// lifetime.
        /// </summary>
        protected ZProtoMessage outbox;
        /// <summary>
        /// Created in Start. It runs the socket and timer callbacks and also acts as the
        /// TaskScheduler for the tasks in Raise and Dispose, so all of that work runs on the worker
        /// thread.
        /// </summary>
        protected NetMQPoller poller;
        /// <summary>
        /// Operations registered by Expect and removed by Done; Dispose cancels whatever is still
        /// listed.
        /// </summary>
        private List<IAsyncOperation> pendingOperations;
        private NetMQTimer heartbeatTimer;
        private NetMQTimer expiryTimer;
        /// <summary>
        /// Runs Run, which blocks inside poller.Run until Dispose stops the poller.
        /// </summary>
        private readonly Thread workerThread;
        /// <summary>
        /// Readonly reference, but its Enable flag is switched after every state change in Execute.
        /// </summary>
        private readonly NetMQTimer reconnectTimer;
        /// <summary>
        /// True only while Run is inside poller.Run; Dispose checks it to decide whether a
        /// CloseConnection task can still be scheduled.
        /// </summary>
        private bool running;
        private ZProtoEvent currentEvent;
        /// <summary>
        /// Execute keeps looping while this is not NULL; the catch in Execute sets it to
        /// BadEndpoint or Error.
        /// </summary>
        private ZProtoEvent nextEvent;
        /// <summary>
        /// Reset before each transition and set when a step throws; while set, the state change for
        /// that row is skipped.
        /// </summary>
        private bool exceptionRaised;
        private ZProtoEvent previousEvent;
        /// <summary>
        /// Never holds Defaults, because no row moves to it; that value only names the fallback
        /// rows.
        /// </summary>
        private ZProtoState state;
        /// <summary>
        /// Recomputed after every state change as state == Connected; IsConnected returns it.
        /// </summary>
        private bool connected;
        private ZProtoEvent externalEvent;
        /// <summary>
        /// Set once by Dispose. After that, Execute stops looping and a second Dispose returns at
        /// once.
        /// </summary>
        private bool terminated;
        private bool _verbose;
        /// <summary>
        /// Set by Execute when a step throws, by OnReceiveReady on a protocol failure, or from an
        /// Error message's code.
        /// </summary>
        private int _status;
        private string _reason;
        #endregion

        #region Steps
        /// <summary>
        /// Each step is written by the subclass. Execute calls them in the order a row lists, and a
        /// step that throws skips the rest of that row.
        /// </summary>
        protected abstract void SetHelloIdentity();
        protected abstract void OpenSocket();
        protected abstract void SendHello();
        protected abstract void LogBadEndpoint();
        protected abstract void LogWelcome();
        protected abstract void ReportConnected();
        protected abstract void SubscribeTopics();
        protected abstract void LogRejected();
        protected abstract void CloseSocket();
        protected abstract void LogExpired();
        protected abstract void ReportDisconnected();
        protected abstract void RefuseCall();
        protected abstract void SendCallResult();
        protected abstract void CompleteCall();
        protected abstract void RegisterCall();
        protected abstract void SendCallToStation();
        protected abstract void DeliverEvent();
        protected abstract void LogSubscribed();
        protected abstract void KeepTopic();
        protected abstract void SendSubscribe();
        protected abstract void NumberPublish();
        protected abstract void SendPublish();
        protected abstract void SendDown();
        protected abstract void FailPendingCalls();
        protected abstract void SendPing();
        protected abstract void ExpireCalls();
        protected abstract void LogPong();
        protected abstract void LogDown();
        protected abstract void LogError();
        protected abstract void ResetTopics();
        protected abstract void LogReconnecting();
        protected abstract void LogNoWelcome();
        protected abstract void IgnoreEvent();
        #endregion

        #region Constructor
        public ZProtoClient()
        {
            // The constructor only prepares. Nothing runs until Start builds the table, creates
            // the poller and starts the thread.
            frame = default(ZProtoFrame);
            pendingOperations = new List<IAsyncOperation>();
            outbox = new ZProtoMessage();
            // Each timer takes its interval and its starting Enable flag from ConfigValues. The
            // heartbeat, expiry and reconnect ticks become Heartbeat, Expired and Connect events.
            heartbeatTimer = new NetMQTimer(ConfigValues.Get(17920));
            heartbeatTimer.Enable = ConfigValues.Get(17924) != 0;
            heartbeatTimer.Elapsed += OnHeartbeatTimer;
            expiryTimer = new NetMQTimer(ConfigValues.Get(17928));
            expiryTimer.Enable = ConfigValues.Get(17932) != 0;
            expiryTimer.Elapsed += OnExpiryTimer;
            // Created here but not started; Start marks it as a background thread and then starts
            // it.
            workerThread = new Thread(Run);
            workerThread.Name = ResourceLookup.GetString(50952);
            reconnectTimer = new NetMQTimer(ConfigValues.Get(17936));
            reconnectTimer.Enable = ConfigValues.Get(17940) != 0;
            reconnectTimer.Elapsed += OnReconnectTimer;
            externalEvent = (ZProtoEvent)ConfigValues.Get(17944);
            // Puts the machine in Start, so the first SetIdentityParams and Connect find their
            // rows.
            ResetState();
        }
        #endregion

        #region Props
        public bool Verbose
        {
            get
            {
                try
                {
                    return _verbose;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            set
            {
                try
                {
                    _verbose = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Written only inside this class; it holds the code of the last failure seen.
        /// </summary>
        public int Status
        {
            get
            {
                try
                {
                    return _status;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _status = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        /// <summary>
        /// Text that goes with Status: a caught exception's message, or the reason sent in an Error
        /// message.
        /// </summary>
        public string Reason
        {
            get
            {
                try
                {
                    return _reason;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this);
                    throw;
                }
            }
            private set
            {
                try
                {
                    _reason = value;
                }
                catch (Exception ex)
                {
                    ExceptionLogger.DoException(ex, this, value);
                    throw;
                }
            }
        }

        #endregion

        public void Dispose()
        {
            try
            {
                // The disposing flag comes from ConfigValues rather than being fixed.
                // GC.SuppressFinalize runs only if Dispose(bool) returns without throwing.
                Dispose(ConfigValues.Get(17028) != 0);
                GC.SuppressFinalize(this);
            }
            catch (Exception ex)
            {
                ExceptionLogger.DoException(ex, this);
                throw;
            }
        }

        /// <summary>
        /// A mutable struct held in a field, so it is changed in place through the field.
        /// OnReceiveReady replaces it whole for each message and keeps only the address.
        /// </summary>
        protected struct ZProtoFrame
        {
            public string signature;
            public uint flags;
            public byte version;
            public string sender;
            public string subject;
            public string body;
            public string headers;
            public NetMQMessage payload;
            public string address;
            public string identity;
            public string method;
            /// <summary>
            /// Each member is filled only by the message types that carry it; OnReceiveReady leaves
            /// the others at their defaults.
            /// </summary>
            public ushort length;
            public string token;
            public string reply;
        }

        #region Events
        /// <summary>
        /// NULL is zero and means no event: Execute's loop does not start on it, and OnReceiveReady
        /// passes it for a message type it does not map.
        /// </summary>
        public enum ZProtoEvent
        {
            NULL,
            SetIdentityParams,
            Connect,
            BadEndpoint,

            Welcome,
            Reject,
            Expired,
            RpcCall,
            RpcResult,
            SendRpcCall,
            SendRpcResultDirectly,
            SendRpcResult,
            Event,
            Subscribed,
            Subscribe,
            SendSubscribeMessageDirectly,
            Publish,
            SendPublishMessageDirectly,
            CloseConnection,
            Heartbeat,
            Pong,
            Down,
            Error,
            ResetToStart
        }
        #endregion

        private enum ZProtoState
        {
            /// <summary>
            /// Numbering starts at 1, so 0, which names no state, can mean "stay" in a Transition's
            /// Next.
            /// </summary>
            Start = 1,
            Connecting,
            Reconnecting,
            Connected,
            Defaults
        }

        /// <summary>
        /// Checked at every state change: the reconnect timer runs only in Reconnecting while this
        /// is true. When false, the client waits in Reconnecting until something else raises
        /// Connect.
        /// </summary>
        public bool AutoReconnect { get; set; }

        /// <summary>
        /// True while the router has welcomed this client.
        /// </summary>
        public bool IsConnected
        {
            get { return connected; }
        }

        /// <summary>
        /// What an event does in a state: its steps in order, then the state it moves to (0: it
        /// stays). An event with no row in the current state takes its Defaults row; one with
        /// neither runs IgnoreEvent.
        /// </summary>
        private struct Transition
        {
            public ZProtoState Next;
            public Action[] Steps;
        }

        /// <summary>
        /// Maps state, then event, to a transition. BuildTable fills it in Start, so no event can
        /// be executed before Start.
        /// </summary>
        private Dictionary<ZProtoState, Dictionary<ZProtoEvent, Transition>> table;

        private void BuildTable()
        {
            // Every state, Defaults included, gets an empty inner dictionary first, so
            // table[state] in Execute always finds an entry.
            table = new Dictionary<ZProtoState, Dictionary<ZProtoEvent, Transition>>();
            foreach (ZProtoState s in Enum.GetValues(typeof(ZProtoState)))
                table[s] = new Dictionary<ZProtoEvent, Transition>();
            // A Next of 0 keeps the current state; here the client stays in Start.
            Row(ZProtoState.Start, ZProtoEvent.SetIdentityParams, 0, SetHelloIdentity);
            // Connect from Start or from Reconnecting opens the socket, sends hello and moves to
            // Connecting. Execute then arms the expiry timer, so if no Welcome arrives in time, an
            // Expired event follows.
            Row(ZProtoState.Start, ZProtoEvent.Connect, ZProtoState.Connecting, OpenSocket, SendHello);
            Row(ZProtoState.Reconnecting, ZProtoEvent.Connect, ZProtoState.Connecting, LogReconnecting, OpenSocket, SendHello);
            // A Defaults row applies in any state without its own row. After a failed Connect,
            // this sends the client back to Start.
            Row(ZProtoState.Defaults, ZProtoEvent.BadEndpoint, ZProtoState.Start, LogBadEndpoint);
            Row(ZProtoState.Connecting, ZProtoEvent.Welcome, ZProtoState.Connected, LogWelcome, ReportConnected, SubscribeTopics);
            Row(ZProtoState.Connecting, ZProtoEvent.Reject, ZProtoState.Start, LogRejected, CloseSocket);
            // Without a Welcome before expiry, the client goes to Reconnecting rather than Start,
            // so the reconnect timer can try again.
            Row(ZProtoState.Connecting, ZProtoEvent.Expired, ZProtoState.Reconnecting, LogNoWelcome, CloseSocket);
            // Silence while connected also fails the pending calls, because their answers can no
            // longer arrive on the closed socket.
            Row(ZProtoState.Connected, ZProtoEvent.Expired, ZProtoState.Reconnecting, LogExpired, CloseSocket, ReportDisconnected, FailPendingCalls);
            Row(ZProtoState.Connected, ZProtoEvent.Heartbeat, 0, SendPing, ExpireCalls);
            Row(ZProtoState.Connected, ZProtoEvent.Pong, 0, LogPong);
            Row(ZProtoState.Connected, ZProtoEvent.Subscribe, 0, KeepTopic, SendSubscribe);
            // Outside Connected, Subscribe only keeps the topic; nothing is sent.
            Row(ZProtoState.Defaults, ZProtoEvent.Subscribe, 0, KeepTopic);
            Row(ZProtoState.Connected, ZProtoEvent.SendSubscribeMessageDirectly, 0, SendSubscribe);
            Row(ZProtoState.Connected, ZProtoEvent.Subscribed, 0, LogSubscribed);
            Row(ZProtoState.Connected, ZProtoEvent.Event, 0, DeliverEvent);
            Row(ZProtoState.Connected, ZProtoEvent.SendRpcCall, 0, RegisterCall, SendCallToStation);
            // Outside Connected, a call is still registered and then failed straight away, so its
            // caller gets an outcome instead of waiting.
            Row(ZProtoState.Defaults, ZProtoEvent.SendRpcCall, 0, RegisterCall, FailPendingCalls);
            Row(ZProtoState.Connected, ZProtoEvent.RpcResult, 0, CompleteCall);
            // An incoming call is refused, and the result is sent back.
            Row(ZProtoState.Connected, ZProtoEvent.RpcCall, 0, RefuseCall, SendCallResult);
            Row(ZProtoState.Connected, ZProtoEvent.SendRpcResult, 0, SendCallResult);
            Row(ZProtoState.Connected, ZProtoEvent.SendRpcResultDirectly, 0, SendCallResult);
            Row(ZProtoState.Connected, ZProtoEvent.Publish, 0, NumberPublish, SendPublish);
            Row(ZProtoState.Connected, ZProtoEvent.SendPublishMessageDirectly, 0, SendPublish);
            Row(ZProtoState.Connected, ZProtoEvent.Down, ZProtoState.Reconnecting, LogDown, CloseSocket, ReportDisconnected, FailPendingCalls);
            // A server or step error while connected tears the link down the same way Down does;
            // in other states, the Defaults row only logs it.
            Row(ZProtoState.Connected, ZProtoEvent.Error, ZProtoState.Reconnecting, LogError, CloseSocket, ReportDisconnected, FailPendingCalls);
            Row(ZProtoState.Defaults, ZProtoEvent.Error, 0, LogError);
            // CloseConnection and ResetToStart work from any state and end in Start.
            // CloseConnection first sends down, while ResetToStart first resets topics.
            Row(ZProtoState.Defaults, ZProtoEvent.CloseConnection, ZProtoState.Start, SendDown, CloseSocket, ReportDisconnected, FailPendingCalls);
            Row(ZProtoState.Defaults, ZProtoEvent.ResetToStart, ZProtoState.Start, ResetTopics, CloseSocket, ReportDisconnected, FailPendingCalls);
        }

        private void Row(ZProtoState s, ZProtoEvent e, ZProtoState next, params Action[] steps)
        {
            // Uses indexer assignment, so a second Row for the same state and event replaces the
            // first instead of throwing.
            table[s][e] = new Transition { Next = next, Steps = steps };
        }

        /// <summary>
        /// Starts the worker thread and connects to the endpoint: SetIdentityParams, then Connect.
        /// </summary>
        protected void Start(string endpoint)
        {
            // Stored before anything runs; OnReceiveReady copies it into each new frame, so it is
            // still there for later reconnects.
            frame.address = endpoint;
            BuildTable();
            // The poller starts with only the three timers; Open adds the socket later.
            poller = new NetMQPoller { heartbeatTimer, expiryTimer, reconnectTimer };
            // A background thread does not keep the process alive once the foreground threads end.
            workerThread.IsBackground = true;
            workerThread.Start();
            // Waits up to five seconds for the poller loop to start, so the tasks scheduled below
            // have a running scheduler.
            SpinWait.SpinUntil(() => poller.IsRunning, 5000);
            // Both go to the poller's queue in this order, so the identity is set before Connect
            // opens the socket.
            Raise(ZProtoEvent.SetIdentityParams, null);
            Raise(ZProtoEvent.Connect, null);
        }

        /// <summary>
        /// Runs an event from outside on the worker thread, after fill (if any) set the frame
        /// for it there.
        /// </summary>
        protected void Raise(ZProtoEvent @event, Action fill)
        {
            // Starting the Task on the poller, which is a TaskScheduler, runs it on the worker
            // thread between socket and timer callbacks rather than on the caller's thread.
            new System.Threading.Tasks.Task(() =>
            {
                // The fill action runs first, so the steps of the event can read the frame fields
                // it set.
                if (fill != null)
                    fill();
                externalEvent = @event;
                Execute(externalEvent);
            }).Start(poller);
        }

        /// <summary>
        /// Opens the dealer socket to the endpoint; its messages become events.
        /// </summary>
        protected void Open(string endpoint)
        {
            dealerSocket = new DealerSocket();
            // With zero linger, disposing the socket drops any unsent messages at once instead of
            // waiting to flush them.
            dealerSocket.Options.Linger = TimeSpan.Zero;
            dealerSocket.ReceiveReady += OnReceiveReady;
            dealerSocket.Connect(endpoint);
            // Adding the socket to the poller makes ReceiveReady fire on the worker thread, where
            // Execute runs.
            poller.Add(dealerSocket);
        }

        protected void Close()
        {
            // Makes Close harmless when no socket is open, for example when ResetToStart runs
            // CloseSocket from Start.
            if (dealerSocket == null)
                return;
            // The socket is taken out of the poller before it is disposed, so the poller never
            // polls a disposed socket.
            poller.Remove(dealerSocket);
            dealerSocket.Dispose();
            dealerSocket = null;
        }

        /// <summary>
        /// Calls awaiting their answer, cancelled on Dispose.
        /// </summary>
        internal void Expect(IAsyncOperation operation)
        {
            // There is no duplicate check: adding the same operation twice stores it twice, and
            // Done removes only one copy.
            pendingOperations.Add(operation);
        }

        internal void Done(IAsyncOperation operation)
        {
            // List.Remove returns false and changes nothing for an operation that is not listed.
            pendingOperations.Remove(operation);
        }

        /// <summary>
        /// Runs the event, and each event its steps raise, by the table. A step that throws ends
        /// its transition (the state stays) and raises BadEndpoint after Connect, else Error.
        /// </summary>
        private void Execute(ZProtoEvent @event)
        {
            nextEvent = @event;
            // Each pass clears nextEvent, so the loop ends unless that pass's steps or its catch
            // set a new event.
            while (nextEvent != ZProtoEvent.NULL && !terminated)
            {
                previousEvent = currentEvent;
                currentEvent = nextEvent;
                nextEvent = ZProtoEvent.NULL;
                Transition transition;
                // Looks in the current state's rows first, then in Defaults. For example,
                // Subscribe in Connecting has no own row, so it takes the Defaults row and runs
                // only KeepTopic.
                if (!table[state].TryGetValue(currentEvent, out transition) && !table[ZProtoState.Defaults].TryGetValue(currentEvent, out transition))
                    transition = new Transition { Steps = new Action[] { IgnoreEvent } };
                exceptionRaised = false;
                foreach (Action step in transition.Steps)
                {
                    try
                    {
                        step();
                    }
                    catch (Exception ex)
                    {
                        // Example: in Start, Connect runs OpenSocket, which throws. The rest of
                        // the row is skipped, the state stays Start, and the next pass runs
                        // BadEndpoint from its Defaults row.
                        exceptionRaised = true;
                        Status = ErrorCodes.internalErrorCode;
                        Reason = ex.Message;
                        // A failing step on any event other than Connect becomes Error, which in
                        // Connected moves the client to Reconnecting.
                        nextEvent = currentEvent == ZProtoEvent.Connect ? ZProtoEvent.BadEndpoint : ZProtoEvent.Error;
                        break;
                    }
                }
                // Only a row that ran all its steps changes state.
                if (!exceptionRaised && transition.Next != 0)
                {
                    state = transition.Next;
                    connected = state == ZProtoState.Connected;
                    // The reconnect timer runs only while in Reconnecting with AutoReconnect set,
                    // so leaving that state stops it.
                    reconnectTimer.Enable = state == ZProtoState.Reconnecting && AutoReconnect;
                    // Entering Connecting restarts the expiry interval, giving the router one full
                    // interval to answer the hello.
                    if (state == ZProtoState.Connecting)
                        expiryTimer.EnableAndReset();
                }
            }
        }

        /// <summary>
        /// One message from the router: the frame gets its fields, then its event runs.
        /// </summary>
        private void OnReceiveReady(object sender, NetMQSocketEventArgs e)
        {
            // A fresh message object for each receive, so no fields are left over from the
            // previous message.
            ZProtoMessage inbox = new ZProtoMessage();
            try
            {
                inbox.Receive(dealerSocket);
            }
            catch (ZProtoMessage.ProtocolException ex)
            {
                Status = ErrorCodes.internalErrorCode;
                Reason = ex.Message;
                // A malformed message runs as Error, which in Connected tears the link down.
                Execute(ZProtoEvent.Error);
                return;
            }
            // Any well-formed message counts as a sign of life and restarts the expiry interval.
            expiryTimer.EnableAndReset();
            // The frame is rebuilt so no field from the previous message carries over; only the
            // endpoint address is kept.
            frame = new ZProtoFrame { address = frame.address, signature = inbox.TypeName };
            ZProtoEvent @event = ZProtoEvent.NULL;
            switch (inbox.Id)
            {
                case ZProtoMessage.MessageType.Welcome2:
                    frame.body = inbox.Welcome.YourIp;
                    @event = ZProtoEvent.Welcome;
                    break;
                case ZProtoMessage.MessageType.Reject2:
                    @event = ZProtoEvent.Reject;
                    break;
                case ZProtoMessage.MessageType.Pong2:
                    @event = ZProtoEvent.Pong;
                    break;
                case ZProtoMessage.MessageType.Subscribed2:
                    frame.subject = inbox.Subscribed.Topic;
                    @event = ZProtoEvent.Subscribed;
                    break;
                case ZProtoMessage.MessageType.Event2:
                    frame.sender = inbox.Event.StationId;
                    frame.identity = inbox.Event.PublishId;
                    frame.subject = inbox.Event.Topic;
                    frame.payload = inbox.Event.Content;
                    @event = ZProtoEvent.Event;
                    break;
                case ZProtoMessage.MessageType.RpcCall2:
                    frame.identity = inbox.RpcCall.RequestId;
                    frame.sender = inbox.RpcCall.CallerId;
                    frame.payload = inbox.RpcCall.Content;
                    @event = ZProtoEvent.RpcCall;
                    break;
                case ZProtoMessage.MessageType.RpcResult2:
                    frame.identity = inbox.RpcResult.RequestId;
                    // The call's result code travels in flags, with its content in payload.
                    frame.flags = inbox.RpcResult.Result;
                    frame.payload = inbox.RpcResult.Content;
                    @event = ZProtoEvent.RpcResult;
                    break;
                case ZProtoMessage.MessageType.Error2:
                    // Status and Reason are set before Error runs, so the steps of Error can read
                    // the router's code and reason.
                    Status = inbox.Error.ErrorCode;
                    Reason = inbox.Error.ErrorReason;
                    @event = ZProtoEvent.Error;
                    break;
                case ZProtoMessage.MessageType.Down2:
                    @event = ZProtoEvent.Down;
                    break;
            }
            // A message type with no case leaves the event as NULL, and Execute then runs nothing.
            Execute(@event);
        }

        /// <summary>
        /// The worker thread: runs the poller of the socket and the three timers until Dispose.
        /// </summary>
        private void Run()
        {
            running = true;
            // Blocks here, running the socket, the timers and the scheduled tasks, until Dispose
            // calls poller.Stop.
            poller.Run();
            running = false;
        }

        private void OnHeartbeatTimer(object sender, NetMQTimerEventArgs e)
        {
            // Only Connected has a Heartbeat row (ping, then expire calls); in other states the
            // tick runs IgnoreEvent.
            Execute(ZProtoEvent.Heartbeat);
        }

        private void OnExpiryTimer(object sender, NetMQTimerEventArgs e)
        {
            // Fires only after a full interval with no well-formed message, because OnReceiveReady
            // restarts the interval on each one.
            Execute(ZProtoEvent.Expired);
        }

        private void OnReconnectTimer(object sender, NetMQTimerEventArgs e)
        {
            // This timer is enabled only in Reconnecting, whose Connect row logs, opens the socket
            // and sends hello again.
            Execute(ZProtoEvent.Connect);
        }

        protected void ResetState()
        {
            // Resets only the state and the event trail; the socket, timers and connected flag
            // stay as they are.
            state = ZProtoState.Start;
            currentEvent = nextEvent = previousEvent = ZProtoEvent.NULL;
            exceptionRaised = false;
        }

        /// <summary>
        /// Closes the connection on the worker thread (CloseConnection), then stops it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose returns here, since the first one sets terminated.
            if (terminated)
                return;
            if (running)
            {
                // CloseConnection runs on the worker thread like every other event, using its
                // Defaults row from whatever state the client is in.
                System.Threading.Tasks.Task close = new System.Threading.Tasks.Task(() => Execute(ZProtoEvent.CloseConnection));
                close.Start(poller);
                // Waits at most one second for the close to run, then stops the poller whether or
                // not it finished.
                close.Wait(1000);
                poller.Stop();
            }
            // Set after the close task, because Execute stops looping once terminated is true.
            terminated = true;
            // When disposing is false, pending operations, the socket and the poller are left as
            // they are.
            if (!disposing)
                return;
            // Iterates over a ToArray copy, so an operation that removes itself from the list
            // while cancelling does not break the loop.
            foreach (IAsyncOperation operation in pendingOperations.ToArray())
                operation.Cancel();
            pendingOperations.Clear();
            // The socket may still be open here, since the close path might not have run within
            // its wait.
            if (dealerSocket != null)
                dealerSocket.Dispose();
            if (poller != null)
                poller.Dispose();
        }
    }
    #endregion
}
