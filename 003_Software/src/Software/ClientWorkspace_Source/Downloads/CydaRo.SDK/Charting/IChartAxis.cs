using System;
using System.Drawing;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart axis interface for time and value axises.
	/// </summary>
	public interface IChartAxis : IChartArea
	{
		/// <summary>
		/// Offset rectangle in the bounds (for pointer axis)
		/// </summary>
		Rectangle Bounds2 { get; }

		/// <summary>
		/// Break line style.
		/// </summary>
		LineRenderer BreakLine { get; }

		/// <summary>
		/// Axis density.
		/// </summary>
		DensityType Density { get; }

		/// <summary>
		/// Layout direction of bar labels: parallel or perpendicular
		/// </summary>
		AxisDimension Dimension { get; }

		/// <summary>
		/// String format used to draw chart area when there is no title.
		/// </summary>
		StringFormat Format { get; }

		/// <summary>
		/// String format used to draw title area.
		/// </summary>
		StringFormat Format2 { get; }

		/// <summary>
		/// Label orientation
		/// </summary>
		LabelOrientation LabelOrientation { get; }

		/// <summary>
		/// Label type
		/// </summary>
		LabelType LabelType { get; }

		/// <summary>
		/// Line used to draw axis.
		/// </summary>
		LineRenderer Line { get; }

		/// <summary>
		/// Major grid line.
		/// </summary>
		LineRenderer MajorGridLine { get; }

		/// <summary>
		/// Minor grid line.
		/// </summary>
		LineRenderer MinorGridLine { get; }

		/// <summary>
		/// Axis range.
		/// </summary>
		AxisRange Range { get; }

		/// <summary>
		/// Show number 2 area.
		/// </summary>
		bool Show2 { get; }

		/// <summary>
		/// Show the cursor label
		/// </summary>
		bool ShowCursorLabel { get; }

		/// <summary>
		/// Side for chart area.
		/// </summary>
		ChartSideStyle Side { get; }

		/// <summary>
		/// Side for chart area number 2.
		/// </summary>
		ChartSideStyle Side2 { get; }

		/// <summary>
		/// Tick marks.
		/// </summary>
		TickLocation TickLocation { get; }

		/// <summary>
		/// Tick stops.
		/// </summary>
		TickStopStyle TickStops { get; }

		/// <summary>
		/// Title area.
		/// </summary>
		ITitleArea TitleArea { get; }

		/// <summary>
		/// Axis type.
		/// </summary>
		AxisType Type { get; }
	}
}
