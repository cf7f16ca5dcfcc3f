using System.Runtime.InteropServices;

namespace FileTransfer
{
	public static class IdleDetection
	{
		[DllImport("User32.dll", EntryPoint = "GetLastInputInfo")]
		private static extern bool GetLastInputInfo(ref LastInputInfo info);

		/// <summary>
		/// Size must hold this struct's byte size, eight, before each call.
		/// </summary>
		private struct LastInputInfo
		{
			public uint Size;
			public uint Time;
		}
	}
}
