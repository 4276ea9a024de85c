/*
 * Bit flags for cell drawing. Paint is DrawAll | DrawSelection, value 0x0003, so (Paint &
 * DrawSelection) is nonzero.
 */
using System;
using System.Reflection;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for CellDrawAction.
	/// </summary>
	[Obfuscation(Exclude = true), Flags]
	public enum CellDrawAction
	{
		None = 0x0000,
		DrawAll = 0x0001,
		DrawSelection = 0x0002,
		Paint = DrawAll | DrawSelection,
	}
}
