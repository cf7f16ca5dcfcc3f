/*
 * Split URL categories into system and user ones by a fixed id prefix, where user means simply not
 * system.
 */
namespace QuaroNor.Dto {
    public static class DtoExtensions {
        public static bool IsSystemCategory(this UrlCategoryDto dto) {
            return dto.Id != null && IsSystemCategoryId(dto.Id);
        }

        public static bool IsSystemCategoryId(string categoryId) {
            // A null id is not system, so IsUserCategoryId(null) returns true.
            return categoryId != null && categoryId.StartsWith("ca00000000000000000000");
        }

        public static bool IsUserCategory(this UrlCategoryDto dto) {
            return !dto.IsSystemCategory();
        }

        public static bool IsUserCategoryId(string categoryId) {
            return !IsSystemCategoryId(categoryId);
        }
    }
}
