/*
 * A bulk mail needs a non-empty Body and Subject; TemplateName may be empty or null.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto.CrmApi
{
    public class CrmSendMailToAllClientsDtoValidator : AbstractValidator<CrmSendMailToAllClientsDto>
    {
        public CrmSendMailToAllClientsDtoValidator()
        {
            RuleFor(r => r.Body).NotEmpty();
            RuleFor(r => r.Subject).NotEmpty();
        }
    }
}
