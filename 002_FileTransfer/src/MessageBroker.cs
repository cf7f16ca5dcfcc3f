using System;
using System.Threading;
using NetMQ;

namespace FileTransfer
{
  public partial class MessageBroker : IRequestHandler, IDisposable
  {
    /// <summary>
    /// Calls awaiting a reply, keyed by string; a concurrent map, so it can be used from several
    /// threads without a lock.
    /// </summary>
    protected readonly System.Collections.Concurrent.ConcurrentDictionary<string, RpcCall> pendingRequests;
    protected readonly NetMQSocket socket;
    protected readonly CallbackRegistry dispatcher;
    protected long requestCounter = 0;
    private bool _isDisposed = false;
    private EventHandler<FormattedEventArgs> _onMessageReceivedEvent;
    private readonly int _timeout;
    private bool _verbose = false;

    public MessageBroker( NetMQSocket routerSocket, int timeout )
    {
      _timeout = timeout;
      Verbose = false;
      pendingRequests = new System.Collections.Concurrent.ConcurrentDictionary<string, RpcCall>();
      // Created with autoStart false, so this constructor does not start its worker thread.
      dispatcher = new CallbackRegistry( false );
      socket = routerSocket;
    }

    public event EventHandler<FormattedEventArgs> MessageReceived
    {
      add
      {
        EventHandler<FormattedEventArgs> prevHandler;
        EventHandler<FormattedEventArgs> newHandler;
        // Lock-free subscribe: retries when another thread changed the handler list between the
        // read and the compare-exchange.
        do
        {
          prevHandler = _onMessageReceivedEvent;
          newHandler = (EventHandler<FormattedEventArgs>)Delegate.Combine( prevHandler, value );
        } while( Interlocked.CompareExchange( ref _onMessageReceivedEvent, newHandler, prevHandler ) !=
                  prevHandler );
      }

      remove
      {
        EventHandler<FormattedEventArgs> prevHandler;
        EventHandler<FormattedEventArgs> newHandler;
        // Same retry loop for unsubscribe; removing a handler that was never added leaves the list
        // unchanged.
        do
        {
          prevHandler = _onMessageReceivedEvent;
          newHandler = (EventHandler<FormattedEventArgs>)Delegate.Remove( prevHandler, value );
        } while( Interlocked.CompareExchange( ref _onMessageReceivedEvent, newHandler, prevHandler ) !=
                  prevHandler );
      }
    }

    public int Timeout
    {
      get { return _timeout; }
    }

    public bool Verbose
    {
      get
      {
        return _verbose;
      }
      set
      {
        _verbose = value;
      }
    }

    public void Dispose()
    {
      Dispose( true );
      GC.SuppressFinalize( this );
    }
  }
}
