namespace CydaRo.Client.FEZAV
{
	/// <summary>
	/// The tabs of the overlay <see cref="EditControl"/>, in their order.
	/// </summary>
	internal enum EditTab
	{
		Display,
		General,
		Scaling,
		Settings,
	}
}
