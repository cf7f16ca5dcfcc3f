/*
 * Base for DTOs keyed by a string Id; the parameterless constructor leaves Id null.
 */
using QuaroNor.Dto.Interface;


namespace QuaroNor.Dto {
    public class ObjectWithId : IHasId {

        public ObjectWithId() { }
        public ObjectWithId(string id) { Id = id; }

        public string Id { get; set; }
    }
}
