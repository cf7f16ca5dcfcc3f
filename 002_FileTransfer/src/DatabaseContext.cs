using System.Collections.Generic;
using System.Data;
using QuaroNor.Dto;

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
    }
}
