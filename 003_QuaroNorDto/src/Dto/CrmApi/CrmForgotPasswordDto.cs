/*
 * POST /crmforgotpassword request naming the account Email and a separate EmailToSendLink address;
 * the service replies with a bool.
 */
using ServiceStack;

namespace QuaroNor.Dto.Dto.CrmApi
{
    [Route("/crmforgotpassword", "POST")]
    public class CrmForgotPasswordDto : IReturn<bool>
    {
        public CrmForgotPasswordDto(string email, string emailToSendLink)
        {
            Email = email;
            EmailToSendLink = emailToSendLink;
        }

        public string Email { get; set; }
        public string EmailToSendLink { get; set; }
    }
}
