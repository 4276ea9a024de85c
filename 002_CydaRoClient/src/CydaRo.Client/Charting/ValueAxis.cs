using System;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// A vertical axis labelled with the values of the overlays of a chart pane.
	/// </summary>
	[Serializable]
	public class ValueAxis : ChartAxis, IValueAxis
	{
		private double m_dMinRange = double.NaN;
		private double m_dMaxRange = double.NaN;
		private double m_dSpacing = double.NaN;
		private int m_nDecimalPlaces;
		private AxisScale m_scale = AxisScale.Linear;
		private Rectangle m_rcRange = Rectangle.Empty;

		public ValueAxis()
		{
			ValueAxisStyle style = new ValueAxisStyle();
			style.Dimension = AxisDimension.Y;
			style.Side = ChartSideStyle.Left;
			style.Side2 = ChartSideStyle.Right;
			Style = style;
		}

		#region Range

		/// <summary>
		/// Widens the range to take in the values given; returns <b>true</b> when it changed.
		/// </summary>
		public bool AddRange(double dMinRange, double dMaxRange)
		{
			double dMin = m_dMinRange;
			double dMax = m_dMaxRange;
			if (!double.IsNaN(dMinRange) && (double.IsNaN(dMin) || dMinRange < dMin))
				dMin = dMinRange;
			if (!double.IsNaN(dMaxRange) && (double.IsNaN(dMax) || dMaxRange > dMax))
				dMax = dMaxRange;
			return SetRange(dMin, dMax);
		}

		/// <summary>
		/// Sets the range; <see cref="double.NaN"/> clears it. Returns <b>true</b> when it changed.
		/// </summary>
		public bool UpdateRange(double dMinRange, double dMaxRange)
		{
			return SetRange(dMinRange, dMaxRange);
		}

		private bool SetRange(double dMin, double dMax)
		{
			if (dMin.Equals(m_dMinRange) && dMax.Equals(m_dMaxRange))
				return false;
			m_dMinRange = dMin;
			m_dMaxRange = dMax;
			m_dSpacing = double.NaN;
			return true;
		}

		/// <summary>
		/// Works out the spacing and decimal places of the labels for the range area of the pane.
		/// </summary>
		public void CalcValue(IChartDraw draw)
		{
			IChartPane pane = draw.Pane;
			if (pane != null && pane.OverlayArea != null)
				m_rcRange = pane.OverlayArea.RangeArea;

			m_dSpacing = double.NaN;
			if (!CanScale || m_rcRange.Height <= 0)
				return;

			int nLabelHeight = Math.Max(1, Font.Height);
			int nGap;
			switch (Density)
			{
				case DensityType.Minimum:
					nGap = nLabelHeight * 6;
					break;
				case DensityType.Low:
					nGap = nLabelHeight * 4;
					break;
				case DensityType.High:
					nGap = nLabelHeight + nLabelHeight / 2;
					break;
				default:
					nGap = nLabelHeight * 2;
					break;
			}
			int nLabels = Math.Max(1, m_rcRange.Height / nGap);
			double dRange = ScaledValue(m_dMaxRange) - ScaledValue(m_dMinRange);
			if (m_scale == AxisScale.SemiLog)
				dRange = m_dMaxRange - m_dMinRange;
			m_dSpacing = ChartManager.RoundSpacing(dRange, dRange / nLabels);
			if (m_dSpacing <= 0 || double.IsNaN(m_dSpacing) || double.IsInfinity(m_dSpacing))
			{
				m_dSpacing = double.NaN;
				return;
			}

			int nPlaces = 0;
			double dStep = m_dSpacing;
			while (nPlaces < 10 && Math.Abs(dStep - Math.Round(dStep)) > 1e-9)
			{
				dStep *= 10;
				nPlaces++;
			}
			m_nDecimalPlaces = nPlaces;
		}

		public void Update(IChartDraw draw)
		{
			CalcValue(draw);
		}

		/// <summary>
		/// Asks the control of the pane to paint the axis again.
		/// </summary>
		public void Draw(IChartPane pane)
		{
			ChartNode node = pane as ChartNode;
			if (node != null && node.ParentControl != null)
				Invalidate(node.ParentControl);
		}

		public override void EndLayout(IChartDraw draw)
		{
			CalcValue(draw);
		}

		#endregion

		#region Offsets

		public bool OffsetFromValue(out int nOffset, double dValue, AxisScale scale)
		{
			nOffset = ChartManager.BadPixel;
			if (!CanScale || m_rcRange.Height <= 0 || double.IsNaN(dValue))
				return false;

			double dMin = ScaledValue(m_dMinRange, scale);
			double dMax = ScaledValue(m_dMaxRange, scale);
			double dScaled = ScaledValue(dValue, scale);
			if (double.IsNaN(dScaled) || dMax <= dMin)
				return false;

			double dOffset = (dScaled - dMin) * (m_rcRange.Height - 1) / (dMax - dMin);
			nOffset = m_rcRange.Bottom - 1 - (int)Math.Round(dOffset);
			return true;
		}

		public bool ValueFromOffset(out double dValue, int nOffset, AxisScale scale)
		{
			dValue = double.NaN;
			if (!CanScale || m_rcRange.Height <= 1)
				return false;

			double dMin = ScaledValue(m_dMinRange, scale);
			double dMax = ScaledValue(m_dMaxRange, scale);
			if (dMax <= dMin)
				return false;

			double dScaled = dMin + (m_rcRange.Bottom - 1 - nOffset) * (dMax - dMin) / (m_rcRange.Height - 1);
			dValue = (scale == AxisScale.SemiLog) ? Math.Exp(dScaled) : dScaled;
			return true;
		}

		private double ScaledValue(double dValue)
		{
			return ScaledValue(dValue, m_scale);
		}

		private static double ScaledValue(double dValue, AxisScale scale)
		{
			if (scale == AxisScale.SemiLog)
				return dValue > 0 ? Math.Log(dValue) : double.NaN;
			return dValue;
		}

		#endregion

		#region Drawing

		public override bool MeasureArea(out AxesLayout axes, Graphics graphics)
		{
			axes = AxesLayout.Empty;
			if (!Show && !Show2)
				return false;

			double dLargest = Math.Max(Math.Abs(double.IsNaN(m_dMinRange) ? 0 : m_dMinRange),
				Math.Abs(double.IsNaN(m_dMaxRange) ? 0 : m_dMaxRange));
			string sWidest = "-" + FormatValue(dLargest);
			int nWidth = Canvas.MeasureText(graphics, sWidest, Font).Width + ChartManager.AxisTickX + 4;

			bool bSet = false;
			if (Show && axes.SetExtent(Side, nWidth))
				bSet = true;
			if (Show2 && axes.SetExtent(Side2, nWidth))
				bSet = true;
			return bSet;
		}

		public override void DrawLabels(IChartDraw draw)
		{
			if (!CanDraw(draw) || double.IsNaN(m_dSpacing))
				return;

			Brush brText = TextBrush;
			Brush brBack = BackBrush;
			foreach (double dValue in LabelValues())
			{
				int nOffset;
				if (OffsetFromValue(out nOffset, dValue, m_scale))
					CalculateLabels(draw, FormatValue(dValue), nOffset, brText, brBack);
			}
		}

		public override void DrawGridLines(IChartDraw draw)
		{
			LineRenderer grid = MajorGridLine;
			if (grid == null || (TickStops & TickStopStyle.Major) == 0 || double.IsNaN(m_dSpacing))
				return;

			IChartPane pane = draw.Pane;
			Rectangle rcArea = (pane != null && pane.OverlayArea != null) ? pane.OverlayArea.RangeArea : m_rcRange;
			if (!rcArea.IntersectsWith(draw.PaneClip))
				return;

			Graphics g = draw.Graphics;
			foreach (double dValue in LabelValues())
			{
				int nOffset;
				if (OffsetFromValue(out nOffset, dValue, m_scale))
					grid.DrawLine(g, rcArea.Left, nOffset, rcArea.Right, nOffset);
			}
		}

		public override void DrawCursor(IChartDraw draw, Point ptCursor, Brush textBrush, Brush backBrush)
		{
			double dValue;
			if (ptCursor.Y >= m_rcRange.Top && ptCursor.Y < m_rcRange.Bottom
				&& ValueFromOffset(out dValue, ptCursor.Y, m_scale))
			{
				CalculateLabels(draw, FormatValue(dValue), ptCursor.Y, textBrush, backBrush);
			}
		}

		public void DrawLabel(IChartDraw draw, double dValue, Brush brText, Brush brBack)
		{
			int nOffset;
			if (OffsetFromValue(out nOffset, dValue, m_scale))
				CalculateLabels(draw, FormatValue(dValue), nOffset, brText, brBack);
		}

		private System.Collections.Generic.IEnumerable<double> LabelValues()
		{
			double dStart = Math.Ceiling(m_dMinRange / m_dSpacing) * m_dSpacing;
			int nCount = (int)Math.Floor((m_dMaxRange - dStart) / m_dSpacing);
			for (int i = 0; i <= nCount && i < 1000; ++i)
				yield return dStart + i * m_dSpacing;
		}

		private string FormatValue(double dValue)
		{
			return dValue.ToString("N" + m_nDecimalPlaces.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);
		}

		#endregion

		#region Properties

		public bool CanScale
		{
			get
			{
				return !double.IsNaN(m_dMinRange) && !double.IsNaN(m_dMaxRange) && m_dMaxRange > m_dMinRange
					&& (m_scale != AxisScale.SemiLog || m_dMinRange > 0);
			}
		}

		public int DecimalPlaces
		{
			get { return m_nDecimalPlaces; }
		}

		public double MaxRange
		{
			get { return m_dMaxRange; }
		}

		public double MinRange
		{
			get { return m_dMinRange; }
		}

		public bool RoundScale
		{
			get
			{
				ValueAxisStyle style = Style as ValueAxisStyle;
				return style != null && style.RoundScale;
			}
		}

		[XmlIgnore]
		public AxisScale Scale
		{
			get { return m_scale; }
			set
			{
				m_scale = (value == AxisScale.SemiLog) ? AxisScale.SemiLog : AxisScale.Linear;
				m_dSpacing = double.NaN;
			}
		}

		#endregion
	}
}
