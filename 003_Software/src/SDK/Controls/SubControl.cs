namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Areas of a symbol cell, left to right.
	/// </summary>
	internal enum SubControl
	{
		None,
		Symbol,
		Drop,
		LinkedTo,
		SymbolList
	}
}
