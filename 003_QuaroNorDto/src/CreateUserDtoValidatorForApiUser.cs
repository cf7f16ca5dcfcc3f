/*
 * Validates user creation: Identy must be an email address, Name must be 1 to 64 characters, and a
 * role id must be present.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    public class CreateUserDtoValidatorForApiUser : AbstractValidator<CreateUserDto>
    {
        public CreateUserDtoValidatorForApiUser()
        {
            RuleFor(r => r.Identy).NotEmpty().EmailAddress();
            RuleFor(r => r.Name).NotEmpty().Length(1, 64);
            RuleFor(r => r.ParentId).NotEmpty();
        }
    }
}
