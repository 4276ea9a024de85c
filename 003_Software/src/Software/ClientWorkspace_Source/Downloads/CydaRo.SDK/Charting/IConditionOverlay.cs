using System.Drawing;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for Condition overlay.
	/// </summary>
	[AnalyticType(Exclude=true)]
	public interface IConditionOverlay : IOverlay
	{
		/// <summary>
		/// Condition.
		/// </summary>
		ValuePlugin Condition { get; set; }

		/// <summary>
		/// Allowed level source.
		/// </summary>
		ValuePlugin Level { get; set; }

		/// <summary>
		/// Point plugin.
		/// </summary>
		ChartPointPlugin Point { get; set; }

		/// <summary>
		/// Show at allowed level.
		/// </summary>
		bool ShowAtLevel { get; }

		/// <summary>
		/// Show level style
		/// </summary>
		ShowLevelType ShowLevelType { get; set; }
	}
}
