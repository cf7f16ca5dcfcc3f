/*
 * GET /urlcategory lists categories through IReturnItemList<UrlCategoryDto>, with an optional
 * nullable CategoryType; Priority 1 ranks this route above equally matching routes.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;

namespace QuaroNor.Dto
{
    [Route("/urlcategory", "GET", Priority = 1)]
    public class GetUrlCategoryListDto : IReturnItemList<UrlCategoryDto>
    {
        public GetUrlCategoryListDto()
        {
            
        }
        public GetUrlCategoryListDto(UrlCategoryType? categoryType)
        {
            CategoryType = categoryType;
        }

        public UrlCategoryType? CategoryType { get; set; }
    }
}
