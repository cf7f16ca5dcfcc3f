/*
 * The header of a request message: the method name, request id and service name, written as three
 * string frames ahead of the request's own fields.
 */
namespace FileTransfer
{
  public class RequestEnvelope : ICallbackRegistry
  {
    private string _methodName;
    private string _requestId;
    private string _serviceName;

    public RequestEnvelope( string serviceName, string requestId, string methodName )
    {
      ServiceName = serviceName;
      RequestId = requestId;
      MethodName = methodName;
    }

    public string MethodName
    {
      get
      {
        return _methodName;
      }
      private set
      {
        _methodName = value;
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

    public string ServiceName
    {
      get
      {
        return _serviceName;
      }
      private set
      {
        _serviceName = value;
      }
    }

    /// <summary>
    /// Reads in the same order that Write writes, method then request id then service, so changing
    /// one order without the other mixes up the names.
    /// </summary>
    public void Read( IValueReader reader )
    {
      MethodName = reader.ReadString();
      RequestId = reader.ReadString();
      ServiceName = reader.ReadString();
    }

    public void Write( IValueReader writer )
    {
      // With MessageFrame, a null name goes out as an empty frame and reads back as an empty
      // string.
      writer.WriteString( MethodName );
      writer.WriteString( RequestId );
      writer.WriteString( ServiceName );
    }
  }
}
