/*
 * PUT /rolepermission request that sets permission Name to Value on the role whose Id it carries;
 * the reply is a RoleDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/rolepermission", "PUT")]
    public class UpdateRolePermisionDto : ObjectWithId, IReturn<RoleDto>
    {
        public UpdateRolePermisionDto(string id, string name, string value) : base(id)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }
}
