using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for Point/Line overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface IPointLineOverlay : IOverlay
	{
		/// <summary>
		/// Line to draw.
		/// </summary>
		ChartLinePlugin Line { get; set; }

		/// <summary>
		/// Point plugin.
		/// </summary>
		ChartPointPlugin Point { get; set; }

		/// <summary>
		/// Show line.
		/// </summary>
		bool ShowLine { get; }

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
