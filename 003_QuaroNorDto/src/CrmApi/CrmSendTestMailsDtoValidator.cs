/*
 * Email must look like an email address; no separate NotEmpty rule is declared.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto.CrmApi
{
    public class CrmSendTestMailsDtoValidator : AbstractValidator<CrmSendTestMailsDto>
    {
        public CrmSendTestMailsDtoValidator()
        {
            RuleFor(r => r.Email).EmailAddress();
        }
    }
}
