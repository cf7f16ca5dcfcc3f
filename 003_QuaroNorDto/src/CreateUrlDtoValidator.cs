/*
 * A new URL needs a non-empty category id and non-empty URL text; the URL's format is not checked.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    public class CreateUrlDtoValidator : AbstractValidator<CreateUrlDto>
    {
        public CreateUrlDtoValidator()
        {
            RuleFor(r => r.ParentId).NotEmpty();
            RuleFor(x => x.Url).NotEmpty();
        }
    }
}
