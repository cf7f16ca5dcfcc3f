/*
 * An RpcException that always carries ErrorCodes.failureCode along with the given text.
 */
namespace FileTransfer
{
  public class FailureException : RpcException
  {
    public FailureException( string errorText )
      : base( ErrorCodes.failureCode, errorText )
    {
    }
  }
}
