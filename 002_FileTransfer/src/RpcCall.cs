/*
 * An RpcRequest plus the object that reads the response's fields. MessageBroker keeps one per
 * pending request and calls Response.Read when a reply arrives that did not fail.
 */
namespace FileTransfer
{
  public class RpcCall : RpcRequest
  {
    private readonly ICookieCallback _response;

    public RpcCall( string requestId, string serviceName, string methodName, IOperationResult controller, ICompletionNotifier closure, ICookieCallback response )
      : base( requestId, serviceName, methodName, controller, closure )
    {
      _response = response;
    }

    public ICookieCallback Response
    {
      get
      {
        return _response;
      }
    }
  }
}
