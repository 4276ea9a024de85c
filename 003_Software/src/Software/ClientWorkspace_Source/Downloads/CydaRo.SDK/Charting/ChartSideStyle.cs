/*
 * Flag set of chart sides in which the combined members are unions of the single sides.
 */
using System;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart side styles.
	/// </summary>
	[Serializable]
	[AnalyticType(Exclude=true)]
	[Flags]
	public enum ChartSideStyle
	{
		None=0x00000000,
		Left=0x00000001,
		Right=0x00000002,
		Top=0x00000004,
		Bottom=0x00000008,
		/// <summary>
		/// LeftRight is 0x1 | 0x2 = 0x3, TopBottom is 0x4 | 0x8 = 0xC, and All ORs all four sides
		/// to 0xF.
		/// </summary>
		LeftRight=0x00000003,
		TopBottom=0x0000000C,
		All=0x0000000F
	}
}
