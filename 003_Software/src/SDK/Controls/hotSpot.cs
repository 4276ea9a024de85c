namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Areas of an object reference cell, left to right.
	/// </summary>
	internal enum hotSpot
	{
		None,
		Display,
		Drop,
		Object,
		Edit
	}
}
