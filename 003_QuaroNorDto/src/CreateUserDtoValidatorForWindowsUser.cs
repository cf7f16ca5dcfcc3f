/*
 * Validates user creation where Identy is any text of 1 to 64 characters rather than an email,
 * with the same Name and role-id rules.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    public class CreateUserDtoValidatorForWindowsUser : AbstractValidator<CreateUserDto>
    {
        public CreateUserDtoValidatorForWindowsUser()
        {
            RuleFor(r => r.Identy).NotEmpty().Length(1, 64);
            RuleFor(r => r.Name).NotEmpty().Length(1, 64);
            RuleFor(r => r.ParentId).NotEmpty();
        }
    }
}
