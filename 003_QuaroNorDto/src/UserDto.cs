/*
 * A user with an id, a name and an Identy string, all set together by the three-argument
 * constructor.
 */
namespace QuaroNor.Dto
{
    public class UserDto : ObjectWithId
    {
        public UserDto()
        {
        }

        public UserDto(string id, string identy, string name) : base(id)
        {
            Identy = identy;
            Name = name;
        }

        public string Identy { get; set; }
        public string Name { get; set; }
    }
}
