/*
 * Bit flags for cell state, edit options and text alignment, all packed into one value.
 */
using System;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Cell style.
	/// </summary>
	[Flags]
	public enum CellStyle
	{
		None			= 0x00000000,
		Disabled		= 0x00000001,
		Focus			= 0x00000002,
		Selected		= 0x00000004,
		NotifyEdit		= 0x00000008,
		ReadOnly		= 0x00000010,

		/// <summary>
		/// Alignment is a two-bit field where AlignMask is AlignCenter | AlignRight (0x60).
		/// AlignLeft is zero, so read it as (style &amp; AlignMask) == AlignLeft, because
		/// HasFlag(AlignLeft) is always true.
		/// </summary>
		AlignLeft		= 0x00000000,
		AlignCenter		= 0x00000020,
		AlignRight		= 0x00000040,
		AlignMask		= 0x00000060,
		SingleLine		= 0x00000080,
		Editing			= 0x00000100,
		AllowParse		= 0x00000200,
		NoLinks			= 0x00000400,
		NoEditButton	= 0x00000800,
		DefaultLinkOnly	= 0x00001000,
		Password		= 0x00002000,
		NotifyChange	= 0x00004000,
		UseCaption		= 0x00008000,
		Expandable		= 0x00010000
	}
}
