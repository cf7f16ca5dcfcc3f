/*
 * Imports the Win32 EnumDisplaySettings call and declares DevMode, the managed layout that call
 * fills with one display mode's settings.
 */
using System.Runtime.InteropServices;

namespace FileTransfer
{
	public static class DisplaySettings
	{
		private static int currentMode;

		/// <summary>
		/// Win32 fills devMode with the settings of display mode number modeNumber, counting from
		/// 0, and returns false once the number passes the last mode.
		/// </summary>
		[DllImport("User32.dll", EntryPoint = "EnumDisplaySettings")]
		private static extern bool EnumDisplaySettings(string deviceName, int modeNumber, ref DevMode devMode);

		/// <summary>
		/// Fields are marshaled in their declared order to match the native DEVMODE layout, so they
		/// cannot be reordered or removed.
		/// </summary>
		public struct DevMode
		{
			/// <summary>
			/// Marshaled as an inline 32-character buffer because the native struct embeds the
			/// name.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string DeviceName;
			public short SpecVersion;
			public short DriverVersion;
			/// <summary>
			/// Win32 expects Size to hold the struct's marshaled size before the call.
			/// </summary>
			public short Size;
			public short DriverExtra;
			public int Fields;
			public short Orientation;
			public short PaperSize;
			public short PaperLength;
			public short PaperWidth;
			public short Scale;
			public short Copies;
			public short DefaultSource;
			public short PrintQuality;
			public short Color;
			public short Duplex;
			public short YResolution;
			public short TTOption;
			public short Collate;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string FormName;
			public short LogPixels;
			public short BitsPerPel;
			public int PelsWidth;
			public int PelsHeight;
			public int DisplayFlags;
			public int DisplayFrequency;
			public int IcmMethod;
			public int IcmIntent;
			public int MediaType;
			public int DitherType;
			public int Reserved1;
			public int Reserved2;
			public int PanningWidth;
			public int PanningHeight;
		}
	}
}
