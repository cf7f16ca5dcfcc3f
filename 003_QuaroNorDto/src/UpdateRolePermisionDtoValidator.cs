/*
 * Id, Name and Value must be non-null; unlike NotEmpty, NotNull still accepts empty strings.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    public class UpdateRolePermisionDtoValidator : AbstractValidator<UpdateRolePermisionDto>
    {
        public UpdateRolePermisionDtoValidator()
        {
            RuleFor(r => r.Id).NotNull();
            RuleFor(r => r.Name).NotNull();
            RuleFor(r => r.Value).NotNull();
        }
    }
}
