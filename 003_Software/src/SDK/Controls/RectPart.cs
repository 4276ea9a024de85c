namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Parts of a slider cell.
	/// </summary>
	internal enum RectPart
	{
		Null,
		Bar,
		Label,
		Level,
		Button
	}
}
