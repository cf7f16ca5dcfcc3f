/*
 * Request body for POST /role that carries a new role's Name and RoleType; the service answers
 * with a RoleDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/role", "POST")]
    public class CreateRoleDto : IReturn<RoleDto>
    {
        public CreateRoleDto(string name, RoleType roleType)
        {
            Name = name;
            RoleType = roleType;
        }

        public string Name { get; set; }
        public RoleType RoleType { get; set; }
    }
}
