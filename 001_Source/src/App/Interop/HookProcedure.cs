using System;

namespace App.Interop
{
	/// <summary>
	/// A Windows hook procedure.
	/// </summary>
	public delegate int HookProcedure(int code, IntPtr wParam, IntPtr lParam);
}
