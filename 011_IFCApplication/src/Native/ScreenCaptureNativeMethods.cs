using System;
using System.Runtime.InteropServices;
namespace IFCApplication.Native
{
	public class GDI32
	{
		public GDI32()
		{}
	}
	public partial class User32
	{
		/// <summary>
		/// coredll.dll is the Windows CE core system library these calls come from.
		/// </summary>
		[DllImport("coredll.dll")]
		public static extern IntPtr GetDesktopWindow();
		/// <summary>
		/// A DC obtained here must be handed back with ReleaseDC.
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
		public static void Reboot()
		{}
	}
}
