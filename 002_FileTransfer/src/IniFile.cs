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
        /// <summary>
        /// CharSet.Unicode binds the wide-character kernel32 entry points, so non-ASCII section,
        /// key and value text passes through unchanged.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string sectionName, string key, string defaultValue, StringBuilder result, int size, string filePath);

        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString", CharSet = CharSet.Unicode)]
        private static extern long WritePrivateProfileString(string sectionName, string key, string value, string filePath);
        public IniFile(string path, string section)
        {
            // The path is made absolute once, against the current directory at construction. Later
            // working-directory changes do not move the file.
            this.path = new FileInfo(path).FullName;
            this.section = section;
        }
    }
}
