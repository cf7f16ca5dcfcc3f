/*
 * GET /users/{Id} fetches one user as a UserDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/users/{Id}", "GET")]
    public class GetUserDto : ObjectWithId, IReturn<UserDto>
    {
        public GetUserDto(string id) : base(id)
        {
        }
    }
}
