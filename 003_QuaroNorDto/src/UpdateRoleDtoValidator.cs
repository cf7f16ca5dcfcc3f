/*
 * A rename must carry a non-empty Name; Id is not checked here.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    public class UpdateRoleDtoValidator : AbstractValidator<UpdateRoleDto>
    {
        public UpdateRoleDtoValidator()
        {
            RuleFor(r => r.Name).NotEmpty();
        }
    }
}
