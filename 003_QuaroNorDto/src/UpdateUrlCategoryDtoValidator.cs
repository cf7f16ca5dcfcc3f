/*
 * Only State is checked: null passes, and any other value must be '0', '1' or '2'; Name is not
 * checked.
 */
using QuaroNor.Dto.Validation;
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto
{
    public class UpdateUrlCategoryDtoValidator : AbstractValidator<UpdateUrlCategoryDto>
    {
        public UpdateUrlCategoryDtoValidator()
        {
            RuleFor(x => x.State)
                .SetValidator(new CharInListOrNullValidator(new[] { '0', '1', '2' }));
        }
    }
}
