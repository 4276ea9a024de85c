using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// Lines, labels, ticks and sides of a chart axis.
	/// </summary>
	[Serializable()]
	public class ChartAxisStyle : ChartAreaStyle
	{
		#region Private Fields

		private LineRenderer m_breakLine;
		private DensityType m_density = DensityType.Normal;
		private AxisDimension m_dimension = AxisDimension.X;
		[NonSerialized]
		private StringFormat m_format;
		[NonSerialized]
		private StringFormat m_format2;
		private LabelOrientation m_labelOrientation = LabelOrientation.Default;
		private LabelType m_labelType = LabelType.Normal;
		private LineRenderer m_line = new LineRenderer();
		private LineRenderer m_majorGridLine;
		private LineRenderer m_minorGridLine;
		private AxisRange m_range = AxisRange.Default;
		private bool m_bShowCursorLabel = true;
		private ChartSideStyle m_side = ChartSideStyle.None;
		private ChartSideStyle m_side2 = ChartSideStyle.None;
		private TickLocation m_tickLocation = TickLocation.Centered;
		private TickStopStyle m_tickStops = TickStopStyle.Major;
		private AxisType m_type = AxisType.Default;

		#endregion

		#region Constructor(s)

		public ChartAxisStyle()
		{
			m_line.Color = Color.Gray;
		}

		#endregion

		#region Public Members

		[DefaultValue(null)]
		public LineRenderer BreakLine
		{
			get { return m_breakLine; }
			set { m_breakLine = value; }
		}

		[DefaultValue(DensityType.Normal)]
		public DensityType Density
		{
			get { return m_density; }
			set { m_density = value; }
		}

		[DefaultValue(AxisDimension.X)]
		public AxisDimension Dimension
		{
			get { return m_dimension; }
			set
			{
				m_dimension = value;
				m_format = null;
				m_format2 = null;
			}
		}

		/// <summary>
		/// Gets the format of the labels in the first (left or top) bounds.
		/// </summary>
		[XmlIgnore]
		public StringFormat Format
		{
			get
			{
				if (m_format == null)
					m_format = CreateFormat(StringAlignment.Far);
				return m_format;
			}
		}

		/// <summary>
		/// Gets the format of the labels in the second (right or bottom) bounds.
		/// </summary>
		[XmlIgnore]
		public StringFormat Format2
		{
			get
			{
				if (m_format2 == null)
					m_format2 = CreateFormat(StringAlignment.Near);
				return m_format2;
			}
		}

		[DefaultValue(LabelOrientation.Default)]
		public LabelOrientation LabelOrientation
		{
			get { return m_labelOrientation; }
			set { m_labelOrientation = value; }
		}

		[DefaultValue(LabelType.Normal)]
		public LabelType LabelType
		{
			get { return m_labelType; }
			set { m_labelType = value; }
		}

		public LineRenderer Line
		{
			get { return m_line; }
			set { m_line = value; }
		}

		[DefaultValue(null)]
		public LineRenderer MajorGridLine
		{
			get { return m_majorGridLine; }
			set { m_majorGridLine = value; }
		}

		[DefaultValue(null)]
		public LineRenderer MinorGridLine
		{
			get { return m_minorGridLine; }
			set { m_minorGridLine = value; }
		}

		[DefaultValue(AxisRange.Default)]
		public AxisRange Range
		{
			get { return m_range; }
			set { m_range = value; }
		}

		[DefaultValue(true)]
		public bool ShowCursorLabel
		{
			get { return m_bShowCursorLabel; }
			set { m_bShowCursorLabel = value; }
		}

		[DefaultValue(ChartSideStyle.None)]
		public ChartSideStyle Side
		{
			get { return m_side; }
			set { m_side = value; }
		}

		[DefaultValue(ChartSideStyle.None)]
		public ChartSideStyle Side2
		{
			get { return m_side2; }
			set { m_side2 = value; }
		}

		[DefaultValue(TickLocation.Centered)]
		public TickLocation TickLocation
		{
			get { return m_tickLocation; }
			set { m_tickLocation = value; }
		}

		[DefaultValue(TickStopStyle.Major)]
		public TickStopStyle TickStops
		{
			get { return m_tickStops; }
			set { m_tickStops = value; }
		}

		[DefaultValue(AxisType.Default)]
		public AxisType Type
		{
			get { return m_type; }
			set { m_type = value; }
		}

		#endregion

		#region Private Members

		private StringFormat CreateFormat(StringAlignment alignment)
		{
			StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
			if (m_dimension == AxisDimension.Y)
			{
				format.Alignment = alignment;
				format.LineAlignment = StringAlignment.Center;
			}
			else
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = alignment;
			}
			return format;
		}

		#endregion
	}
}
