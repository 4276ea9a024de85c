namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Plugin for candlestick overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public enum CandlestickOverlayPlugin
	{
		/// <summary>
		/// MaxType is 4, the count of members before it.
		/// </summary>
		BodyColor, DownBodyColor, FrameColor, WickColor, MaxType
	}
}
