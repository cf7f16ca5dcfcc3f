using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    /// <summary>
    /// A role needs a non-empty name and a defined role type.
    /// </summary>
    public class CreateRoleDtoValidator : AbstractValidator<CreateRoleDto>
    {
        public CreateRoleDtoValidator()
        {
            RuleFor(r => r.Name).NotEmpty();
            RuleFor(r => r.RoleType).IsInEnum();
        }
    }
}
