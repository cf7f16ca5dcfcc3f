/*
 * A cache row: a string key and a value serialized to JSON once, when the record is constructed.
 */
using ServiceStack;
using ServiceStack.DataAnnotations;

namespace QuaroNor.Console.Api
{
    internal class DbEntityRecord
    {
        public DbEntityRecord(string id, object obj)
        {
            Id = id;
            Value = obj.ToJson();
        }

        [StringLength(32)]
        public string Id { get; set; }

        [StringLength(16000)]
        public string Value { get; set; }
    }
}
