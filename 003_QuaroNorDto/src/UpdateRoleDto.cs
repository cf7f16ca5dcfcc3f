/*
 * PUT request that renames a role, with Id taken from the path or the body; the reply is a
 * RoleDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/role", "PUT")]
    [Route("/role/{Id}", "PUT")]
    public class UpdateRoleDto : ObjectWithId, IReturn<RoleDto>
    {
        public UpdateRoleDto(string id, string name) : base(id)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
