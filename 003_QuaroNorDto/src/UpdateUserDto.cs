/*
 * PUT request that renames a user; Id comes from the path or the body, and the reply is a UserDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/users", "PUT")]
    [Route("/users/{Id}", "PUT")]
    public class UpdateUserDto : ObjectWithId, IReturn<UserDto>
    {
        public UpdateUserDto(string id, string name) : base(id)
        {
            Name = name;
        }

        public string Name { get; set; }
    }
}
