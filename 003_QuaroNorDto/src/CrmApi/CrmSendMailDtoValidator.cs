/*
 * Requires a non-empty Subject and Body and an email-shaped Email; Email has no NotEmpty rule, and
 * TemplateName is not checked.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto.CrmApi
{
    public class CrmSendMailDtoValidator : AbstractValidator<CrmSendMailDto>
    {
        public CrmSendMailDtoValidator()
        {
            RuleFor(r => r.Email).EmailAddress();
            RuleFor(r => r.Body).NotEmpty();
            RuleFor(r => r.Subject).NotEmpty();
        }
    }
}
