using System.Collections.Generic;
using System.Data;
using System.Linq;
using QuaroNor.Console.Api;
using QuaroNor.Dto;
using ServiceStack;
using ServiceStack.OrmLite;

namespace FileTransfer
{
    public partial class DatabaseContext : IRegistryAccessor
    {
        public static string DefaultConnectionString;
        private static int _cachedVersion;
        private static string _cachedPath;
        private static string _cachedName;
        private static string _cachedKey;
        private readonly string _databaseName;
        private readonly string _databaseFile;
        private List<VersionDto> _versions;
        private IDbConnection _db;

        /// <summary>
        /// This only records the file and name, and Db stays null here. The version list starts
        /// empty, never null.
        /// </summary>
        public DatabaseContext(string databaseFile, string databaseName)
        {
            _databaseFile = databaseFile;
            _databaseName = databaseName;
            _versions = new List<VersionDto>();
        }

        public IDbConnection Db
        {
            get { return _db; }
            private set { _db = value; }
        }

        /// <summary>
        /// Opens the SQLite file that holds the stored lists.
        /// </summary>
        public void Open()
        {
            Db = new OrmLiteConnectionFactory(_databaseFile).OpenDbConnection();
        }

        /// <summary>
        /// The version the named list was stored with; 0 when it was never stored.
        /// </summary>
        public int GetVersion(string name)
        {
            LoadVersions();
            VersionDto version = _versions.FirstOrDefault(v => v.Name == name);
            return version == null ? 0 : version.Version;
        }

        /// <summary>
        /// Reads the named list back from its JSON record.
        /// </summary>
        public T Load<T>(string name)
        {
            return Db.SingleById<DbEntityRecord>(name).Value.FromJson<T>();
        }

        /// <summary>
        /// Stores the value as JSON under the name, together with the version it belongs to.
        /// </summary>
        public void Save(string name, object value, int version)
        {
            LoadVersions();
            Db.CreateTableIfNotExists<DbEntityRecord>();
            Db.Save(new DbEntityRecord(name, value));
            _versions.RemoveAll(v => v.Name == name);
            _versions.Add(new VersionDto(name, version));
            Db.Save(new DbEntityRecord(VersionsRecordId, _versions));
        }

        private void LoadVersions()
        {
            if (_versions.Count > 0)
                return;
            Db.CreateTableIfNotExists<DbEntityRecord>();
            DbEntityRecord record = Db.SingleById<DbEntityRecord>(VersionsRecordId);
            if (record != null)
                _versions = record.Value.FromJson<List<VersionDto>>();
        }

        private const string VersionsRecordId = "versions";
    }
}
