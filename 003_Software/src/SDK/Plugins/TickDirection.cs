namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// The direction of the last trade against the one before.
	/// </summary>
	public enum TickDirection
	{
		None = 0,
		Up,
		Down,
		Same,
		Inactive,
	}
}
