namespace FileTransfer
{
    /// <summary>
    /// Looks up the program's strings by id. The texts are not shipped with this code, so each
    /// id gives a neutral label made from the id alone.
    /// </summary>
    public static class ResourceLookup
    {
        public static string GetString(int id)
        {
            return "#" + id;
        }
    }

    /// <summary>
    /// Texts shown by the console and the tokens of the server's script lines.
    /// </summary>
    public static class ApplicationConstants
    {
        public static string AgentInstallerReadyMessage = "The agent installer is ready: {0}";
        public static string HardwareHashPlaceholder = "{HWHASH}";
        public static string MainFormTitleHashPrefix = " (";
        public static string MainFormTitleHashSuffix = ")";
        public static object PermissionValueNotSet = null;
        public static string PermissionValueNotSetDescription = "Not set";
        public static string PermissionValueAllowedDescription = "Allowed";
        public static string PermissionValueFirstLevelDescription = "Level 1";
        public static string PermissionValueSecondLevelDescription = "Level 2";
        public static string PermissionValueGrantedDescription = "Granted";
        public static string PermissionValueLevelDescription = "Level";
        public static string PermissionValueDeniedDescription = "Denied";
        /// <summary>
        /// A regular expression: script lines end with LF or CR LF.
        /// </summary>
        public static string ScriptLineSeparator = "\r?\n";
        public static char ScriptValueSeparator = '|';
        public static string ScriptCommandOpenUrl = "OPENURL";
        public static string ScriptCommandWarning = "WARNING";
        public static string SignInRefused = "The server refused the login or password.";
        public static string StationListSettingsRibbonButtonNaturaMode = "Disconnected from the router";
        public static string StationListSettingsRibbonButtonTestMode = "Connected to the router";
        public static string TextValueEditFormAnswerDefaultDescription = ":";
    }

    public static class ApplicationSettingKeys
    {
        public static string StationTreeListFont = "StationTreeListFont";
    }

    /// <summary>
    /// Names used in data bindings: the editor property and the bound properties.
    /// </summary>
    public static class AttributeNames
    {
        public static string EditorText = "Text";
        public static string Login = "Login";
        public static string RoleDescription = "RoleDescription";
    }
}

namespace QuaroNor.Console
{
    public static class Constants
    {
        public static class View
        {
            public const string LoadingData = "Loading data...";
        }
    }
}

namespace QuaroNor.Console.Api
{
    /// <summary>
    /// Keys of an agent's system-info text and the formats of its descriptions.
    /// </summary>
    public static class ApiSystemInfoKeys
    {
        public static string DisplayDeviceName = "displayname";
        public static string MemoryTotal = "memtotal";
        public static string IpCount = "ipcount";
        public static int IpAddressIndex = 1;
        public static int IpAddressIncrement = 1;
        public static string IpAddressPrefix = "ip";
        public static string IpDescriptionFormat = "{0}";
        public static string DisplayWidth = "width";
        public static string DisplayHeight = "height";
        public static string DisplayBpp = "bpp";
        public static string MonitorName = "monitor";
        public static string DisplayResolutionFormat = "{0} x {1} x {2}";
        public static string Cpu = "cpu";
        public static string HddTotal = "hddtotal";
        public static string Is64Bit = "is64bit";
        public static string Is64BitValue = "1";
        public static string OsName = "winos";
        public static string OsName64 = " 64-bit";
        public static string OsVersion = "osver";
        public static string OsVersionSeparator = " ";
        public static string BytesSuffix = "B";
        public static string KilobytesSuffix = "KB";
        public static string MegabytesSuffix = "MB";
        public static string GigabytesSuffix = "GB";
        public static string TerabytesSuffix = "TB";
        public static int Thousand = 1000;
        public static int Thousand24 = 1024;
        public static int SixtyFour = 64;
        public static double BytesPerThousand = 1000.0;
        public static double BytesPerThousand24 = 1024.0;
    }
}
