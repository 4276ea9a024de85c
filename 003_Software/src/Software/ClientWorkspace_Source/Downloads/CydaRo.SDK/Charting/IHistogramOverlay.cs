using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Histogram overlay interface.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface IHistogramOverlay : IOverlay
	{
		/// <summary>
		/// Fill of histogram.
		/// </summary>
		ChartFillPlugin Fill { get; set; }

		/// <summary>
		/// Frame color.
		/// </summary>
		ValuePlugin FrameColor { get; set; }

		/// <summary>
		/// Show frame.
		/// </summary>
		bool ShowFrame { get; set; }

		/// <summary>
		/// Source value to draw.
		/// </summary>
		ValuePlugin Source { get; set; }

		/// <summary>
		/// Zero based.
		/// </summary>
		bool ZeroBased { get; set; }
	}
}
