/*
 * DELETE request for one URL category, with Id taken from the path or the body; the parameterless
 * constructor allows empty construction.
 */
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/urlcategory", "DELETE")]
    [Route("/urlcategory/{id}", "DELETE")]
    public class DeleteUrlCategoryDto : ObjectWithId
    {
        public DeleteUrlCategoryDto()
        {
        }

        public DeleteUrlCategoryDto(string id) : base(id)
        {
        }
    }
}
