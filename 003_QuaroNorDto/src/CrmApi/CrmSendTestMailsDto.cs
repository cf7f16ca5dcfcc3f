/*
 * POST /crmsendtestmails request naming the Email address to send to; the service replies with a
 * bool.
 */
using ServiceStack;

namespace QuaroNor.Dto.CrmApi
{
    [Route("/crmsendtestmails", "POST")]
    public class CrmSendTestMailsDto : IReturn<bool>
    {
        public CrmSendTestMailsDto(string email)
        {
            Email = email;
        }

        public string Email { get; set; }
    }
}
