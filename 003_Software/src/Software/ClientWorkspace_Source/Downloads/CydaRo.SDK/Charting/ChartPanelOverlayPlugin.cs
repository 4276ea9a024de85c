namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Plugin for chart panel overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public enum ChartPanelOverlayPlugin
	{
		/// <summary>
		/// MaxType is 0, so this overlay declares no plugin slots.
		/// </summary>
		MaxType
	}
}
