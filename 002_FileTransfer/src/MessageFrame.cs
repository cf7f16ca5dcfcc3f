using NetMQ;

namespace FileTransfer
{
  public partial class MessageFrame : IValueReader
  {
    private static readonly byte[] UTF8_BOM;
    private readonly NetMQMessage _msg;

    /// <summary>
    /// Constructor for deserialization
    /// </summary>
    /// <param name="msg"></param>
    public MessageFrame( NetMQMessage msg )
    {
      _msg = msg;
    }

    /// <summary>
    /// Leaves the readonly _msg null, so a frame built this way never wraps a message.
    /// </summary>
    protected MessageFrame()
        : base()
    {
    }
  }
}
