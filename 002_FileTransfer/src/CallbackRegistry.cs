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
      private readonly DateTime _timestmap;

      public PendingCallback( string id, DateTime timestmap, Action<string> callback ) :
        this()
      {
        _id = id;
        _timestmap = timestmap;
        _callback = callback;
      }

      public Action<string> Callback { get { return _callback; } }

      public string Id { get { return _id; } }

      public DateTime Timestmap { get { return _timestmap; } }
    }

    private readonly List<PendingCallback> _expecteResponses = new List<PendingCallback>();
    private bool _isDisposed = false;
    private bool _isVerbose = true;
    /// <summary>
    /// Taken from WorkerThreadCache when the field initialises, before the constructor body runs.
    /// </summary>
    private Thread _requestWorkerThread = WorkerThreadCache.Worker;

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
  }
}
