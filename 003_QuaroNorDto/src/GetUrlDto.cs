/*
 * GET /urls or /urls/{Id} fetches one stored URL as a UrlDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/urls", "GET")]
    [Route("/urls/{Id}", "GET")]
    public class GetUrlDto : ObjectWithId, IReturn<UrlDto>
    {
        public GetUrlDto(string id) : base(id)
        {
        }
    }
}
