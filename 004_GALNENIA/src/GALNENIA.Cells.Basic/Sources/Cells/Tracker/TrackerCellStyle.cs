using System;
using CydaRo.Client.Objects;

namespace GALNENIA.Cells.Basic.Tracker
{
	[Flags, Serializable, global::System.Reflection.Obfuscation(Exclude = true)]
	public enum TrackerCellStyle
	{
		/// <summary>
		/// The cell will show no buttons
		/// </summary>
		None = 0x0000,

		/// <summary>
		/// The cell will show a button to remove this cell, to enable the remove button set this flag, and also set
		/// CommonStyle.AllowDelete for the common!
		/// </summary>
		ShowRemoveButton = 0x0001,

		/// <summary>
		/// The cell will show a button to enable/disable the cell, to enable the toggle button set this flag, and also
		/// set CommonStyle.AllowToggle for the common!
		/// Alternatively specify the update the programs 'Enabled' variable to do this from script.
		/// </summary>
		ShowToggleButton = 0x0002,

		/// <summary>
		/// The cell will attempt to size itself based on its contents, if this flag is not set then you need to resize
		/// the cell to see all of its contents yourself.
		/// </summary>
		SizeToFit = 0x0004
	}
}
