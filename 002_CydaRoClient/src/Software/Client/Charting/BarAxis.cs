using System.Drawing;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
public abstract class BarAxis : ChartAxis, IBarAxis
{
	public BarAxis()
	{
	}
	
	public int ScreenBar(IChartPane pane, int nY, int bar, int nCount)
	{
		IOverlayArea area = pane.OverlayArea;
		Rectangle rcOverlay = area.RangeArea;
		BarAxisStyle style = Style as BarAxisStyle;
		
		int nTotal = TotalBarSize;
		int nBottom = (style.Dimension == AxisDimension.Y) ? rcOverlay.Bottom : rcOverlay.Right;

		if (nY >= nBottom)
			return nCount;

		int nCalc = bar + (nBottom - 1 - nY) / nTotal;

		if (nCalc < nCount)
			return nCalc;
		
		return nCount;
	}

	public int BarScreen(IChartPane pane, int nY, int bar, int nCount)
	{
		IOverlayArea area = pane.OverlayArea;
		Rectangle rcOverlay = area.RangeArea;
		BarAxisStyle style = Style as BarAxisStyle;
		
		int nTotal = TotalBarSize;
		int nBottom = (style.Dimension == AxisDimension.Y) ? rcOverlay.Bottom : rcOverlay.Right;

		if (nY >= nBottom)
			return -1;

		int nCalc = bar + (nBottom - 1 - nY) / nTotal;

		if (nCalc < nCount)
			return nBottom - (nCalc - bar + 1) * nTotal + BarSize / 2;

		return -1;
	}

	public override void DrawGridLines(IChartDraw draw)
	{
		IChartPane pane = draw.Pane;
		IOverlayArea area = pane.OverlayArea;

		Rectangle rcClip = draw.PaneClip;
		Rectangle rcOverlay = area.RangeArea;
		
		if (!rcOverlay.IntersectsWith(rcClip))
			return;

		BarAxisStyle style = Style as BarAxisStyle;
		AxisStyle[] aBars = style.BarStyles;
		
		if (aBars == null)
			return;
			
		LineRenderer renderBreak = style.BreakLine;
		LineRenderer renderMajorGrid = style.MajorGridLine;
		LineRenderer renderMinorGrid = style.MinorGridLine;
		TickStopStyle nTickStops = style.TickStops;

		bool bBreakExists = (renderBreak != null);
		bool bMajorExists = ((nTickStops & TickStopStyle.Major) != 0) && renderMajorGrid != null;
		bool bMinorExists = ((nTickStops & TickStopStyle.Minor) != 0) && renderMinorGrid != null;

		if (!bBreakExists && !bMajorExists && !bMinorExists)
			return;
			
		Graphics g = draw.Graphics;
		int nBar = draw.Bar;
		int nCount = aBars.Length;
		
		int nTotal = TotalBarSize;
		
		int nLeft = rcOverlay.Left;
		int nRight = rcOverlay.Right - nTotal + BarSize / 2;	// bar size scaled
		
		for (; nBar < nCount; ++nBar)
		{
			if (nLeft > nRight)
				break;
				
			AxisStyle designV = aBars[nBar];
			
			if (bBreakExists && (designV & AxisStyle.Break) != 0)
				renderBreak.DrawLine(g, nRight, rcOverlay.Top, nRight, rcOverlay.Bottom);

			else if (bMajorExists && (designV & (AxisStyle.LongTick | AxisStyle.Label)) != 0)
				renderMajorGrid.DrawLine(g, nRight, rcOverlay.Top, nRight, rcOverlay.Bottom);
				
			nRight -= nTotal;
		}
	}
	
	[XmlIgnore]
	public int BarPad
	{
		get {
			BarAxisStyle style = Style as BarAxisStyle;
			return style.BarPad;
		}
		
		set {
			BarAxisStyle style = Style as BarAxisStyle;
			style.BarPad = value;
		}
	}
	
	[XmlIgnore]
	public int BarScale
	{
		get {
			BarAxisStyle style = Style as BarAxisStyle;
			return style.BarScale;
		}
		set {
			BarAxisStyle style = Style as BarAxisStyle;
			style.BarScale = value;
		}
	}
	
	public virtual int BarSize
	{
		get {
			BarAxisStyle style = Style as BarAxisStyle;
			return 1 + style.BarScale * 2;
		}
	}
	
	[XmlIgnore]
	public AxisStyle[] BarStyles
	{
		get {
			BarAxisStyle style = Style as BarAxisStyle;
			return style.BarStyles;
		}
		set {
			BarAxisStyle style = Style as BarAxisStyle;
			style.BarStyles = value;
		}
	}
	
	public int TotalBarSize
	{
		get {
			BarAxisStyle style = Style as BarAxisStyle;
			return BarSize + style.BarPad;
		}
	}

	public virtual void UpdateStyles(IChartDraw draw)
	{
		// overridden by sub-classes
	}

	protected override void OnDeserialized(StreamingContext context)
	{
		base.OnDeserialized(context);

		BarAxisStyle style = Style as BarAxisStyle;

		if (style == null)
			throw new PSSDKException(PSSDKExceptionCode.BadStreaming);
	}
}


}
