/*
 * Byte limits for URL categories: user category numbers start at 128.
 */
namespace QuaroNor.Dto.Consts
{
    public static class UrlCategoryConst
    {
        public const byte FirstUserCategoryNo = 128;
        public const byte MaxUrlOccurrence = 3;       
    }
}
