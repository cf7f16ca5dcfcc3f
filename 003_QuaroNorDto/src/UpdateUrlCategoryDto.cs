/*
 * PUT request that changes a URL category's Name and nullable State; the reply is a
 * UrlCategoryDto.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/urlcategory", "PUT")]
    [Route("/urlcategory/{id}", "PUT")]
    public class UpdateUrlCategoryDto : ObjectWithId, IReturn<UrlCategoryDto>
    {
        public UpdateUrlCategoryDto(string id, string name, char? state)
        {
            // Id is set through the property, because this constructor does not call base(id).
            Id = id;
            Name = name;
            State = state;
        }

        public string Name { get; set; }
        public char? State { get; set; }
    }
}
