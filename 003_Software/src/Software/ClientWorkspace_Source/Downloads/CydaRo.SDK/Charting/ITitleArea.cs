using System;
using System.Drawing;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for drawing chart title area.
	/// </summary>
	public interface ITitleArea : IChartArea
	{
		/// <summary>
		/// String alignment used in the format.
		/// </summary>
		StringAlignment Alignment { get; }

		/// <summary>
		/// String format used to draw title text.
		/// </summary>
		StringFormat Format { get; }

		/// <summary>
		/// Side of chart to draw title.
		/// </summary>
		ChartSideStyle Side { get; }

		/// <summary>
		/// Title of chart area.
		/// </summary>
		string Title { get; }
	}
}
