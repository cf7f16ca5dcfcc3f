/*
 * An RpcException that always carries ErrorCodes.timeoutCode along with the given text.
 */
using System;

namespace FileTransfer
{
  public class TimeoutException : RpcException
  {
    public TimeoutException( string errorText )
      : base( ErrorCodes.timeoutCode, errorText )
    {
    }
  }
}
