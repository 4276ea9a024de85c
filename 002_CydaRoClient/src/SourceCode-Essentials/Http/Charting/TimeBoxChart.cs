using System;
using System.Drawing;
using A;
using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// A <see cref="BoxChart"/> for overlays with bars: a time axis runs under the box.
	/// </summary>
	[Serializable]
	public class TimeBoxChart : BoxChart
	{
		public TimeBoxChart()
		{
		}

		public TimeBoxChart(ChartNode nodeChart) : base(nodeChart)
		{
			TimeBarAxisStyle style = new TimeBarAxisStyle();
			style.Dimension = AxisDimension.X;
			style.Side = ChartSideStyle.Top;
			style.Side2 = ChartSideStyle.Bottom;

			TimeBarAxis axis = new TimeBarAxis();
			axis.Style = style;
			axis.Show2 = true;
			XAxis = axis;
		}

		/// <summary>
		/// Measures the time axis and works out the style of each bar before laying the box out.
		/// </summary>
		public override void MinimalLayout(IChartDraw draw, Rectangle rect)
		{
			SizeExtent size;
			if (draw != null && AxisChanged(out size, draw.Graphics))
				AxisSize = size;

			if (draw != null && draw.DisplayInfo != null)
				SetStyles(draw);

			base.MinimalLayout(draw, rect);
		}

		public override string Name
		{
			get { return IH.sTimeBoxChart; }
		}
	}
}
