namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// The daily values and last tick of a symbol.
	/// </summary>
	public interface IQuotes : IProviderChild
	{
		double			DailyClose
		{
			get;
		}
		double			DailyHigh
		{
			get;
		}
		double			DailyLow
		{
			get;
		}
		double			DailyOpen
		{
			get;
		}
		double			DailyVolume
		{
			get;
		}
		ITick			LastTick
		{
			get;
		}
		int				OpenInterest
		{
			get;
		}
		double			PriorDailyClose
		{
			get;
		}
	}
}
