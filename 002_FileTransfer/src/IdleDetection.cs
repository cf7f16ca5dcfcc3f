using System;
using System.Runtime.InteropServices;

namespace FileTransfer
{
	public static class IdleDetection
	{
		/// <summary>
		/// Idle when the last keyboard or mouse input is older than IdleTime.
		/// </summary>
		public static bool IsIdle()
		{
			LastInputInfo info = new LastInputInfo();
			info.Size = (uint)Marshal.SizeOf(info);
			GetLastInputInfo(ref info);
			return unchecked((uint)Environment.TickCount - info.Time) > IdleTime;
		}

		/// <summary>
		/// Five minutes, in milliseconds.
		/// </summary>
		private const uint IdleTime = 300000;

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
