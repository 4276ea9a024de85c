/*
 * Bit flags naming sides relative to a clip region; Inside (0) sets no bit, and the side bits
 * combine, for example Left | Top gives 0x05.
 */
using System;
using System.Reflection;

namespace CydaRo.SDK.Drawing
{
	/// <summary>
	/// Summary description for ClippingFlags.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true), Flags]
	public enum ClippingFlags : int
	{
		Inside	= 0x00, // 0000
		Left	= 0x01,	// 0001
		Right	= 0x02,	// 0010
		Top		= 0x04,	// 0100
		Bottom	= 0x08 	// 1000
	}
}
