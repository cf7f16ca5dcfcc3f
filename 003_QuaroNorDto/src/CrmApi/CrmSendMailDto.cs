/*
 * POST /crmsendmail request for one mail to Email with a Subject, Body and TemplateName, which the
 * validator leaves unchecked; the reply is a bool.
 */
using ServiceStack;

namespace QuaroNor.Dto.CrmApi
{
    [Route("/crmsendmail", "POST")]
    public class CrmSendMailDto : IReturn<bool>
    {
        public CrmSendMailDto(string email, string subject, string body, string templateName)
        {
            Body = body;
            Email = email;
            Subject = subject;
            TemplateName = templateName;
        }

        public string Body { get; set; }
        public string Email { get; set; }
        public string Subject { get; set; }
        public string TemplateName { get; set; }
    }
}
