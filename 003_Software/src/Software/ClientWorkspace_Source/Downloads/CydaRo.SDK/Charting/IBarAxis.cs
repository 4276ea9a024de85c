using System;
using System.Drawing;

using CydaRo.SDK.Analytics;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface used for axis when using a TimeBarChart.
	/// </summary>
	public interface IBarAxis : IChartAxis
	{
		/// <summary>
		/// Padding in pixels between bars.
		/// </summary>
		int BarPad { get; set; }

		/// <summary>
		/// Bar scale.
		/// </summary>
		int BarScale { get; set; }

		/// <summary>
		/// Size of bar in pixels.
		/// </summary>
		int BarSize { get; }

		/// <summary>
		/// Array of bar label styles.
		/// </summary>
		AxisStyle[] BarStyles { get; }

		/// <summary>
		/// Total size of bar and padding in pixels.
		/// </summary>
		int TotalBarSize { get; }

		/// <summary>
		/// Update bar axis label styles.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		void UpdateStyles(IChartDraw draw);
	}
}
