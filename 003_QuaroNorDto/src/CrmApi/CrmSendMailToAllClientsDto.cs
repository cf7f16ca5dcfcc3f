/*
 * POST /crmsendmailtoall request that carries one Subject, Body and TemplateName for a mailing to
 * all clients; the service replies with an int.
 */
using ServiceStack;

namespace QuaroNor.Dto.CrmApi
{
    [Route("/crmsendmailtoall", "POST")]
    public class CrmSendMailToAllClientsDto : IReturn<int>
    {
        public CrmSendMailToAllClientsDto(string subject, string body, string templateName)
        {
            Subject = subject;
            Body = body;
            TemplateName = templateName;
        }

        public string Body { get; set; }
        public string Subject { get; set; }
        public string TemplateName { get; set; }
    }
}
