/*
 * Works out the host OS once, in the static constructor: Windows when the path separator is a
 * backslash, otherwise Mac when libc uname reports Darwin.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Xamarin.Components
{
	public static class Platform
	{
		[DllImport ("libc")]
		private static extern int uname (IntPtr buf);

		public static readonly bool IsWindows;
		public static readonly bool IsMac;

		static Platform ()
		{
			IsWindows = Path.DirectorySeparatorChar == '\\';
			IsMac = !IsWindows && IsRunningOnMac ();
		}

		private static bool IsRunningOnMac ()
		{
			IntPtr buf = IntPtr.Zero;
			try {
				buf = Marshal.AllocHGlobal (8192);
				if (uname (buf) == 0) {
					// sysname is the first field of the utsname struct, so reading the buffer's
					// start as a string gives the kernel name.
					string os = Marshal.PtrToStringAnsi (buf);
					if (os == "Darwin") {
						return true;
					}
				}
			} catch {
			} finally {
				if (buf != IntPtr.Zero)
					Marshal.FreeHGlobal (buf);
			}
			return false;
		}
	}
}
