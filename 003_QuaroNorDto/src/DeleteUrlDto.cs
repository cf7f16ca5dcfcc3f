/*
 * DELETE request for one stored URL, with Id taken from the path or the body.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/urls", "DELETE")]
    [Route("/urls/{Id}", "DELETE")]
    public class DeleteUrlDto : ObjectWithId
    {
        public DeleteUrlDto(string id) : base(id)
        {
        }
    }
}
