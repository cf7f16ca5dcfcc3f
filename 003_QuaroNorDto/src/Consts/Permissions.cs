/*
 * Declares the permission catalogue. Each const in Permissions is a permission key whose string
 * value equals its field name. Three attributes on each key give its metadata: PermisssionDefine
 * sets its role, kind and value type; PermissionName gives a Polish display name and description;
 * PermissionCanBeUpdatedByUser says whether users may change it. Because the metadata lives in
 * attributes on const fields, it can only be read by reflecting over the fields of Permissions.
 * RemotePermissionValueNames holds three digit strings named for remote-control choices.
 */
using System;
using System.Linq;


namespace QuaroNor.Dto.Consts
{
    /// <summary>
    /// Binds a permission key to its role, kind and value type. It has no AttributeUsage of its
    /// own, so it takes the defaults: any target, at most one per member, inherited.
    /// </summary>
    public class PermisssionDefineAttribute : Attribute
    {
        public PermisssionDefineAttribute(RoleType roleType, PermissionType permissionType, PermissionValueType valueType)
        {
            this.RoleType = roleType;
            this.PermissionType = permissionType;
            this.ValueType = valueType;
        }

        public PermissionType PermissionType { get; set; }
        public RoleType RoleType { get; set; }
        public PermissionValueType ValueType { get; set; }
    }

    /// <summary>
    /// Polish display text for a permission; both strings are positional, display name first.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class PermissionNameAttribute : Attribute
    {
        public PermissionNameAttribute(string displayName, string description)
        {
            DisplayName = displayName;
            Description = description;
        }

        public string Description { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>
    /// Allowed false marks a permission that users may not change. In Permissions only ApiAdmin
    /// carries false, and every other key carries true.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class PermissionCanBeUpdatedByUserAttribute : Attribute
    {
        public PermissionCanBeUpdatedByUserAttribute(bool allowed)
        {
            Allowed = allowed;
        }

        public bool Allowed { get; set; }
    }


    /// <summary>
    /// Keys fall into four role/kind groups, each listed together: WindowsUser with
    /// WindowsUserDenyRemote (eight Bool Deny keys), ApiUser with Remote (fourteen keys, nine typed
    /// RemoteControl and five Bool), WindowsUser with WindowsUserSettings (four keys of mixed value
    /// type), and ApiUser with Api (four keys typed None). Every key keeps its string value equal
    /// to its field name, so renaming one without the other breaks that pattern.
    /// </summary>
    public static class Permissions
    {

     
        /// <summary>
        /// Each Deny key has a Remote counterpart for the same action on the ApiUser side:
        /// HardwareAccess, ProcessList, Screenshot, ShowMessage, TerminateProcess, WindowsShutdown,
        /// WindowsLogoff and RemoteDesktop. The Windows-user side takes a plain Bool, while its
        /// counterpart takes a RemoteControl value.
        /// </summary>
        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserDenyRemote, PermissionValueType.Bool)]
        [PermissionName("Kontrola dostępu do komputera", "Zezwala na zablokowanie klawiatury/komputera")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string DenyHardwareAccess = "DenyHardwareAccess";

        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserDenyRemote, PermissionValueType.Bool)]
        [PermissionName("Lista procesów", "Zezwala na pobieranie listy procesów")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string DenyProcessList = "DenyProcessList";

        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserDenyRemote, PermissionValueType.Bool)]
        [PermissionName("Podgląd ekranu", "Zezwala na podglądu ekranu użytkownika")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string DenyScreenshot = "DenyScreenshot";

        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserDenyRemote, PermissionValueType.Bool)]
        [PermissionName("Wysyłanie komunikatu", "Zezwala na odbieranie komunikatów przez użytkownika")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string DenyShowMessage = "DenyShowMessage";

        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserDenyRemote, PermissionValueType.Bool)]
        [PermissionName("Zakończenie zdalnego procesu", "Zezwala na zakończenie działania zdalnego procesu")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string DenyTerminateProcess = "DenyTerminateProcess";

        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserDenyRemote, PermissionValueType.Bool)]
        [PermissionName("Komputer - wyłącz/restartuj", "Zezwala na wyłączenie i restartowanie komputera w czasie gdy zalogowany jest użytkownik należący do grupy")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string DenyWindowsShutdown = "DenyWindowsShutdown";

        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserDenyRemote, PermissionValueType.Bool)]
        [PermissionName("Komputer - wyloguj użytkownika", "Zezwala na zdalne wylogowanie użytkownika")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string DenyWindowsLogoff = "DenyWindowsLogoff";

        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserDenyRemote, PermissionValueType.Bool)]
        [PermissionName("Zdalny pulpit", "Zezwala na uruchomienie zdalnego pulpitu")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string DenyRemoteDesktop = "DenyRemoteDesktop";

        /// <summary>
        /// Remote keys typed RemoteControl take that value kind instead of Bool. The nine such keys
        /// are the eight with a Deny counterpart plus RemoteInternetAccess.
        /// </summary>
        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.RemoteControl)]
        [PermissionName("Kontrola dostępu do komputera", "Umożliwia zablokowanie/odblokowanie klawiatury/komputera")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteHardwareAccess = "RemoteHardwareAccess";

        /// <summary>
        /// The only RemoteControl key without a Deny counterpart. On the Windows-user side,
        /// internet access appears only as SettingsInternetAccess, typed InternetControlState.
        /// </summary>
        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.RemoteControl)]
        [PermissionName("Kontrola dostępu do Internetu", "Umożliwia zmianę sposobu filtrowania Internetu")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteInternetAccess = "RemoteInternetAccess";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.RemoteControl)]
        [PermissionName("Lista procesów", "Umożliwia pobranie listy procesów")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteProcessList = "RemoteProcessList";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.RemoteControl)]
        [PermissionName("Zdalny pulpit", "Umożliwia uruchomienie zdalnego pulpitu")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteRemoteDesktop = "RemoteRemoteDesktop";

        /// <summary>
        /// The five Bool keys in the remote group (file manager, file distribution, show all
        /// computers, wake-on-LAN and logon) have no Deny counterpart.
        /// </summary>
        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.Bool)]
        [PermissionName("Menadżer plików", "Umożliwia uruchomienie menadżera plików")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteFileManager = "RemoteFileManager";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.Bool)]
        [PermissionName("Dystrybucja plików", "Umożliwia dystrybucję plików do wielu komputerów jednocześnie")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteFileDistribution = "RemoteFileDistribution";

        /// <summary>
        /// Its description says that setting it to no limits a console user to computers in the
        /// same group as the computer running the console.
        /// </summary>
        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.Bool)]
        [PermissionName("Dostęp do wszystkich komputerów", "Ustawienie na 'Nie' powoduje, że użytkownik konsoli widzi tylko komputery z grupy do której należy komputer na którym uruchomiono konsolę")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteShowAllComputers = "RemoteShowAllComputers";


        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.RemoteControl)]
        [PermissionName("Podgląd ekranu", "Umożliwia pobranie zrzutu ekranowego")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteScreenshot = "RemoteScreenshot";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.RemoteControl)]
        [PermissionName("Wysyłanie komunikatu", "Umożliwia wysłanie komunikatu")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteShowMessage = "RemoteShowMessage";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.RemoteControl)]
        [PermissionName("Zakończenie zdalnego procesu", "Umożliwia zakończenie działania zdalnego procesu")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteTerminateProcess = "RemoteTerminateProcess";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.Bool)]
        [PermissionName("Komputer - włącz", "Umożliwia zdalne włączenie komputera")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteWakeOnLan = "RemoteWakeOnLan";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.RemoteControl)]
        [PermissionName("Komputer - wyłącz/restartuj", "Umożliwia wyłączenie i restartowanie komputera")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteWindowsShutdown = "RemoteWindowsShutdown";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.RemoteControl)]
        [PermissionName("Komputer - wyloguj użytkownika", "Umożliwia zdalne wylogowanie użytkownika")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteWindowsLogoff = "RemoteWindowsLogoff";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Remote, PermissionValueType.Bool)]
        [PermissionName("Komputer - zaloguj użytkownika", "Umożliwia zdalne zalogowanie użytkownika")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string RemoteWindowsLogon = "RemoteWindowsLogon";

        /// <summary>
        /// Start of the WindowsUser settings group. Value types differ by key: Bool here,
        /// InternetControlState for internet access, and Int for the two Flags keys.
        /// </summary>
        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserSettings, PermissionValueType.Bool)]
        [PermissionName("Ukrycie ikony agenta", "Ukrywa ikonę agenta w podajniku systemowym")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string SettingsHideTrayIcon = "SettingsHideTrayIcon";

        /// <summary>
        /// The description names three modes: full uncontrolled access, access controlled by the
        /// console, and a permanent block.
        /// </summary>
        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserSettings, PermissionValueType.InternetControlState)]
        [PermissionName("Tryb dostępu do Internetu", "Określa sposób kontrolowania Internetu. Możliwe wartości: 'pełny dostęp' - użytkownik zawsze posiada pełny, niekontrolowany dostęp do Internetu, 'kontrolowany przez konsolę' - dostęp w zależności od ustawień w konsoli programu, 'blokada' - dostęp do Internetu jest zablokowany na stałe")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string SettingsInternetAccess = "SettingsInternetAccess";

        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserSettings, PermissionValueType.Int)]
        [PermissionName("Ustawienia wyszukiwarek", "Określa sposób kontroli zapytań do wyszukiwarek")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string SettingsSearchEnginesFlags = "SettingsSearchEnginesFlags";

        [PermisssionDefine(RoleType.WindowsUser, PermissionType.WindowsUserSettings, PermissionValueType.Int)]
        [PermissionName("Logowanie stron internetowych", "Określa sposób tworzenia historii stron")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string SettingsUrlHistoryLogFlags = "SettingsUrlHistoryLogFlags";

        /// <summary>
        /// ApiAdmin alone carries PermissionCanBeUpdatedByUser(false). Like the other Api keys, it
        /// uses value type None, so no value kind is attached to it.
        /// </summary>
        [PermisssionDefine(RoleType.ApiUser, PermissionType.Api, PermissionValueType.None)]
        [PermissionName("Admistrator", "Umożliwia administrację grupami i użytkownikami, zmianę uprawnień")]
        [PermissionCanBeUpdatedByUser(false)]
        public const string ApiAdmin = "ApiAdmin";

        /// <summary>
        /// The other three Api keys (stations, URL history and URL categories) are user-updatable,
        /// like every non-admin key.
        /// </summary>
        [PermisssionDefine(RoleType.ApiUser, PermissionType.Api, PermissionValueType.None)]
        [PermissionName("Lista komputerów", "Umożliwia edycję, dodawanie, usuwanie komputerów i grup komputerów")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string ApiStations = "ApiStations";

        [PermisssionDefine(RoleType.ApiUser, PermissionType.Api, PermissionValueType.None)]
        [PermissionName("Historia stron internetowych", "Umożliwia przeglądanie historii stron internetowych")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string ApiUrlHistory = "ApiUrlHistory";

        /// <summary>
        /// This is the last key. Every key here carries exactly one of each of the three
        /// attributes, so a new key needs all three to match the rest.
        /// </summary>
        [PermisssionDefine(RoleType.ApiUser, PermissionType.Api, PermissionValueType.None)]
        [PermissionName("Kategorie stron www", "Umożliwia dokonywanie zmian w liście kategorii stron www")]
        [PermissionCanBeUpdatedByUser(true)]
        public const string ApiUrls = "ApiUrls";
    }

}

namespace QuaroNor.Dto
{
    /// <summary>
    /// Three remote-control choices written as digit strings: "0" regards the Windows user, "1" is
    /// never, "2" is always. They use the same digits as CategoryState but are strings, not chars,
    /// so comparing across the two needs a conversion. They live in QuaroNor.Dto, outside the
    /// Consts namespace.
    /// </summary>
    public static class RemotePermissionValueNames
    {
        public const string RemoteControlAlways = "2";
        public const string RemoteControlNever = "1";
        public const string RemoteControlRegardWindowsUser = "0";


    }

}
