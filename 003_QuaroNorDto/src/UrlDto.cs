/*
 * One stored URL: the inherited Id plus its Url text, as the URL endpoints return it.
 */
namespace QuaroNor.Dto
{
    public class UrlDto : ObjectWithId
    {
        public UrlDto()
        {
        }

        public UrlDto(string id, string url) : base(id)
        {
            Url = url;
        }

        public string Url { get; set; }
    }
}
