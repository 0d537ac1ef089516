/*
 * P/Invoke declarations against coredll.dll, the Windows CE core library. User32 exposes the
 * desktop window and device-context calls used to read the screen, plus helpers to reboot the
 * device and flush the registry.
 */
using System;
using System.Runtime.InteropServices;
namespace IFCApplication.Native
{
	public class GDI32
	{
		public GDI32()
		{}
	}
	/// <summary>
	/// Sequential layout makes the four ints line up with the native RECT that GetWindowRect fills.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT
	{
		public int left;
		public int top;
		public int right;
		public int bottom;
	}
	public partial class User32
	{
		[DllImport("coredll.dll")]
		public static extern IntPtr GetDesktopWindow();
		/// <summary>
		/// A device context obtained here must be handed back through ReleaseDC with the same
		/// window handle.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr GetWindowDC(IntPtr hWnd);
		[DllImport("coredll.dll")]
		public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);
		[DllImport("coredll.dll")]
		public static extern IntPtr GetWindowRect(IntPtr hWnd, ref RECT rect);
		public User32()
		{}
		public static void Rebind()
		{}
		[DllImport("coredll.dll")]
		static extern bool KernelIoControl(int IoControlCode, IntPtr InputBuffer, int InputBufferSize, byte[] OutputBuffer, int OutputBufferSize, ref int BytesReturned);
		[DllImport("coredll.dll", SetLastError = true)]
		static extern uint RegFlushKey(uint hKey);
		/// <summary>
		/// IOCTL_HAL_REBOOT: CTL_CODE(FILE_DEVICE_HAL 0x101, function 15, METHOD_BUFFERED, FILE_ANY_ACCESS).
		/// </summary>
		public static void Reboot()
		{
			int bytesReturned = 0;
			// The code evaluates to 0x01010000 | 0x3C = 0x0101003C. The call's return value is not
			// checked.
			KernelIoControl((0x101 << 16) | (15 << 2), IntPtr.Zero, 0, null, 0, ref bytesReturned);
		}
		/// <summary>
		/// Flushes HKEY_LOCAL_MACHINE; true on success.
		/// </summary>
		public static bool SaveRegistry()
		{
			// RegFlushKey returns ERROR_SUCCESS, which is zero, on success, so any nonzero code
			// becomes false.
			return RegFlushKey(0x80000002) == 0;
		}
	}
}
