/*
 * POST /crmaddpermisiontoalladmins request carrying a permission Name and Value; the service
 * replies with an int.
 */
using ServiceStack;

namespace QuaroNor.Dto.CrmApi
{
    [Route("/crmaddpermisiontoalladmins", "POST")]
    public class CrmAddPermisionToAdminDto : IReturn<int>
    {
        public CrmAddPermisionToAdminDto(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }
}
