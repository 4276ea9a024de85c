namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Change style.
	/// </summary>
	public enum CellChangeStyle
	{
		Value, Color
	}
}
