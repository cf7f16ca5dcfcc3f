/*
 * Reads settings from an INI file through the Win32 profile API, either from the section given at
 * construction or from any named section.
 */
using System.IO;
using System.Text;

namespace FileTransfer
{
    using System.Runtime.InteropServices;
    using System.Text;

    public class IniFile
    {
        private readonly string section;
        private readonly string path;
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string sectionName, string key, string defaultValue, StringBuilder result, int size, string filePath);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string sectionName, string key, string value, string filePath);
        public IniFile(string path, string section)
        {
            // Resolving to a full path matters because the profile API looks for a file name
            // without a full path in the Windows directory instead of the working directory.
            this.path = new FileInfo(path).FullName;
            this.section = section;
        }

        /// <summary>
        /// Reads an integer from the given section; a value that is not a number throws.
        /// </summary>
        public int GetSetting(string sectionName, string key, int defaultValue)
        {
            // The default goes in as text and comes back when the key is missing, so a missing key
            // with default 30 returns "30" and then 30.
            return int.Parse(Read(sectionName, key, defaultValue.ToString()));
        }

        /// <summary>
        /// Reads a text from this file's own section.
        /// </summary>
        public string GetValue(string key, string defaultValue)
        {
            return Read(section, key, defaultValue);
        }

        private string Read(string sectionName, string key, string defaultValue)
        {
            // Values longer than the 1024-character buffer come back cut short.
            StringBuilder result = new StringBuilder(1024);
            GetPrivateProfileString(sectionName, key, defaultValue, result, result.Capacity, path);
            return result.ToString();
        }
    }
}
