/*
 * PUT request that replaces a stored URL's text, with Id taken from the path or the body; the
 * reply is a UrlDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/urls", "PUT")]
    [Route("/urls/{Id}", "PUT")]
    public class UpdateUrlDto : ObjectWithId, IReturn<UrlDto>
    {
        public UpdateUrlDto(string id, string url) : base(id)
        {
            Url = url;
        }

        public string Url { get; set; }
    }
}
