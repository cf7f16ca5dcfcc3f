/*
 * POST /urls request that adds a URL under the category whose id is held in ParentId, returning
 * the stored UrlDto.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/urls", "POST")]
    public class CreateUrlDto : IReturn<UrlDto>, IHasParentId<UrlCategoryDto>
    {
        public CreateUrlDto(string url, string categoryId)
        {
            Url = url;
            ParentId = categoryId;
        }

        public string ParentId { get; set; }
        public string Url { get; set; }
    }
}
