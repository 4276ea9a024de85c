/*
 * Bit flags for grid display and behavior options, combined with bitwise OR.
 */
using System;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Grid style.
	/// </summary>
	[Flags]
	public enum CellGridStyle
	{
		None					= 0x00000000,
		Sortable				= 0x00000001,
		ShowColumnHeader		= 0x00000002,
		ShowGridLines			= 0x00000004,
		ShowRowHeader			= 0x00000008,
		AlternateRowColors		= 0x00000010,
		LockColumns				= 0x00000020,
		MultiSelect				= 0x00000040,
		NoAdjust				= 0x00000080,
		ShowSelection			= 0x00000100,
		NoBorder				= 0x00000200,
		/// <summary>
		/// NeedsUpdate sits at 0x4000, well above the option bits that run from 0x001 to 0x200.
		/// </summary>
		NeedsUpdate				= 0x00004000
	}
}
