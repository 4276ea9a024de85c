namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Areas of an interval cell, left to right.
	/// </summary>
	internal enum IntervalHandling
	{
		None,
		Text,
		DropDown,
		Link
	}
}
