using System;
using System.Collections.Generic;
using System.Threading;

namespace FileTransfer
{
  public partial class CallbackRegistry : IDisposable
  {
    /// <summary>
    /// One awaited response: its id, when it was registered, and the callback to run.
    /// </summary>
    internal struct PendingCallback
    {
      private readonly Action<string> _callback;
      private readonly string _id;
      private readonly DateTime _timestamp;

      public PendingCallback( string id, DateTime timestamp, Action<string> callback ) :
        this()
      {
        _id = id;
        _timestamp = timestamp;
        _callback = callback;
      }

      public Action<string> Callback { get { return _callback; } }

      public string Id { get { return _id; } }

      public DateTime Timestamp { get { return _timestamp; } }
    }

    private readonly List<PendingCallback> _expectedResponses = new List<PendingCallback>();
    private bool _isDisposed = false;
    private bool _isVerbose = true;
    /// <summary>
    /// No worker thread until StartRequestWorkerThread makes one.
    /// </summary>
    private Thread _requestWorkerThread = null;

    /// <summary>
    /// With autoStart false the worker is not started here; MessageBroker builds it this way.
    /// </summary>
    public CallbackRegistry( bool autoStart = true )
    {
      if( autoStart )
      {
        StartRequestWorkerThread();
      }
    }

    public void Dispose()
    {
      Dispose( true );
      // Suppresses finalization once disposed explicitly.
      GC.SuppressFinalize( this );
    }

    /// <summary>
    /// How long a response is awaited before its callback runs.
    /// </summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds( 30 );

    /// <summary>
    /// Awaits the response id: unless Remove takes it first, its callback runs with the id once
    /// Timeout has passed.
    /// </summary>
    public void Expect( string id, Action<string> callback )
    {
      lock( _expectedResponses )
        _expectedResponses.Add( new PendingCallback( id, DateTime.UtcNow, callback ) );
    }

    /// <summary>
    /// The response arrived: false when it was not awaited (unknown, or its callback has run).
    /// </summary>
    public bool Remove( string id )
    {
      lock( _expectedResponses )
        return _expectedResponses.RemoveAll( pending => pending.Id == id ) > 0;
    }

    /// <summary>
    /// Runs, once, the callbacks of the responses awaited longer than Timeout.
    /// </summary>
    public void RunExpired()
    {
      DateTime limit = DateTime.UtcNow - Timeout;
      List<PendingCallback> due;
      lock( _expectedResponses )
      {
        due = _expectedResponses.FindAll( pending => pending.Timestamp <= limit );
        _expectedResponses.RemoveAll( pending => pending.Timestamp <= limit );
      }
      foreach( PendingCallback pending in due )
        pending.Callback( pending.Id );
    }

    /// <summary>
    /// A background thread that runs the expired callbacks every 100 ms until Dispose.
    /// </summary>
    public void StartRequestWorkerThread()
    {
      _requestWorkerThread = new Thread( () =>
      {
        while( !_isDisposed )
        {
          RunExpired();
          Thread.Sleep( 100 );
        }
      } ) { IsBackground = true };
      _requestWorkerThread.Start();
    }

    protected virtual void Dispose( bool disposing )
    {
      _isDisposed = true;
      if( disposing && _requestWorkerThread != null && _requestWorkerThread != Thread.CurrentThread )
        _requestWorkerThread.Join();
    }
  }
}
