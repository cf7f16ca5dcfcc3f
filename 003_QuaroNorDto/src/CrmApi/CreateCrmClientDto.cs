/*
 * POST /crmclient request: a ClientDto plus a user email, name and password, answered with a
 * ClientDto.
 */
using ServiceStack;

namespace QuaroNor.Dto.CrmApi
{
    [Route("/crmclient", "POST")]
    public class CreateCrmClientDto : ClientDto, IReturn<ClientDto>
    {
        public string UserEmail { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
    }
}
