using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for Area Fill overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface IAreaFillOverlay : IOverlay
	{
		/// <summary>
		/// Edge line.
		/// </summary>
		ChartLinePlugin EdgeLine { get; set; }

		/// <summary>
		/// Area fill.
		/// </summary>
		ChartFillPlugin Fill { get; set; }

		/// <summary>
		/// Show edge.
		/// </summary>
		bool ShowEdge { get; }

		/// <summary>
		/// Source value to draw.
		/// </summary>
		ValuePlugin Source { get; set; }

		/// <summary>
		/// Use step with messages.
		/// </summary>
		bool UseStep { get; set; }

		/// <summary>
		/// Zero based.
		/// </summary>
		bool ZeroBased { get; set; }
	}
}
