/*
 * GET /role/{Id} fetches one role as a RoleDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/role/{Id}", "GET")]
    public class GetRoleDto : ObjectWithId, IReturn<RoleDto>
    {
        public GetRoleDto(string id) : base(id)
        {
        }
    }
}
