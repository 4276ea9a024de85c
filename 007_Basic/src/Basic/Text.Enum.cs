/*
 * Text overlay display options, held as combinable bit flags.
 */
#region

using System;
using A;

#endregion

namespace GALNENIA.Overlays.Basic.Text
{
	[Serializable]
	[Flags]
    [System.Reflection.Obfuscation(Exclude=true)]
	public enum TextOverlayStyle
	{
		/// <summary>
		/// Zero means no option is set.
		/// </summary>
		None = 0x0000,
		ShowUpdates = 0x0001,
		UseTickerColors = 0x0002,
	}
}
