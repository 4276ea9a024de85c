/*
 * Bar overlay display options, held as bit flags that can be combined with bitwise OR.
 */
#region

using System;
using A;

#endregion

namespace GALNENIA.Overlays.Basic.Bar
{
	[Serializable]
	[Flags]
    [System.Reflection.Obfuscation(Exclude=true)]
	public enum BarOverlayStyle
	{
		/// <summary>
		/// Zero means no option is set.
		/// </summary>
		None = 0x0000,
		ShowOpen = 0x0001,
		ShowClose = 0x0002,
		UseDownColor = 0x0004,
		UseOpenCloseColors = 0x0008
	}
}
