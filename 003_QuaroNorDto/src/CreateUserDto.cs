/*
 * POST /users request that creates a user under the role whose id is passed as roleId and stored
 * in ParentId; the reply is a UserDto.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/users", "POST")]
    public class CreateUserDto : IReturn<UserDto>, IHasParentId<RoleDto>
    {
        public CreateUserDto(string identy, string name, string roleId)
        {
            Identy = identy;
            Name = name;
            ParentId = roleId;
        }

        public string Identy { get; set; }
        public string Name { get; set; }
        public string ParentId { get; set; }
    }
}
