using System;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Charting {
[Serializable]
public class LegendArea : ChartArea, ILegendArea
{
	public LegendArea()
	{
	}
	
	/// <summary>
	/// Only the title is drawn here. The legend background is painted later by DrawLegendBorder,
	/// and only when Show is set and the legend rectangle is not empty.
	/// </summary>
	public override void DrawBackground(IChartDraw draw)
	{
		LegendAreaStyle style = Style as LegendAreaStyle;
		style.DrawTitle(draw);
	}
	
	public override void Draw(IChartDraw draw)
	{
		base.Draw(draw);
		
		if (Show && !m_rcLegend.IsEmpty)
			DrawLegendBorder(draw);
	}
	
	/// <summary>
	/// Resets the layout cursor to a zero-height line at the top-left of the legend. This must run
	/// before the first DrawLegend call of a pass, or entries continue from where the last pass
	/// stopped.
	/// </summary>
	public void DrawLegendBorder(IChartDraw draw)
	{
		m_rcLegendLine = new Rectangle(m_rcLegend.Left, m_rcLegend.Top, m_rcLegend.Width, 0);
		
		Graphics g = draw.Graphics;
		
		// paint legend background
		
		Canvas.DrawFrame(g, draw.BackBrush, Bounds, m_rcLegend);
	}
	
	public override void DrawForeground(IChartDraw draw)
	{
	}
	
	/// <summary>
	/// Call this after the last DrawLegend of a pass. It paints whatever the entries left
	/// uncovered: the rest of the current line, then everything below it.
	/// </summary>
	public void FillLegendEnd(IChartDraw draw)
	{
		// fill in end of any incomplete legend lines
		
		if (m_rcLegendLine.Top >= m_rcLegend.Bottom)
			return;
		
		Graphics g = draw.Graphics;
		LegendAreaStyle style = Style as LegendAreaStyle;
		Brush brBack = style.BackBrush;
		
		Rectangle rc;
		
		// fill in end of line
		
		if (m_rcLegendLine.Left < m_rcLegend.Right)
		{
			rc = new Rectangle(m_rcLegendLine.Left, m_rcLegendLine.Top, m_rcLegend.Right - m_rcLegendLine.Left, m_rcLegendLine.Height);
			g.FillRectangle(brBack, rc);
		}
			
		// fill in bottom of legend area
		
		if (m_rcLegend.Bottom > m_rcLegendLine.Bottom)
		{
			rc = new Rectangle(m_rcLegend.Left, m_rcLegendLine.Bottom, m_rcLegend.Width, m_rcLegend.Bottom - m_rcLegendLine.Bottom);
			g.FillRectangle(brBack, rc);
		}
	}
	
	/// <summary>
	/// Lays out entries left to right, wrapping onto new lines. m_rcLegendLine is the cursor: its
	/// Left is the next free x, and its Top is the current line.
	/// </summary>
	public void DrawLegend(IChartDraw draw, string sLegend, Brush brText, Brush brBack, int nLabelGap,
									int nIndex, int nBar)
	{
		if (!Show || m_rcLegendLine.Top >= m_rcLegend.Bottom || string.IsNullOrEmpty(sLegend))
			return;
		
		Rectangle rcPane = Bounds;
		Rectangle rcDrawPane = draw.PaneClip;

		if (!rcPane.IntersectsWith(rcDrawPane))
			return;
	
		Graphics g = draw.Graphics;
		LegendAreaStyle style = Style as LegendAreaStyle;
		Font font = style.Font;
		StringFormat format = style.Format;

		Size size = Canvas.MeasureText(g, sLegend, font, format);
		int nToRight;
		int nRight;
		int nEndGap;

		Rectangle rcRect;
		
		int nWidthThumb;
		
		switch (Side)
		{
		case ChartSideStyle.Top:
		case ChartSideStyle.Bottom:
			nWidthThumb = size.Width;
			
			if (nWidthThumb <= 0)
				return;
				
			nEndGap = 0;
			
			// An nIndex of -1 draws text only. Any other value adds a color square and nLabelGap
			// in front of the text.
			if (nIndex != -1)
			{
				// The square is at most as wide as the text is tall. With ThumbWidth 12 and a text
				// height of 15 it is 12; with a text height of 10 it is 10.
				nEndGap = Math.Min(ChartManager.ThumbWidth, size.Height);		// square
				nWidthThumb += nEndGap + nLabelGap;
			}
				
			// Each pass either breaks because the entry fits, or moves the cursor down by nHeight.
			// The loop therefore ends by drawing or by returning once the line passes the bottom.
			for (;;)
			{
				nRight = m_rcLegendLine.Left + nWidthThumb;

				if (nRight <= m_rcLegend.Right)
					break;

				// One extra pixel per line for the separator row painted below the text.
				int nHeight = size.Height + 1;
				
				// fill rest of line
				
				rcRect = new Rectangle(m_rcLegendLine.Left, m_rcLegendLine.Top, m_rcLegendLine.Width, nHeight);
				g.FillRectangle(brBack, rcRect);
				
				// fill the left side
				
				rcRect = new Rectangle(m_rcLegend.Left, size.Height + m_rcLegendLine.Top, m_rcLegend.Width, 1);
				g.FillRectangle(brBack, rcRect);
				
				m_rcLegendLine = new Rectangle(m_rcLegend.Left, m_rcLegendLine.Top + nHeight,
														m_rcLegend.Width, 0);
														
				if (m_rcLegendLine.Top >= m_rcLegend.Bottom)
					return;
			}
				
			// A freshly wrapped or reset line has zero height. It takes the text height from its
			// first entry.
			if (m_rcLegendLine.Top == m_rcLegendLine.Bottom)
				m_rcLegendLine.Height = size.Height;

			// draw the legend
			
			if (m_rcLegendLine.Top >= m_rcLegend.Bottom)
				return;
				
			rcRect = new Rectangle(m_rcLegendLine.Left, m_rcLegendLine.Top, nWidthThumb, size.Height);
			
			// Clipped entries still advance the cursor, so later entries land in the same place as
			// when everything is drawn.
			if (!rcRect.IntersectsWith(rcDrawPane))
			{
				nToRight = Math.Min(nRight + nLabelGap, m_rcLegend.Right);
				m_rcLegendLine.X = nToRight;
				m_rcLegendLine.Width = m_rcLegend.Right - nToRight;
				return;
			}
				
			if (nIndex != -1)
			{
				Rectangle rcSquare = new Rectangle(rcRect.Left, rcRect.Top, nEndGap, size.Height);
				
				IDisplayInfo info = draw.DisplayInfo;

				OverlayInstance instance = draw.Instance;
				OverlayPlugin plugin = instance.OverlayPlugin;
				Debug.Assert(plugin != null);
				
				plugin.DrawLegendSquare(g, info, rcSquare, instance, nIndex, nBar, draw.ActiveErrorBackColor, brBack);
				if (nLabelGap > 0)
				{
					rcSquare.X = rcSquare.Right;
					rcSquare.Width = nLabelGap;
					g.FillRectangle(brBack, rcSquare);
				}
					
				// Shrinks the text rectangle so the text starts after the square and the filled
				// gap.
				rcRect.Width -= rcSquare.Right - rcRect.Left;
				rcRect.X = rcSquare.Right;
			}
				
			Canvas.DrawText(g, sLegend, font, rcRect, format, brText, brBack);
            
            // The next entry starts nLabelGap to the right, clamped to the legend's right edge.
            nToRight = nRight + nLabelGap;
            
			int nLegendRight = m_rcLegend.Right;
			
			if (nToRight > nLegendRight)
				nToRight = nLegendRight;

			m_rcLegendLine.X = nToRight;
			m_rcLegendLine.Width = nLegendRight - nToRight;
					
			if (nToRight <= nRight)
				return;
				
			// fill gap between drawn text and gap
			
			rcRect = new Rectangle(nRight, m_rcLegendLine.Top, nToRight - nRight, size.Height);
			
			g.FillRectangle(brBack, rcRect);
			return;

		case ChartSideStyle.Left:
		case ChartSideStyle.Right:
			return;

		default:
			throw new PSSDKException(PSSDKExceptionCode.BadEnum);
		}
	}
	
	[XmlIgnore]
	public StringFormat Format
	{
		get {
			LegendAreaStyle style = Style as LegendAreaStyle;
			return style.Format;
		}
	}
	
	[XmlIgnore]
	public ChartSideStyle Side
	{
		get {
			LegendAreaStyle style = Style as LegendAreaStyle;
			return style.Side;
		}
		
		set {
			LegendAreaStyle style = Style as LegendAreaStyle;
			style.Side = value;
		}
	}
	
	/// <summary>
	/// Mirrors DrawLegend's wrapping to measure the height the legend needs. An nEndOffset equal to
	/// 2 means the line is empty: no leading gap is added, and the entry adds one text height. With
	/// nEndOffset 2, gap 4, entry width 50 and Right 100, the first entry ends at 52. The second
	/// would need 52+4+50=106, so it wraps and adds 1+height.
	/// </summary>
	public void SizeLegend(IChartDraw draw, string sLegend, bool bColor, ref Rectangle rcTotal,
								ref int nEndOffset, int nLabelGap)
	{
		if (!Show || string.IsNullOrEmpty(sLegend))
			return;

		Graphics g = draw.Graphics;
		LegendAreaStyle style = Style as LegendAreaStyle;
		Size size = Canvas.MeasureText(g, sLegend, style.Font, style.Format);
		int nToRight;
		int nWidthThumb;
		
		switch (Side)
		{
		case ChartSideStyle.Top:
		case ChartSideStyle.Bottom:
			nWidthThumb = size.Width;
			
			if (nWidthThumb <= 0)
				return;
				
			if (bColor)
			{
				int nEndGap = Math.Min(ChartManager.ThumbWidth, size.Height);		// square
				nWidthThumb += nEndGap + nLabelGap;
			}
				
			if (nEndOffset != 2)
				nToRight = nLabelGap;
			else
				nToRight = 0;
				
			int nRight = rcTotal.Right;
			
			if (nEndOffset + nToRight + nWidthThumb > nRight)
			{
				// An entry too wide even for an empty line is skipped and adds no height.
				if (nLabelGap + nWidthThumb > nRight)
					return;
					
				// new line
				
				rcTotal.Height += 1;		// extra pixel to compensate for separator between lines
				nEndOffset = 2;
			}
			else
			{
				nEndOffset = nEndOffset + nToRight;
			}
				
			if (nEndOffset == 2)
				rcTotal.Height += size.Height;
				
			nEndOffset = nEndOffset + nWidthThumb;
			return;
			
		case ChartSideStyle.Left:
		case ChartSideStyle.Right:
			return;

		default:
			throw new PSSDKException(PSSDKExceptionCode.BadEnum);
		}
	}
	
	/// <summary>
	/// Every member casts Style to LegendAreaStyle and dereferences it, so a stream without one is
	/// rejected here.
	/// </summary>
	protected override void OnDeserialized(StreamingContext context)
	{
		base.OnDeserialized(context);

		LegendAreaStyle style = Style as LegendAreaStyle;

		if (style == null)
			throw new PSSDKException(PSSDKExceptionCode.BadStreaming);
	}
	
	[XmlIgnore]
	public Rectangle Legend
	{
		get {
			return m_rcLegend;
		}
		
		set {
			m_rcLegend = value;
		}
	}
	
	[XmlIgnore]
	public Rectangle LegendLine
	{
		get {
			return m_rcLegendLine;
		}
		
		set {
			m_rcLegendLine = value;
		}
	}
	
	[XmlIgnore]
	public Size MaxSize
	{
		get {
			return m_sizMax;
		}
		
		set {
			m_sizMax = value;
		}
	}
	
	/// <summary>
	/// Only top and bottom legends report a size. Left and right return false with the default
	/// extent.
	/// </summary>
	public bool SizeChanged(out SizeExtent size, Graphics g)
	{
		size = SizeExtent.Default;
		SideSize sideSize;
		
		if (!Fit(out sideSize, g))
			return false;
			
		switch (sideSize.Side)
		{
		case ChartSideStyle.Top:
			size.Left = sideSize.Size;
			return true;
			
		case ChartSideStyle.Bottom:
			size.Right = sideSize.Size;
			return true;
			
		default:
			return false;
		}
	}
	
	public bool Fit(out SideSize size, Graphics g)
	{
		bool bVisible = false;
		size = SideSize.Empty;
		
		if (Show && !m_sizMax.IsEmpty)
		{
			int nSize;
			
			switch (Side)
			{
			case ChartSideStyle.Left:
			case ChartSideStyle.Right:
				// The padding matches UnclaimLegend: 2 pixels each side horizontally and 1 pixel
				// each side vertically.
				nSize = m_sizMax.Width + 4;
				break;

			case ChartSideStyle.Bottom:
			case ChartSideStyle.Top:
				nSize = m_sizMax.Height + 2;
				break;
			
			default:
				throw new PSSDKException(PSSDKExceptionCode.BadEnum);
			}

			if (size.Init(Side, nSize))
				bVisible = true;
		}
		
		return bVisible;
	}

	/// <summary>
	/// The legend rectangles must move with Bounds, or drawing lands at the old position.
	/// </summary>
	public override void Offset(IChartPane pane, Point pt)
	{
		base.Offset(pane, pt);
		m_rcLegend.Offset(pt);
		m_rcLegendLine.Offset(pt);
	}
	
	/// <summary>
	/// Carves the legend strip off one side of rcTotal and shrinks rcTotal by the same amount. With
	/// m_sizMax 100x20, side Top and rcTotal (0,0,800,600): Bounds becomes 800x22 at the top,
	/// Legend becomes LTRB (2,1,798,21), and rcTotal becomes (0,22,800,578). When hidden, rcTotal
	/// is unchanged and both rectangles become empty.
	/// </summary>
	public void UnclaimLegend(ref Rectangle rcTotal)
	{
		Rectangle rcBounds = Rectangle.Empty;
		Rectangle rcLegend = Rectangle.Empty;

		if (Show && !m_sizMax.IsEmpty)
		{
			LegendAreaStyle style = Style as LegendAreaStyle;
			Size size = new Size(m_sizMax.Width + 4, m_sizMax.Height + 2);
			switch (style.Side)
			{
			case ChartSideStyle.Left:
				rcBounds = Rectangle.FromLTRB(rcTotal.Left, rcTotal.Top,
														rcTotal.Left + size.Width, rcTotal.Bottom);
				
				rcTotal.X += size.Width;
				rcTotal.Width -= size.Width;
				break;
				
			case ChartSideStyle.Right:
				rcBounds = Rectangle.FromLTRB(rcTotal.Right - size.Width, rcTotal.Top,
														rcTotal.Right, rcTotal.Bottom);
				
				rcTotal.Width -= size.Width;
				break;
				
			case ChartSideStyle.Top:
				rcBounds = Rectangle.FromLTRB(rcTotal.Left, rcTotal.Top,
														rcTotal.Right, rcTotal.Top + size.Height);
	
				rcTotal.Y += size.Height;
				rcTotal.Height -= size.Height;
				break;
				
			case ChartSideStyle.Bottom:
				rcBounds = Rectangle.FromLTRB(rcTotal.Left, rcTotal.Bottom - size.Height,
														rcTotal.Right, rcTotal.Bottom);
				
				rcTotal.Height -= size.Height;
				break;

			default:
				throw new PSSDKException(PSSDKExceptionCode.BadEnum);
			}
			rcLegend = Rectangle.FromLTRB(rcBounds.Left + 2, rcBounds.Top + 1,
												rcBounds.Right - 2, rcBounds.Bottom - 1);
		}
		else
		{
			rcLegend = Rectangle.Empty;
		}
		Bounds = rcBounds;
		Legend = rcLegend;
	}
	
	private Rectangle m_rcLegend = Rectangle.Empty;
	private Rectangle m_rcLegendLine = Rectangle.Empty;
	
	private string m_sTitle = string.Empty;
	
	private Size m_sizMax = Size.Empty;
}

}
