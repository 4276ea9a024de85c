using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// Side and text format of the legend area of a chart pane.
	/// </summary>
	[Serializable()]
	public class LegendAreaStyle : ChartAreaStyle
	{
		#region Private Fields

		[NonSerialized]
		private StringFormat m_format;
		private ChartSideStyle m_side = ChartSideStyle.Top;

		#endregion

		#region Constructor(s)

		public LegendAreaStyle()
		{
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Fills the legend area of the pane being drawn with the back color.
		/// </summary>
		public void DrawTitle(IChartDraw draw)
		{
			IChartPane pane = draw.Pane;
			ILegendArea area = (pane != null) ? pane.LegendArea : null;
			if (area == null)
				return;

			Rectangle rc = Rectangle.Intersect(area.Bounds, draw.PaneClip);
			if (!rc.IsEmpty)
				draw.Graphics.FillRectangle(BackBrush, rc);
		}

		[XmlIgnore]
		public StringFormat Format
		{
			get
			{
				if (m_format == null)
				{
					m_format = new StringFormat(StringFormatFlags.NoWrap);
					m_format.LineAlignment = StringAlignment.Center;
					m_format.Trimming = StringTrimming.EllipsisCharacter;
				}
				return m_format;
			}
		}

		[DefaultValue(ChartSideStyle.Top)]
		public ChartSideStyle Side
		{
			get { return m_side; }
			set { m_side = value; }
		}

		#endregion
	}
}
