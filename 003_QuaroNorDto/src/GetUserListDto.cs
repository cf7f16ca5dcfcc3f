/*
 * GET /users lists users through IReturnItemList<UserDto>, with an optional nullable RoleType that
 * the default constructor leaves null.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/users", "GET")]
    public class GetUserListDto : IReturnItemList<UserDto>
    {
        public GetUserListDto()
        {
        }

        public GetUserListDto(RoleType? roleType)
        {
            RoleType = roleType;
        }

        public RoleType? RoleType { get; set; }
    }
}
