/*
 * Enumerations shared by the DTOs: permission kinds, value types and roles used by the Permissions
 * attributes, settings and URL category scopes, principal types, CRM client types, and agent log
 * operations.
 */
namespace QuaroNor.Dto
{
    public enum PermissionType
    {
        Api,
        Remote,
        WindowsUserDenyRemote,
        WindowsUserSettings
    }

    public enum PermissionValueType
    {
        Bool,
        RemoteControl,
        InternetControlState,
        Int,
        None
    }

    public enum RoleType
    {
        ApiUser,
        WindowsUser
    }

    public enum SettingsType
    {
        Client,
        Station
    }

    public enum UrlCategoryType
    {
        User,
        System
    }

    /// <summary>
    /// Whom a permission is set for: a group of users or a single user.
    /// </summary>
    public enum PermissionPrincipalType
    {
        Group,
        User
    }

    public enum OpiekunClientType
    {
        /// <summary>
        /// NONE is the default value 0, and ClientTypeValidator rejects it, so a client type must
        /// be set explicitly.
        /// </summary>
        NONE,
        PRS,
        CMP,
        SHL,
        INS,
        TEST
    }

}


namespace QuaroNor.Dto.Agent
{
    public enum AgentInstallLogOperation
    {
        AgentInstall,
        AgentUninstall,
        AgentUpdate,
        AgentRegisterUnknownStation
        
    }
}
