/*
 * A database record that pairs an id of at most 32 characters with a value of at most 16000, as
 * set by ServiceStack StringLength attributes.
 */
using ServiceStack.DataAnnotations;

namespace QuaroNor.Console.DbTypes
{
  internal class StationSystemInfoDbRecord
  {
    public StationSystemInfoDbRecord( string id, string value )
      : base()
    {
      Id = id;
      Value = value;
    }

    [StringLength( 32 )]
    public string Id { get; set; }

    [StringLength( 16000 )]
    public string Value { get; set; }
  }
}
