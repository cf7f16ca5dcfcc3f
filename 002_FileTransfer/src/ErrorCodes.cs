/*
 * Numeric codes for call outcomes, from 1001 for success to 1008 for internal errors, which
 * controllers record through SetError.
 */
namespace FileTransfer
{
  public class ErrorCodes
  {
    public ErrorCodes()
    {
    }

    public static int successCode = 1001;
    public static int notImplementedCode = 1002;
    public static int failureCode = 1003;
    public static int repeatTimeoutCode = 1004;
    public static int timeoutCode = 1005;
    public static int cancelledCode = 1006;
    public static int connectionCode = 1007;
    public static int internalErrorCode = 1008;
  }
}
