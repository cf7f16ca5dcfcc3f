/*
 * DELETE request for one user, with Id taken from the path or the body.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/users", "DELETE")]
    [Route("/users/{Id}", "DELETE")]
    public class DeleteUserDto : ObjectWithId
    {
        public DeleteUserDto(string id) : base(id)
        {
        }
    }
}
