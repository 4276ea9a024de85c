using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for Condition Fill overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface IConditionFillOverlay : IOverlay
	{
		/// <summary>
		/// Condition.
		/// </summary>
		ValuePlugin Condition { get; set; }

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
	}
}
