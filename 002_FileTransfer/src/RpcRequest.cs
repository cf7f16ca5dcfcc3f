/*
 * A read-only record of one outgoing call: its request id, its service and method names, the
 * controller that receives its result or error, and the closure whose Reset MessageBroker calls
 * last when the call ends.
 */
namespace FileTransfer
{
  public class RpcRequest
  {
    private readonly ICompletionNotifier _closure;
    private readonly IOperationResult _controller;
    private readonly string _methodName;
    private readonly string _requestId;
    private readonly string _serviceName;

    public RpcRequest( string requestId, string serviceName, string methodName, IOperationResult controller, ICompletionNotifier closure )
    {
      _requestId = requestId;
      _serviceName = serviceName;
      _methodName = methodName;
      _controller = controller;
      _closure = closure;
    }

    public ICompletionNotifier Closure
    {
      get
      {
        return _closure;
      }
    }

    public IOperationResult Controller
    {
      get
      {
        return _controller;
      }
    }

    public string MethodName
    {
      get
      {
        return _methodName;
      }
    }

    public string RequestId
    {
      get
      {
        return _requestId;
      }
    }

    public string ServiceName
    {
      get
      {
        return _serviceName;
      }
    }
  }
}
