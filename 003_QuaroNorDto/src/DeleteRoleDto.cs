/*
 * DELETE request for one role, with Id taken from the path or from the body.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/role", "DELETE")]
    [Route("/role/{Id}", "DELETE")]
    public class DeleteRoleDto : ObjectWithId
    {
        public DeleteRoleDto(string id) : base(id)
        {
        }
    }
}
