using System;
using System.IO;

namespace FileTransfer
{
    /// <summary>
    /// Holds the client's folder paths, settings files, login and machine fingerprint. The data
    /// folder and app settings file are fixed at construction; the other paths are rebuilt on each
    /// read.
    /// </summary>
    public class ClientSettings
    {
        string appDir;
        readonly IniFile appIniFile;
        DateTime createTime;
        readonly string dataDir;
        IniFile userIniFile;
        string userLoginAsBase64;

        public ClientSettings()
        {
            // Tracer.Apply and Marker111.Apply receive this before dataDir and appIniFile are
            // assigned, so those fields are still null when they run.
            Tracer.Apply(this, HostOptions.GetValue());
            string folder = SpecialFolderPaths.GetPath((Environment.SpecialFolder)ConfigValues.GetInt(20));
            char[] separators = CharBuffers.Create(ConfigValues.GetInt(24));
            separators[ConfigValues.GetInt(28)] = (char)ConfigValues.GetInt(32);
            dataDir = ErrorFormatter2.Combine(PathCombiner.Trim(folder, separators), ResourceLookup.GetString(238));

            Marker111.Apply(this, ClockSource.GetTime());
            // Both folders are created before the settings file is opened. CreateDirectory does
            // nothing on an existing folder, so the Exists check only skips the call.
            if (!Directory.Exists(BackupDir))
                Directory.CreateDirectory(BackupDir);
            if (!Directory.Exists(CacheDir))
                Directory.CreateDirectory(CacheDir);

            appIniFile = new IniFile(ErrorFormatter2.Combine(AssemblyLocator.GetDirectory(this), ResourceLookup.GetString(263)), ResourceLookup.GetString(190));
        }

        public string AppDir
        {
            get { return appDir; }
            internal set { appDir = value; }
        }

        public IniFile AppIniFile
        {
            get { return appIniFile; }
        }

        public DateTime CreateTime
        {
            get { return createTime; }
            internal set { createTime = value; }
        }

        public string DataDir
        {
            get
            {
                return dataDir;
            }
        }

        /// <summary>
        /// Rebuilt from the assembly folder on every read, never cached.
        /// </summary>
        public string ConfigFilePath
        {
            get
            {
                return ErrorFormatter2.Combine(AssemblyLocator.GetDirectory(this), ResourceLookup.GetString(1));
            }
        }

        public string ModulePrefix
        {
            get
            {
                return ResourceLookup.GetString(8);
            }
        }

        public string BackupDir
        {
            get
            {
                return ErrorFormatter2.Combine(AssemblyLocator.GetDirectory(this), ResourceLookup.GetString(49));
            }
        }

        public string CacheDir
        {
            get
            {
                return ErrorFormatter2.Combine(AssemblyLocator.GetDirectory(this), ResourceLookup.GetString(78));
            }
        }

        public IniFile UserIniFile
        {
            get { return userIniFile; }
            private set { userIniFile = value; }
        }

        public string UserLoginAsBase64
        {
            get { return userLoginAsBase64; }
            private set { userLoginAsBase64 = value; }
        }

        /// <summary>
        /// Recomputed from the machine id on every read.
        /// </summary>
        public string HardwareHash
        {
            get
            {
                return Marker126.Encode(HashSource.Compute(ByteSource.GetBytes(MachineIdSource.GetId())));
            }
        }
    }
}
