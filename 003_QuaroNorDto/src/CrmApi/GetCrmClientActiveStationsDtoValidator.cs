/*
 * Requires a RegKeyStub and both dates; NotEmpty on a DateTime rejects default(DateTime), so an
 * unset date fails, and StartDate need not precede EndDate.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto.CrmApi
{
    public class GetCrmClientActiveStationsDtoValidator : AbstractValidator<GetCrmClientActiveStationsDto>
    {
        public GetCrmClientActiveStationsDtoValidator()
        {
            RuleFor(r => r.RegKeyStub).NotEmpty();
            RuleFor(x => x.StartDate).NotEmpty();
            RuleFor(x => x.EndDate).NotEmpty();
        }
    }
}
