/*
 * Names the operations a remote agent performs or reports, from logging and connection status
 * through process, desktop, settings and power commands.
 */
namespace QuaroNor.Console
{
    using System.ComponentModel;

    /// <summary>
    /// Each member has an explicit value, numbered consecutively 0 to 19, so its number does not
    /// depend on declaration order.
    /// </summary>
    public enum AgentRpcOperation
    {
        /// <summary>
        /// Each Description attribute holds a Polish display label, readable through reflection or
        /// TypeDescriptor.
        /// </summary>
        [Description("Dodanie informacji")]
        AddToLog    = 0,
        [Description("Połączono")]
        Connected   = 1,
        [Description("Połączenie pośrednie")]
        ConnectedByRouterInfo = 2,
        [Description("Połączenie bezpośrednie")]
        ConnectedDirectInfo = 3,
        [Description("Rozłączono")]
        Disconnected = 4,
        [Description("Pobranie listy procesów")]
        GetProcessList = 5,
        [Description("Pobranie informacji o komputerze")]
        GetSystemInfo = 6,
        [Description("Zalogowanie użytkownika Windows")]
        LogonWindows = 7,
        [Description("Wylogowanie użytkownika Windows")]
        LogoffWindows = 8,
        [Description("Skrypt aktualizacji")]
        RunUpdateScript = 9,
        [Description("Uruchomienie pulpitu zdalnego")]
        RunVnc = 10,
        [Description("Zrzut ekranu")]
        ScreenShot = 11,
        [Description("Zmiana ustawień")]
        SetSettingsKey = 12,
        [Description("Zakończenie procesu")]
        TerminateProcess = 13,
        /// <summary>
        /// This member and VncEnableLocalInput form a pair, turning local input off and on during a
        /// remote desktop session.
        /// </summary>
        [Description("Zdalny pulpit wyłączono sterowanie dla ucznia")]
        VncDisableLocalInput = 14,
        [Description("Zdalny pulpit włączono sterowanie dla ucznia")]
        VncEnableLocalInput = 15,
        [Description("Wysłanie komunikatu")]
        TrayShowMessage = 16,
        [Description("Zdalne włączenie (WOL)")]
        WakeOnLan   = 17,
        [Description("Restart komputera")]
        WindowsRestart = 18,
        [Description("Wyłączenie komputera")]
        WindowsShutdown = 19
    }
}
