/*
 * Checks a category-creation request: Name must be non-empty.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    public class CreateUrlCategoryDtoValidator : AbstractValidator<CreateUrlCategoryDto>
    {
        public CreateUrlCategoryDtoValidator()
        {
            RuleFor(r => r.Name).NotEmpty();
            // Only '0', '1' or '2' pass: the range compares char codes, and NotEmpty rejects an
            // unset value.
            RuleFor(r => r.State).NotEmpty().InclusiveBetween('0', '2');
        }
    }
}
