/*
 * Models a URL category with a name, a one-character state and its URLs in SubItems, plus requests
 * to create one and to fetch one by id.
 */
using QuaroNor.Dto.Interface;
using ServiceStack;
using System.Collections.Generic;

namespace QuaroNor.Dto {
    /// <summary>
    /// IHasSubItems&lt;UrlDto&gt; lets the two-type CollectionFinder find a URL's category from the
    /// URL's id.
    /// </summary>
    public class UrlCategoryDto : ObjectWithId, IHasSubItems<UrlDto> {
        public UrlCategoryDto(string name, char state) {
            Name = name;
            State = state;
        }

        public string Name { get; set; }
        /// <summary>
        /// Held as a single char; nothing in these types limits which characters are allowed.
        /// </summary>
        public char State { get; set; }
        public List<UrlDto> SubItems { get; set; }
    }

    [Route("/urlcategory", "POST")]
    public class CreateUrlCategoryDto : IReturn<UrlCategoryDto> {
        public CreateUrlCategoryDto(string name, char state) {
            Name = name;
            State = state;
        }

        public string Name { get; set; }
        public char State { get; set; }
    }

    //IMPORTANT: Priority needs to be -1!
    [Route("/urlcategory/{Id}", "GET", Priority = -1)]
    public class GetUrlCategoryDto : ObjectWithId, IReturn<UrlCategoryDto> {
        /// <summary>
        /// The parameterless form leaves Id null until the {Id} path segment fills it.
        /// </summary>
        public GetUrlCategoryDto() { }
        public GetUrlCategoryDto(string id) : base(id) { }
    }
}
