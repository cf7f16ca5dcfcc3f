/*
 * PUT /moveusertorole request naming a UserId and a NewRoleId, plus an inherited Id; it is
 * answered with a RoleDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/moveusertorole", "PUT")]
    public class MoveUserToRoleDto : ObjectWithId, IReturn<RoleDto>
    {
        public MoveUserToRoleDto(string id, string userId, string newRoleId) : base(id)
        {
            UserId = userId;
            NewRoleId = newRoleId;
        }

        public string UserId { get; set; }
        public string NewRoleId { get; set; }
    }
}
