/*
 * Both dates must be set, because NotEmpty fails on default(DateTime); their order is not checked.
 */
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto.CrmApi
{
    public class GetCrmClientsWithToManyStationsDtoValidator : AbstractValidator<GetCrmClientsWithToManyStationsDto>
    {
        public GetCrmClientsWithToManyStationsDtoValidator()
        {
            RuleFor(x => x.StartDate).NotEmpty();
            RuleFor(x => x.EndDate).NotEmpty();
        }
    }
}
