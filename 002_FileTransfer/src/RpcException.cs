/*
 * An exception that carries an RPC error code and text. The code is fixed when it is constructed,
 * while the text can still be set.
 */
using System;

namespace FileTransfer
{
  public class RpcException : Exception
  {
    private int _errorCode;
    private string _errorText;

    /// <summary>
    /// The base Exception gets no message, so the error text is found only in ErrorText and not in
    /// Message.
    /// </summary>
    public RpcException( int errorCode, string errorText )
    {
      ErrorCode = errorCode;
      ErrorText = errorText;
    }

    public int ErrorCode
    {
      get
      {
        return _errorCode;
      }
      private set
      {
        _errorCode = value;
      }
    }

    public string ErrorText
    {
      get
      {
        return _errorText;
      }
      set
      {
        _errorText = value;
      }
    }
  }
}
