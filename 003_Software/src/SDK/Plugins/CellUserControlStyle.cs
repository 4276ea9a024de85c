/*
 * State bits for a cell user control, each in a bit of its own. They combine, so InDraw |
 * NeedsUpdate is 0x11, and None means no state is set.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing.Design;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for CellUserControlStyle.
	/// </summary>
	[FlagsAttribute]
	public enum					CellUserControlStyle
	{
		None					= 0x00, // 00000000
		InDraw					= 0x01, // 00000001
		InForm					= 0x02, // 00000010
		MouseInCell				= 0x04, // 00000100
		Editing					= 0x08, // 00001000
		NeedsUpdate				= 0x10, // 00010000
	}
}
