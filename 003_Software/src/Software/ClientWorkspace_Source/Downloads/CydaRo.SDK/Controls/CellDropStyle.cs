namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Cell drop down style.
	/// </summary>
	public enum CellDropStyle
	{
		/// <summary>
		/// Parent is 0, so it is the default drop style.
		/// </summary>
		Parent, Cell, None
	}
}
