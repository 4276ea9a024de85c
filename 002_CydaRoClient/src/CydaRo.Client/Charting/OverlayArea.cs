using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// The area of a chart pane where the overlays draw: the value range, the half values
	/// shown above and below it and the stack of values under it.
	/// </summary>
	[Serializable]
	public class OverlayArea : ChartArea, IOverlayArea
	{
		private int m_nBottomHalfValues;
		private int m_nTopHalfValues;
		private int m_nStackedValues;
		private int m_nStackedValueY;
		private int m_nSelectionSpacing = 1;
		private bool m_bFixedHeight;
		private int m_nPixels = -1;
		private int m_nMinPixels = ChartManager.MinPanePixels;
		private int m_nMaxPixels = ChartManager.MaxPanePixels;

		public OverlayArea()
		{
			Style = new OverlayAreaStyle();
			Show = true;
		}

		#region Drawing

		public override void DrawBackground(IChartDraw draw)
		{
			Rectangle rc = Rectangle.Intersect(Bounds, draw.PaneClip);
			if (!rc.IsEmpty)
				draw.Graphics.FillRectangle(BackBrush, rc);
		}

		public override void DrawForeground(IChartDraw draw)
		{
			if (m_nStackedValues <= 0)
				return;

			Rectangle rcStack = ValueStack;
			if (rcStack.IntersectsWith(draw.PaneClip))
				draw.Graphics.FillRectangle(TextBrush, rcStack.Left, rcStack.Top, rcStack.Width, 1);
		}

		/// <summary>
		/// Draws (or, drawn a second time, erases) the crosshairs through a point.
		/// </summary>
		public void DrawData(DeviceContext dc, Point pt, Rectangle rcClip)
		{
			OverlayAreaStyle style = Style as OverlayAreaStyle;
			CrosshairType type = (style != null) ? style.CrosshairType : CrosshairType.None;
			if (type == CrosshairType.None || pt.IsEmpty)
				return;

			Rectangle rcRange = TotalRangeArea;
			bool bInX = pt.X >= rcRange.Left && pt.X < rcRange.Right;
			bool bInY = pt.Y >= rcRange.Top && pt.Y < rcRange.Bottom;
			bool bShow;
			switch (CrosshairClip)
			{
				case CrosshairClip.X:
					bShow = bInX;
					break;
				case CrosshairClip.Y:
					bShow = bInY;
					break;
				case CrosshairClip.XOrY:
					bShow = bInX || bInY;
					break;
				default:
					bShow = bInX && bInY;
					break;
			}
			if (!bShow)
				return;

			Rectangle rcClipTo = rcClip.IsEmpty ? Bounds : Rectangle.Intersect(rcClip, Bounds);
			if (bInX)
				dc.DrawInvertedRect(new Rectangle(pt.X, rcRange.Top, 1, rcRange.Height), rcClipTo);
			if (bInY && type == CrosshairType.Cursor)
				dc.DrawInvertedRect(new Rectangle(rcRange.Left, pt.Y, rcRange.Width, 1), rcClipTo);
		}

		public void DrawSelectionHandle(IChartDraw draw, int nX, int nY)
		{
			Rectangle rc = new Rectangle(nX - ChartManager.SelectionHandleX / 2, nY - ChartManager.SelectionHandleY / 2,
				ChartManager.SelectionHandleX, ChartManager.SelectionHandleY);
			if (rc.IntersectsWith(draw.PaneClip))
			{
				Graphics g = draw.Graphics;
				g.FillRectangle(draw.TextBrush, rc);
				rc.Inflate(-1, -1);
				g.FillRectangle(draw.BackBrush, rc);
			}
		}

		public Size DrawTicker(IChartDraw draw, Rectangle rcBounds)
		{
			return DrawTicker(draw, rcBounds, TickerTextBrush, TickerBackBrush);
		}

		/// <summary>
		/// Draws the ticker of the overlay being drawn at the top left of the bounds.
		/// </summary>
		public Size DrawTicker(IChartDraw draw, Rectangle rcBounds, Brush brText, Brush brBack)
		{
			string sTicker = draw.Ticker;
			if (string.IsNullOrEmpty(sTicker))
				return Size.Empty;

			Graphics g = draw.Graphics;
			Font font = Font;
			Size size = Canvas.MeasureText(g, sTicker, font);
			size.Width = Math.Min(size.Width + 2, rcBounds.Width);
			size.Height = Math.Min(size.Height, rcBounds.Height);
			Rectangle rc = new Rectangle(rcBounds.Location, size);
			if (rc.IntersectsWith(draw.PaneClip))
			{
				g.FillRectangle(brBack, rc);
				Canvas.DrawText(g, sTicker, font, rc, new Point(1, 0), brText);
			}
			return size;
		}

		#endregion

		#region Layout

		/// <summary>
		/// Gets the height of the overlay area that shows a value range of the height given.
		/// </summary>
		public int Default(int nRange)
		{
			return Math.Max(0, nRange) + ExtraHeight;
		}

		/// <summary>
		/// Gets the height of the value range in an overlay area of the height given.
		/// </summary>
		public int PixelsForRange(int nHeight)
		{
			return Math.Max(0, nHeight - ExtraHeight);
		}

		public void MinimalLayout(ref Rectangle rect)
		{
			Bounds = rect;
			m_nPixels = RangeArea.Height;
			rect = new Rectangle(rect.Left, rect.Bottom, rect.Width, 0);
		}

		public void Reset()
		{
			m_nBottomHalfValues = 0;
			m_nTopHalfValues = 0;
			m_nStackedValues = 0;
			m_nStackedValueY = 0;
			m_nSelectionSpacing = 1;
			m_bFixedHeight = false;
			m_nPixels = -1;
			m_nMinPixels = ChartManager.MinPanePixels;
			m_nMaxPixels = ChartManager.MaxPanePixels;
		}

		private int ExtraHeight
		{
			get { return TopHalfHeight + BottomHalfHeight + StackHeight; }
		}

		private int TopHalfHeight
		{
			get { return m_nTopHalfValues * m_nStackedValueY / 2; }
		}

		private int BottomHalfHeight
		{
			get { return m_nBottomHalfValues * m_nStackedValueY / 2; }
		}

		private int StackHeight
		{
			get { return m_nStackedValues * m_nStackedValueY; }
		}

		#endregion

		#region Properties

		[XmlIgnore]
		public int BottomHalfValues
		{
			get { return m_nBottomHalfValues; }
			set { m_nBottomHalfValues = Math.Max(0, value); }
		}

		public CrosshairClip CrosshairClip
		{
			get
			{
				OverlayAreaStyle style = Style as OverlayAreaStyle;
				return (style != null) ? style.CrosshairClip : CrosshairClip.XAndY;
			}
		}

		public CrosshairType CrosshairType
		{
			get
			{
				OverlayAreaStyle style = Style as OverlayAreaStyle;
				return (style != null) ? style.CrosshairType : CrosshairType.None;
			}
		}

		[XmlIgnore]
		public bool FixedHeight
		{
			get { return m_bFixedHeight; }
			set { m_bFixedHeight = value; }
		}

		[XmlIgnore]
		public int MaxPixels
		{
			get { return m_nMaxPixels; }
			set { m_nMaxPixels = value; }
		}

		[XmlIgnore]
		public int MinPixels
		{
			get { return m_nMinPixels; }
			set { m_nMinPixels = value; }
		}

		/// <summary>
		/// Gets or sets the height of the value range; -1 when not laid out.
		/// </summary>
		[DefaultValue(-1)]
		public int Pixels
		{
			get { return m_nPixels; }
			set { m_nPixels = value; }
		}

		/// <summary>
		/// Gets the area of the value range.
		/// </summary>
		public Rectangle RangeArea
		{
			get
			{
				Rectangle rc = TotalRangeArea;
				int nTop = Math.Min(TopHalfHeight, rc.Height);
				int nBottom = Math.Min(BottomHalfHeight, rc.Height - nTop);
				return new Rectangle(rc.Left, rc.Top + nTop, rc.Width, rc.Height - nTop - nBottom);
			}
		}

		public int SafeMaxPixels
		{
			get { return Math.Min(Math.Max(m_nMaxPixels, SafeMinPixels), ChartManager.MaxPanePixels); }
		}

		public int SafeMinPixels
		{
			get { return Math.Max(m_nMinPixels, ChartManager.MinPanePixels); }
		}

		[XmlIgnore]
		public int SelectionSpacing
		{
			get { return m_nSelectionSpacing; }
			set { m_nSelectionSpacing = Math.Max(1, value); }
		}

		[XmlIgnore]
		public int StackedValues
		{
			get { return m_nStackedValues; }
			set { m_nStackedValues = Math.Max(0, value); }
		}

		[XmlIgnore]
		public int StackedValueY
		{
			get { return m_nStackedValueY; }
			set { m_nStackedValueY = Math.Max(0, value); }
		}

		public Brush TickerBackBrush
		{
			get { return ((OverlayAreaStyle)Style).TickerBackBrush; }
		}

		public Color TickerBackColor
		{
			get { return ((OverlayAreaStyle)Style).TickerBackColor; }
		}

		public Brush TickerTextBrush
		{
			get { return ((OverlayAreaStyle)Style).TickerTextBrush; }
		}

		public Color TickerTextColor
		{
			get { return ((OverlayAreaStyle)Style).TickerTextColor; }
		}

		[XmlIgnore]
		public int TopHalfValues
		{
			get { return m_nTopHalfValues; }
			set { m_nTopHalfValues = Math.Max(0, value); }
		}

		/// <summary>
		/// Gets the area of the value range with the half values above and below it.
		/// </summary>
		public Rectangle TotalRangeArea
		{
			get
			{
				Rectangle rc = Bounds;
				int nStack = Math.Min(StackHeight, rc.Height);
				return new Rectangle(rc.Left, rc.Top, rc.Width, rc.Height - nStack);
			}
		}

		/// <summary>
		/// Gets the area under the value range where the stacked values draw.
		/// </summary>
		public Rectangle ValueStack
		{
			get
			{
				Rectangle rc = Bounds;
				int nStack = Math.Min(StackHeight, rc.Height);
				return new Rectangle(rc.Left, rc.Bottom - nStack, rc.Width, nStack);
			}
		}

		#endregion
	}
}
