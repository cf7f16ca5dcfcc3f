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
  }
}
