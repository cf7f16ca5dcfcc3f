/*
 * Static class holding a private int counter and byte buffer.
 */
namespace FileTransfer
{
	public static class SessionState
	{
		private static int counter;
		private static byte[] buffer;
	}
}
