/*
 * Holds process-wide static int fields, five public and four private, all starting at zero.
 */
namespace FileTransfer
{
	public static class SharedCounters
	{
		public static int Value1;
		public static int Value2;
		public static int Value3;
		public static int Value4;
		public static int Value5;
		private static int value6;
		private static int value7;
		private static int value8;
		private static int value9;
	}
}
