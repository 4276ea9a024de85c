/*
 * Value gauge overlay options, held as combinable bit flags.
 */
#region

using System;
using A;

#endregion

namespace GALNENIA.Overlays.Basic.ValueGauge
{
	[Serializable]
	[Flags]
    [System.Reflection.Obfuscation(Exclude=true)]
	public enum ValueGaugeOverlayStyle
	{
		None = 0x0000,
		SizeToFit = 0x0001
	}
}
