/*
 * POST /crmrunmigrate request keyed by Id; it declares no reply type.
 */
using ServiceStack;

namespace QuaroNor.Dto.CrmApi
{
    [Route("/crmrunmigrate", "POST")]
    public class CrmRunMigrateDto
    {
        public string Id { get; set; }
    }
}
