namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// The parts of a plugin cell, from left to right.
	/// </summary>
	public enum PluginArea
	{
		None,
		Cell,
		ColorButton,
		EditButton,
		CopyButton,
		PasteButton,
	}
}
