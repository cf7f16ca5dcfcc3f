/*
 * Runs request/response calls over a NetMQ socket and matches each response to its call by a
 * request id. Send writes a RequestEnvelope and the request's fields, keeps an RpcCall in
 * pendingRequests and registers a timeout. A NetMQPoller thread sends the message, passes incoming
 * messages to Receive and runs the expired timeouts every 100 ms through Invoke. A call ends by
 * its response, its timeout, a cancel or Dispose, and only the path whose TryRemove succeeds sets
 * its result.
 */
using System;
using System.Threading;
using NetMQ;

namespace FileTransfer
{
  public partial class MessageBroker : IRequestHandler, IDisposable
  {
    /// <summary>
    /// Keyed by request id. A call leaves this map only through TryRemove, so when a response, a
    /// timeout and a cancel race, exactly one of them completes the call.
    /// </summary>
    protected readonly System.Collections.Concurrent.ConcurrentDictionary<string, RpcCall> pendingRequests;
    protected readonly NetMQSocket socket;
    protected readonly CallbackRegistry dispatcher;
    protected long requestCounter = 0;
    private bool _isDisposed = false;
    private EventHandler<FormattedEventArgs> _onMessageReceivedEvent;
    private readonly int _timeout;
    private bool _verbose = false;
    private readonly NetMQPoller poller;

    public MessageBroker( NetMQSocket routerSocket, int timeout )
    {
      _timeout = timeout;
      Verbose = false;
      pendingRequests = new System.Collections.Concurrent.ConcurrentDictionary<string, RpcCall>();
      // Passing false starts no worker thread, so the poller timer drives expiry and timeout
      // callbacks run on the poller thread.
      dispatcher = new CallbackRegistry( false );
      // The timeout is in milliseconds. For example, 5000 means a call sent at time t fails at the
      // first 100 ms tick at or after t+5s.
      dispatcher.Timeout = TimeSpan.FromMilliseconds( timeout );
      socket = routerSocket;
      // The poller's thread owns the socket: it sends, receives and runs the timeouts.
      socket.ReceiveReady += OnReceiveReady;
      NetMQTimer expiry = new NetMQTimer( 100 );
      expiry.Elapsed += ( sender, e ) => Invoke();
      poller = new NetMQPoller { socket, expiry };
      poller.RunAsync();
    }

    public event EventHandler<FormattedEventArgs> MessageReceived
    {
      add
      {
        EventHandler<FormattedEventArgs> prevHandler;
        EventHandler<FormattedEventArgs> newHandler;
        // Lock-free add: if another thread swaps the delegate between the read and the exchange,
        // CompareExchange returns a different value and the loop retries.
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

    /// <summary>
    /// Sends one request (a RequestEnvelope, then the request's fields) and keeps the call until
    /// its response, its timeout, a cancel of its controller or Dispose completes it.
    /// </summary>
    public void Send( string serviceName, string methodName, ICallbackRegistry request, ICookieCallback response, IOperationResult controller, ICompletionNotifier closure )
    {
      if( _isDisposed )
        throw new ObjectDisposedException( GetType().Name );
      // Interlocked.Increment yields the ids "1", "2" and so on, which stay unique even when Send
      // runs on several threads.
      string requestId = Interlocked.Increment( ref requestCounter ).ToString();
      MessageFrame frame = new MessageFrame( new NetMQMessage() );
      new RequestEnvelope( serviceName, requestId, methodName ).Write( frame );
      request.Write( frame );
      // The call is stored before the send and before Completed, so a fast response, or a cancel
      // callback that runs at once, still finds it.
      pendingRequests[requestId] = new RpcCall( requestId, serviceName, methodName, controller, closure, response );
      dispatcher.Expect( requestId, id => Fail( id, ErrorCodes.timeoutCode, "Timeout" ) );
      controller.Completed( cookie => Fail( requestId, ErrorCodes.cancelledCode, "Canceled" ) );
      // The socket is used only on the poller thread, so the send is queued there rather than done
      // on the caller's thread.
      poller.Run( () => socket.SendMultipartMessage( frame.Message ) );
    }

    /// <summary>
    /// Takes one response (a ResponseEnvelope, then the response's fields) and completes its call;
    /// a response to no pending call (one that timed out) is dropped.
    /// </summary>
    public void Receive( NetMQMessage message )
    {
      MessageFrame frame = new MessageFrame( message );
      ResponseEnvelope envelope = new ResponseEnvelope();
      envelope.Read( frame );
      RpcCall call;
      // The call is absent when it already ended by timeout, cancel or Dispose, and then the late
      // response is dropped.
      if( !pendingRequests.TryRemove( envelope.RequestId, out call ) )
        return;
      dispatcher.Remove( call.RequestId );
      try
      {
        if( envelope.Failed )
          call.Controller.SetError( envelope.ErrorCode, envelope.ErrorText );
        else
          call.Response.Read( frame );
      }
      catch( Exception ex )
      {
        // A response whose fields fail to read still completes the call, with internalErrorCode
        // and the exception text.
        call.Controller.SetError( ErrorCodes.internalErrorCode, ex.Message );
      }
      _onMessageReceivedEvent?.Invoke( this, new FormattedEventArgs( "{0} {1}.{2}: {3}", call.RequestId, call.ServiceName, call.MethodName, call.Controller.Failed ? call.Controller.ErrorText : "ok" ) );
      call.Closure.Reset();
    }

    /// <summary>
    /// Timer callback: fails the calls that have waited longer than Timeout.
    /// </summary>
    public void Invoke( object state = null )
    {
      dispatcher.RunExpired();
    }

    private void OnReceiveReady( object sender, NetMQSocketEventArgs e )
    {
      NetMQMessage message = null;
      // Drains every message that is already queued. An envelope too short to read throws
      // InvalidDataException before Receive's own try block, so the exception is caught here.
      while( e.Socket.TryReceiveMultipartMessage( ref message ) )
      {
        try
        {
          Receive( message );
        }
        catch( System.IO.InvalidDataException )
        {
          // Too short for a response envelope: dropped.
        }
      }
    }

    private void Fail( string requestId, int errorCode, string errorText )
    {
      RpcCall call;
      if( !pendingRequests.TryRemove( requestId, out call ) )
        return;
      dispatcher.Remove( requestId );
      call.Controller.SetError( errorCode, errorText );
      call.Closure.Reset();
    }

    /// <summary>
    /// Stops the poller and fails the pending calls; the socket stays its owner's.
    /// </summary>
    protected virtual void Dispose( bool disposing )
    {
      if( _isDisposed )
        return;
      _isDisposed = true;
      if( !disposing )
        return;
      // The poller is disposed first, which stops responses and timer ticks from completing calls
      // while the remaining calls are failed below.
      poller.Dispose();
      socket.ReceiveReady -= OnReceiveReady;
      // Each call still pending fails with connectionCode, and Fail's TryRemove skips any call
      // that a concurrent cancel has already completed.
      foreach( string requestId in pendingRequests.Keys )
        Fail( requestId, ErrorCodes.connectionCode, "Closed" );
      dispatcher.Dispose();
    }
  }
}
