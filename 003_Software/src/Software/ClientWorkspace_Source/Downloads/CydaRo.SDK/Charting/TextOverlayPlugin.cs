namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Plugin for text overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public enum TextOverlayPlugin
	{
		/// <summary>
		/// MaxType is 3, the count of members before it.
		/// </summary>
		Source, BackColor, TextColor, MaxType
	}
}
