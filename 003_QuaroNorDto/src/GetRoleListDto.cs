/*
 * GET /role takes no filters; its reply is declared through IReturnItemList<RoleDto>.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/role", "GET")]
    public class GetRoleListDto : IReturnItemList<RoleDto>
    {
        public GetRoleListDto()
        {
        }
    }
}
