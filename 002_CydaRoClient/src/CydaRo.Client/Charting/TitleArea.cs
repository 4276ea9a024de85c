using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// The title strip of a chart pane.
	/// </summary>
	[Serializable]
	public class TitleArea : ChartArea, ITitleArea
	{
		private StringAlignment m_alignment = StringAlignment.Near;
		[NonSerialized]
		private StringFormat m_format;
		private ChartSideStyle m_side = ChartSideStyle.Top;
		private string m_sTitle = string.Empty;

		public TitleArea()
		{
			Style = new ChartAreaStyle();
		}

		public override void DrawBackground(IChartDraw draw)
		{
			Rectangle rc = Rectangle.Intersect(Bounds, draw.PaneClip);
			if (!rc.IsEmpty)
				draw.Graphics.FillRectangle(BackBrush, rc);
		}

		public override void DrawForeground(IChartDraw draw)
		{
			if (!string.IsNullOrEmpty(m_sTitle) && Bounds.IntersectsWith(draw.PaneClip))
				Canvas.DrawText(draw.Graphics, m_sTitle, Font, Bounds, Format, TextBrush);
		}

		/// <summary>
		/// Measures the title; returns <b>true</b> when it takes height above or below the overlays.
		/// </summary>
		public bool SizeChanged(out SizeExtent size, Graphics graphics)
		{
			size = SizeExtent.Default;
			int nHeight = MeasureHeight(graphics);
			if (nHeight <= 0)
				return false;

			if (m_side == ChartSideStyle.Bottom)
				size.Right = nHeight;
			else
				size.Left = nHeight;
			return true;
		}

		/// <summary>
		/// Takes the title strip from the rectangle left for the pane.
		/// </summary>
		public void MinimalLayout(ref Rectangle rect)
		{
			Rectangle rcBounds = Rectangle.Empty;
			int nHeight = Show && !string.IsNullOrEmpty(m_sTitle) ? Font.Height + 2 : 0;
			if (nHeight > 0)
			{
				nHeight = Math.Min(nHeight, rect.Height);
				if (m_side == ChartSideStyle.Bottom)
				{
					rcBounds = new Rectangle(rect.Left, rect.Bottom - nHeight, rect.Width, nHeight);
				}
				else
				{
					rcBounds = new Rectangle(rect.Left, rect.Top, rect.Width, nHeight);
					rect.Y += nHeight;
				}
				rect.Height -= nHeight;
			}
			Bounds = rcBounds;
		}

		[DefaultValue(StringAlignment.Near)]
		public StringAlignment Alignment
		{
			get { return m_alignment; }
			set
			{
				m_alignment = value;
				m_format = null;
			}
		}

		[XmlIgnore]
		public StringFormat Format
		{
			get
			{
				if (m_format == null)
				{
					m_format = new StringFormat(StringFormatFlags.NoWrap);
					m_format.Alignment = m_alignment;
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

		[DefaultValue("")]
		public string Title
		{
			get { return m_sTitle; }
			set { m_sTitle = (value != null) ? value : string.Empty; }
		}

		private int MeasureHeight(Graphics graphics)
		{
			if (!Show || string.IsNullOrEmpty(m_sTitle))
				return 0;
			return Canvas.MeasureText(graphics, m_sTitle, Font, Format).Height + 2;
		}
	}
}
