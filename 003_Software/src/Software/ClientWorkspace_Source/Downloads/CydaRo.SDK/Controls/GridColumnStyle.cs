/*
 * Bit flags for a grid column's state, sizing, sorting and alignment.
 */
using System;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Column Styles.
	/// </summary>
	[Flags]
	public enum GridColumnStyle
	{
		None=			0x00000000,
		Enabled=		0x00000001,
		Selected=		0x00000002,
		Sizable=		0x00000004,
		Sortable=		0x00000008,
		PadWidth=		0x00000010,
		AlignLeft=		0x00000020,
		AlignCenter=	0x00000040,
		/// <summary>
		/// AlignRight equals AlignMask (0x60 = 0x20 | 0x40), so it sets both the left and center
		/// bits. Compare (style &amp; AlignMask) for equality rather than testing single bits.
		/// </summary>
		AlignRight=		0x00000060,
		AlignMask=		0x00000060,
		NoFocus=		0x00000080,
		Sorting=		0x00000100
	}
}
