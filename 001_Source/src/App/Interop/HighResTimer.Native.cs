using System.Runtime.InteropServices;
using System.Security;

namespace App.Interop
{
	public partial class HighResTimer
	{
		[DllImport("kernel32.dll"), SuppressUnmanagedCodeSecurity]
		private static extern bool QueryPerformanceCounter(out long count);

		[DllImport("kernel32.dll"), SuppressUnmanagedCodeSecurity]
		private static extern bool QueryPerformanceFrequency(out long frequency);
	}
}
