using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for Threshold Fill overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface IThresholdFillOverlay : IOverlay
	{
		/// <summary>
		/// Line.
		/// </summary>
		ChartLinePlugin Line { get; set; }

		/// <summary>
		/// Lower plugin.
		/// </summary>
		ValuePlugin Lower { get; set; }

		/// <summary>
		/// Lower area fill.
		/// </summary>
		ChartFillPlugin LowerFill { get; set; }

		/// <summary>
		/// Lower line.
		/// </summary>
		ChartLinePlugin LowerLine { get; set; }

		/// <summary>
		/// Show lower line.
		/// </summary>
		bool ShowLowerLine { get; }

		/// <summary>
		/// Show upper line.
		/// </summary>
		bool ShowUpperLine { get; }

		/// <summary>
		/// Source value to draw.
		/// </summary>
		ValuePlugin Source { get; set; }

		/// <summary>
		/// Upper plugin.
		/// </summary>
		ValuePlugin Upper { get; set; }

		/// <summary>
		/// Upper area fill.
		/// </summary>
		ChartFillPlugin UpperFill { get; set; }

		/// <summary>
		/// Upper line.
		/// </summary>
		ChartLinePlugin UpperLine { get; set; }

		/// <summary>
		/// Use step with messages.
		/// </summary>
		bool UseStep { get; set; }
	}
}
