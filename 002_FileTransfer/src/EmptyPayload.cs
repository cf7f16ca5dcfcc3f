/*
 * A payload type that carries no data and has no members.
 */
namespace FileTransfer
{
    public class EmptyPayload
    {
        public EmptyPayload()
        {
        }
    }
}
