/*
 * Flag set naming the kinds of change reported for a cell.
 */
namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Change style.
	/// </summary>
	[System.Flags]
	public enum CellChangeStyle
	{
		Value		= 0x0000,
		Color		= 0x0001,
		Font		= 0x0002,
		Focus		= 0x0004,
		Click		= 0x0008,
		Validate	= 0x0010,
		/// <summary>
		/// None, Data and Total alias the zero Value, so a flag test for any of them always
		/// matches.
		/// </summary>
		None		= Value,
		Data		= Value,
		Total		= Value
	}
}
