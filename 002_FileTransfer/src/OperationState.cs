using System;

namespace FileTransfer
{
  public partial class OperationState : IOperationResult
  {
    public OperationState()
      : base()
    {
    }

    /// <summary>
    /// Canceled, ErrorCode, ErrorText and Failed are set only inside this class; Cookie is open to
    /// callers.
    /// </summary>
    public bool Canceled { get; private set; }
    public object Cookie { get; set; }
    public int ErrorCode { get; private set; }
    public string ErrorText { get; private set; }
    public bool Failed { get; private set; }

    private Action<object> _notifyOnCancelCallback { get; set; }

    /// <summary>
    /// A fresh state for a new call, holding the caller's cookie.
    /// </summary>
    public void Init( object cookie )
    {
      Reset();
      Cookie = cookie;
    }

    public void Reset()
    {
      Canceled = false;
      Failed = false;
      ErrorCode = 0;
      ErrorText = null;
      _notifyOnCancelCallback = null;
    }

    /// <summary>
    /// Records a failure: an ErrorCodes code and its text.
    /// </summary>
    public void SetError( int code, string text )
    {
      Failed = true;
      ErrorCode = code;
      ErrorText = text;
    }

    /// <summary>
    /// Adds a callback that Cancel runs with the Cookie; it runs at once when already canceled.
    /// </summary>
    public void Completed( Action<object> callback )
    {
      if( Canceled )
        callback( Cookie );
      else
        _notifyOnCancelCallback += callback;
    }

    /// <summary>
    /// Records the cancel and runs the callbacks given to Completed, once.
    /// </summary>
    public void Cancel()
    {
      if( Canceled )
        return;
      Canceled = true;
      Action<object> callbacks = _notifyOnCancelCallback;
      if( callbacks != null )
        callbacks( Cookie );
    }
  }
}
