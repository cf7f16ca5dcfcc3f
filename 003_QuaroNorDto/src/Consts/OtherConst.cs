/*
 * Shared constants: custom HTTP header names, entity names, and CategoryState, whose states are
 * the chars '0' Check, '1' Block and '2' Allow, so comparisons use char values.
 */
namespace QuaroNor.Dto.Consts
{   
    public static class AdditionalHttpHeadersNames
    {
        public const string EntityName = "EntityName";
        public const string EntityVersionNo = "EntityVer";
    }

    public static class CategoryState
    {
        public const char Allow = '2';
        public const char Block = '1';
        public const char Check = '0';

    }

    public static class EntityNames
    {
        public const string Roles = "Roles";
        public const string Settings = "Settings";
        public const string Stations = "Stations";
        public const string Urls = "Urls";       
    }

}
