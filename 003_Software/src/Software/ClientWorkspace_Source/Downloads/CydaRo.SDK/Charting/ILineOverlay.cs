using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for Line overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface ILineOverlay : IOverlay
	{
		/// <summary>
		/// Line to draw.
		/// </summary>
		ChartLinePlugin Line { get; set; }

		/// <summary>
		/// Source value to draw.
		/// </summary>
		ValuePlugin Source { get; set; }

		/// <summary>
		/// Use step with messages.
		/// </summary>
		bool UseStep { get; set; }
	}
}
