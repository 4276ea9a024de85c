namespace App.Interop
{
	/// <summary>
	/// Where a mouse event happened in a window (the hit-test code of the mouse hook, HT* values).
	/// </summary>
	public enum MouseFlags
	{
		Nowhere = 0,
		Client = 1,
		Caption = 2,
		SystemMenu = 3,
		Size = 4,
		Menu = 5,
		HorizontalScroll = 6,
		VerticalScroll = 7,
		MinimizeButton = 8,
		MaximizeButton = 9,
		Border = 18,
		Close = 20,
	}
}
