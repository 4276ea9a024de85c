namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Plugin for bar overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public enum BarOverlayPlugin
	{
		/// <summary>
		/// MaxType is 4, the count of members before it.
		/// </summary>
		BarColor, DownBarColor, CloseColor, OpenColor, MaxType
	}
}
