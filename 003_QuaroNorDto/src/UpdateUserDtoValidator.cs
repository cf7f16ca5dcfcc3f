/*
 * Name must be 1 to 64 characters, the same limit as at creation.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    public class UpdateUserDtoValidator : AbstractValidator<UpdateUserDto>
    {
        public UpdateUserDtoValidator()
        {
            RuleFor(r => r.Name).NotEmpty().Length(1, 64);
        }
    }
}
