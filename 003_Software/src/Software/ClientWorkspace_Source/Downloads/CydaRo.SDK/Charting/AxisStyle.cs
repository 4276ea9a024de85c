/*
 * Bit flags for axis label styles that mix tick kinds, a label bit, time units and a break bit in
 * one value.
 */
using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Axis label styles.
	/// </summary>
	[Flags]
	[AnalyticType(Exclude=true)]
	public enum AxisStyle
	{
		None			= 0x00000000,
		ShortTick		= 0x00000001,
		LongTick		= 0x00000002,
		Tick			= 0x00000003,
		Label			= 0x00000004,
		Milliseconds	= 0x00000008,
		Seconds			= 0x00000010,
		Minutes			= 0x00000020,
		Hours			= 0x00000040,
		Days			= 0x00000080,
		Months			= 0x00000100,
		Years			= 0x00000200,
		/// <summary>
		/// TimeMask is 0x008 + 0x010 + 0x020 + 0x040 + 0x080 + 0x100 + 0x200 = 0x3F8, so style
		/// &amp; TimeMask keeps only the Milliseconds through Years bits.
		/// </summary>
		TimeMask		= 0x000003F8,
		Break			= 0x00000400,
		/// <summary>
		/// LongLabel is LongTick | Label (0x2 | 0x4) and ShortLabel is ShortTick | Label (0x1 |
		/// 0x4).
		/// </summary>
		LongLabel		= 0x00000006,
		ShortLabel		= 0x00000005
	}
}
