/*
 * Bit flags for text cell display that combine with |; for example Bold | UseTextColor gives
 * 0x0003, and None (0) sets no flag.
 */
using System;
using System.Reflection;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for TextCellStyle.
	/// </summary>
	[Serializable, Obfuscation(Exclude = true), Flags]
	public enum TextCellStyle : int
	{
		None			= 0x0000,
		Bold			= 0x0001,
		UseTextColor	= 0x0002,
		UseBackColor	= 0x0004,
		ShowSeconds		= 0x0008,
		NoUseColors		= 0x0010,
		NoLineBreaks	= 0x0020,
	}
}
