/*
 * Role as the role endpoints return it: the inherited Id, Name, Type, a Permission list, and its
 * users exposed as SubItems through IHasSubItems<UserDto>.
 */
using System.Collections.Generic;
using QuaroNor.Dto.Interface;

namespace QuaroNor.Dto
{
    public class RoleDto : ObjectWithId, IHasSubItems<UserDto>
    {
        public RoleDto()
        {
            
        }
        /// <summary>
        /// Neither constructor creates the Permission or SubItems lists, so both stay null until
        /// something assigns them.
        /// </summary>
        public RoleDto(string id, string name, RoleType type) : base(id)
        {
            Name = name;
            Type = type;
        }

        public string Name { get; set; }
        public List<PermissionDto> Permission { get; set; }

        #region Implementation of IHasSubItems<UserDto>

        /// <summary>
        /// Gets or sets the sub items.
        /// </summary>
        /// <value>
        /// The sub items.
        /// </value>
        public List<UserDto> SubItems { get; set; }

        #endregion

        public RoleType Type { get; set; }
    }
}
