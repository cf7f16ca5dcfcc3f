/*
 * Both addresses must be non-empty and email-shaped; they may be the same address.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto.Dto.CrmApi
{
    public class CrmForgotPasswordDtoValidator : AbstractValidator<CrmForgotPasswordDto>
    {
        public CrmForgotPasswordDtoValidator()
        {
            RuleFor(x => x.Email).NotEmpty().EmailAddress();
            RuleFor(x => x.EmailToSendLink).NotEmpty().EmailAddress();
        }
    }
}
