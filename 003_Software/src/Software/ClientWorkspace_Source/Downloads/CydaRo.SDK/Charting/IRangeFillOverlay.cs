using System;

using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for Range Fill overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface IRangeFillOverlay : IOverlay
	{
		/// <summary>
		/// Area fill.
		/// </summary>
		ChartFillPlugin Fill { get; set; }

		/// <summary>
		/// High plugin.
		/// </summary>
		ValuePlugin High { get; set; }

		/// <summary>
		/// High edge line.
		/// </summary>
		ChartLinePlugin HighEdgeLine { get; set; }

		/// <summary>
		/// Low plugin.
		/// </summary>
		ValuePlugin Low { get; set; }

		/// <summary>
		/// Low edge line.
		/// </summary>
		ChartLinePlugin LowEdgeLine { get; set; }

		/// <summary>
		/// Show high edge line.
		/// </summary>
		bool ShowHighEdge { get; }

		/// <summary>
		/// Show low edge line.
		/// </summary>
		bool ShowLowEdge { get; }

		/// <summary>
		/// Use step with messages.
		/// </summary>
		bool UseStep { get; set; }
	}
}
