/*
 * Describes one permission for display, with its role, permission type, value type, internal name,
 * display name and description; GET /permissiondesc returns a list of these.
 */
using ServiceStack;
using System;
using QuaroNor.Dto.Interface;

namespace QuaroNor.Dto {
    public class PermissionDescriptionDto {
        public PermissionDescriptionDto(
            RoleType roleType, PermissionType permissionType, PermissionValueType valueType,
            string name, string displayName, string description
        ) {
            this.RoleType = roleType;
            Type = permissionType;
            ValueType = valueType;
            Name = name;
            DisplayName = displayName;
            Description = description;
        }

        public string      Description { get; set; }
        public string      DisplayName { get; set; }
        public string            Name  { get; set; }
        /// <summary>
        /// The only property the constructor does not set, so it keeps the enum's default value
        /// unless assigned afterwards.
        /// </summary>
        public PermissionPrincipalType PrincipalType { get; set; }
        public RoleType       RoleType { get; set; }
        public PermissionType     Type { get; set; }
        public PermissionValueType ValueType { get; set; }
    }

    [Route("/permissiondesc", "GET")]
    public class GetPermissionDescriptionListDto : IReturnItemList<PermissionDescriptionDto> {}
}
