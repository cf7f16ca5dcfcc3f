/*
 * Holds a call's typed response and its controller, an OperationState initialised with the
 * caller's cookie. Its Reset does nothing here but can be overridden, since MessageBroker calls it
 * once the result is set.
 */
namespace FileTransfer
{
  public class TypedRpcCall<T0> : ICompletionNotifier
      where T0 : new()
  {
    private IOperationResult _controller;
    private T0 _response;

    public TypedRpcCall( object cookie )
    {
      // T0 needs a parameterless constructor so that the response object exists before any reply
      // is read into it.
      Response = new T0();
      OperationState controller = new OperationState();
      controller.Init( cookie );
      Controller = controller;
    }

    public IOperationResult Controller
    {
      get
      {
        return _controller;
      }
      private set
      {
        _controller = value;
      }
    }

    public T0 Response
    {
      get
      {
        return _response;
      }
      private set
      {
        _response = value;
      }
    }

    public virtual void Reset()
    {
    }
  }
}
