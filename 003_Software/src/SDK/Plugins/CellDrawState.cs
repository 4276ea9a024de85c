/*
 * Bit flags for a cell's draw state. Normal (0) sets no flag, and the flags combine; for example
 * Enabled | Selected | Focused gives 0x0007.
 */
using System;
using System.Reflection;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for CellDrawState.
	/// </summary>
	[Obfuscation(Exclude = true), Flags]
	public enum CellDrawState
	{
		Normal = 0x0000,
		Enabled = 0x0001,
		Selected = 0x0002,
		Focused = 0x0004,
		Alternate = 0x0008,
		ShowErrors = 0x0010,
		ShowUpdates = 0x0020,
	}
}
