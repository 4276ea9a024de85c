/*
 * Candlestick overlay display options, held as combinable bit flags.
 */
#region

using System;
using A;

#endregion

namespace GALNENIA.Overlays.Basic.Candlestick
{
	[Serializable]
    [System.Reflection.Obfuscation(Exclude = true)]
	[Flags]
	public enum CandlestickOverlayStyle
	{
		/// <summary>
		/// For example, ShowFrame | UseDownColor has the value 3.
		/// </summary>
		None = 0x0000,
		ShowFrame = 0x0001,
		UseDownColor = 0x0002
	}
}
