/*
 * The header of a response message: the id of the request it answers, whether it failed, and the
 * error code and text. MessageBroker.Receive reads it before the response's own fields.
 */
namespace FileTransfer
{
  public class ResponseEnvelope : ICallbackRegistry
  {
    private int _errorCode;
    private string _errorText;
    private bool _failed;
    private string _requestId;

    /// <summary>
    /// Leaves every field at its default for Read to fill in.
    /// </summary>
    public ResponseEnvelope()
    {
    }

    public ResponseEnvelope( string requestId, bool failed, int errorCode, string errorText )
    {
      RequestId = requestId;
      Failed = failed;
      ErrorCode = errorCode;
      ErrorText = errorText;
    }

    public int ErrorCode
    {
      get
      {
        return _errorCode;
      }
      private set
      {
        _errorCode = value;
      }
    }

    public string ErrorText
    {
      get
      {
        return _errorText;
      }
      private set
      {
        _errorText = value;
      }
    }

    public bool Failed
    {
      get
      {
        return _failed;
      }
      private set
      {
        _failed = value;
      }
    }

    public string RequestId
    {
      get
      {
        return _requestId;
      }
      private set
      {
        _requestId = value;
      }
    }

    /// <summary>
    /// The order on the wire is error code (int), error text (a text frame, which MessageFrame
    /// prefixes with the BOM), the failed flag (one byte) and then the request id. Write must keep
    /// the same order.
    /// </summary>
    public void Read( IValueReader reader )
    {
      ErrorCode = reader.ReadInt();
      ErrorText = reader.ReadText();
      Failed = reader.ReadBool();
      RequestId = reader.ReadString();
    }

    public void Write( IValueReader writer )
    {
      writer.WriteInt( ErrorCode );
      writer.WriteText( ErrorText );
      writer.WriteBool( Failed );
      writer.WriteString( RequestId );
    }
  }
}
