/*
 * New URL text must be non-empty; its format is not checked.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    public class UpdateUrlDtoValidator : AbstractValidator<UpdateUrlDto>
    {
        public UpdateUrlDtoValidator()
        {
            RuleFor(x => x.Url).NotEmpty();
        }
    }
}
