/*
 * Holds the paths and identifiers the client works with: the start-up folder, a data folder under
 * a system special folder, backup and cache folders beside the assembly, and INI files. The
 * constructor fixes the start-up folder, the data folder and the creation time once, makes sure
 * the backup and cache folders exist, and then opens the application INI file. The folder and
 * config paths are rebuilt from the assembly's directory on each read. The user INI file and the
 * Base64 login have private setters that this class never calls, so they stay null.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace FileTransfer
{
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
            AppDir = Application.StartupPath;
            // The special folder comes from a configured number cast to Environment.SpecialFolder.
            string folder = Environment.GetFolderPath((Environment.SpecialFolder)ConfigValues.GetInt(20));
            // The array size, the slot and the character all come from configuration; TrimEnd then
            // removes trailing copies of that character from the folder before the data folder
            // name is joined to it.
            char[] separators = new char[ConfigValues.GetInt(24)];
            separators[ConfigValues.GetInt(28)] = (char)ConfigValues.GetInt(32);
            dataDir = Path.Combine(folder.TrimEnd(separators), ResourceLookup.GetString(238));

            CreateTime = DateTime.Now;
            // Both folders are made before the INI file is opened, so later code can write into
            // them; CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(BackupDir))
                Directory.CreateDirectory(BackupDir);
            if (!Directory.Exists(CacheDir))
                Directory.CreateDirectory(CacheDir);

            appIniFile = new IniFile(Path.Combine(AssemblyLocator.GetDirectory(this), ResourceLookup.GetString(263)), ResourceLookup.GetString(190));
        }

        public string AppDir
        {
            get { return appDir; }
            private set { appDir = value; }
        }

        public IniFile AppIniFile
        {
            get { return appIniFile; }
        }

        public DateTime CreateTime
        {
            get { return createTime; }
            private set { createTime = value; }
        }

        public string DataDir
        {
            get
            {
                return dataDir;
            }
        }

        public string ConfigFilePath
        {
            get
            {
                return Path.Combine(AssemblyLocator.GetDirectory(this), ResourceLookup.GetString(1));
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
                return Path.Combine(AssemblyLocator.GetDirectory(this), ResourceLookup.GetString(49));
            }
        }

        public string CacheDir
        {
            get
            {
                return Path.Combine(AssemblyLocator.GetDirectory(this), ResourceLookup.GetString(78));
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

        public string HardwareHash
        {
            get
            {
                // SHA-256 gives 32 bytes, which BitConverter writes as upper-case hex pairs joined
                // by dashes; removing the dashes leaves a 64-character string that depends only on
                // the machine name, so it stays the same across runs on one machine.
                using (SHA256 sha = SHA256.Create())
                    return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName))).Replace("-", string.Empty);
            }
        }
    }
}
