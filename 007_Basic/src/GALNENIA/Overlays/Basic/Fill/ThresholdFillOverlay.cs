/*
 * Draws a chart overlay that shades two bands around a value series: one where the value sits
 * below a lower threshold on screen, and one where it sits above an upper threshold. It can also
 * draw optional threshold lines, a legend square and per-point hit tests. Draw and HitTest read
 * per-instance value slots from the draw context (0 value, 1 upper, 2 lower, 3 to 9 colors) and
 * read settings from fixed child-plugin slots (0 to 7) held in m_pluginList. Both lock the bars
 * while walking data bars from the right edge leftward, mapping each data bar to a time bar to
 * place its x. Style bits in m_style pick stepped drawing and which threshold lines show, and the
 * plugin list builds names, value items and the property form.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using CydaRo.Client.FEZAV;
using A;
#endregion

namespace GALNENIA.Overlays.Basic.Fill
{

	#region ThresholdFillOverlay
	/// <summary>
	/// specifies that the overlay is a threshold fill overlay.
	/// </summary>
	[Serializable]
	public sealed class ThresholdFillOverlay : OverlayPlugin, IThresholdFillOverlay, IPluginListParent
	{
        #region Private data members...
 		/// <summary>
 		/// Initial value of m_style, and the value Clear restores.
 		/// </summary>
 		private const ThresholdFillStyle DEFAULT_STYLE = ThresholdFillStyle.NONE;
		
        /// <summary>
        /// Child plugin list behind every GetPlugin and SetPlugin slot used by the properties
        /// below; it also builds the overlay's names, value items and property form. Clear creates
        /// it when absent, and deserialization rejects an object without it.
        /// </summary>
        private ThresholdFillOverlayPluginList m_pluginList;
        /// <summary>
        /// Bit set of ThresholdFillStyle flags. SetStyle turns single bits on or off, and
        /// ShowLowerLine, ShowUpperLine and UseStep each test one bit.
        /// </summary>
        private ThresholdFillStyle              m_style = DEFAULT_STYLE;
        #endregion
      

		#region Public methods...
		/// <summary>
		/// version of the threshold fill overlay
		/// </summary>
		public const long VERSION_ID = 274435;	// 0x00043003
		
        /// <summary>
        /// Shared registration record pairing this type with its plugin type, name and VERSION_ID;
        /// the Item property returns this instance.
        /// </summary>
        static public readonly PluginItem sm_item = new PluginItem(
			typeof(ThresholdFillOverlay),
			PluginType.Overlay,
			PluginNames.ThresholdFillOverlay,
			VERSION_ID);

        /// <summary>
        /// Renders the lower and upper fills bar by bar, then the optional lower and upper
        /// threshold lines, then the value line on top, plus the legend and value label. Missing
        /// series, colors or plugins switch it into a no-series mode that at most paints an error
        /// background in a Box pane. The bars lock and the line and fill helpers are released in
        /// the outer finally, and this also happens on the early return taken when neither full
        /// drawing nor selection is requested.
        /// </summary>
        public override void Draw(IChartDraw draw)
        {
            // Only instances created by CreateData are drawn; anything else, or an instance not
            // flagged InDraw, leaves the method before any work.
            ThresholdFillOverlayInstance instance = draw.Instance as ThresholdFillOverlayInstance;

            if (instance == null || !instance.InDraw) return;

            // An empty pane clip means nothing on screen can change, so drawing stops before any
            // axis or series lookup.
            Rectangle rcClip = draw.PaneClip;

            if (rcClip.IsEmpty)  return;

            Graphics g = draw.Graphics;
            IChartPane pane = draw.Pane;
            IOverlayArea ova = pane.OverlayArea;
            Rectangle rcOverlay = ova.RangeArea;
            // Both axes are required: the bar axis gives the x spacing and the value axis turns
            // values into y pixels. If either is absent for the configured axis type, nothing is
            // drawn.
            IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
            if (barAxis == null) return;

            IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
            if (valueAxis == null) return;

            bool bShowUpperLines = ShowUpperLine;
            bool bShowLowerLines = ShowLowerLine;
            bool bUseStep = UseStep;

            // Value slot layout: 0 value, 1 upper threshold, 2 lower threshold, 3 value-line
            // color, 4 and 5 upper fill colors, 6 and 7 lower fill colors, 8 upper-line color, 9
            // lower-line color. The line colors are fetched only when that line is shown, so a
            // hidden line cannot trigger noSeries.
            IBars bars = draw.Bars;
            ColorSeries     colorThreshold = draw.GetValues(3) as ColorSeries;
            ColorSeries     colorLowerFill1 = draw.GetValues(6) as ColorSeries;
            ColorSeries     colorLowerFill2 = draw.GetValues(7) as ColorSeries;
            ColorSeries     colorThresholdLowerLine = bShowLowerLines ? draw.GetValues(9) as ColorSeries : null;
            ColorSeries     colorUpperFill1 = draw.GetValues(4) as ColorSeries;
            ColorSeries     colorUpperFill2 = draw.GetValues(5) as ColorSeries;
            ColorSeries     colorThresholdUpperLine = bShowUpperLines ? draw.GetValues(8) as ColorSeries : null;
            DoubleSeries    seriesUpper = draw.GetValues(1) as DoubleSeries;
            DoubleSeries    seriesLower = draw.GetValues(2) as DoubleSeries;
            DoubleSeries    seriesValue = draw.GetValues(0) as DoubleSeries;
            ChartLinePlugin linePlugin = Line;
            ChartFillPlugin lowerFillPlugin = LowerFill;
            // The conditional only avoids dereferencing an absent fill plugin; a null plugin
            // already makes noSeries true below.
            FillType        lowerFillType = lowerFillPlugin != null ? lowerFillPlugin.FillType : FillType.Solid;
            ChartLinePlugin lowerLinePlugin = LowerLine;
            ChartFillPlugin upperFillPlugin = UpperFill;
            FillType        upperFillType = upperFillPlugin != null ? upperFillPlugin.FillType : FillType.Solid;
            ChartLinePlugin upperLinePlugin = UpperLine;
            // Filled counts of the bars and the three numeric series; a null series counts as zero
            // filled, which forces noSeries.
            int             nBars = bars != null ? bars.BarsFilled : 0;
            int             nFilledLower = seriesLower != null ? seriesLower.Filled : 0;
            int             nFilledUpper = seriesUpper != null ? seriesUpper.Filled : 0;
            int             nFilledValues = seriesValue != null ? seriesValue.Filled : 0;
    
            // True when any input needed to plot is absent: no bars or no filled values in any of
            // the three series, a fill plugin or first fill color absent, a second fill color
            // absent for a non-solid fill type, or a shown threshold line without its color series
            // or plugin. && binds tighter than ||, so each second-color test applies only to its
            // own non-solid fill.
            bool noSeries = nBars == 0
                || nFilledUpper == 0 || nFilledLower == 0 || nFilledValues == 0
                || lowerFillPlugin == null || colorLowerFill1 == null
                || lowerFillType != FillType.Solid && colorLowerFill2 == null
                || upperFillPlugin == null || colorUpperFill1 == null
                || upperFillType != FillType.Solid && colorUpperFill2 == null
                || bShowUpperLines && (colorThresholdUpperLine == null || upperLinePlugin == null)
                || bShowLowerLines && (colorThresholdLowerLine == null || lowerLinePlugin == null)
                ;
            // Box panes draw a single cell rather than a plot, and get an error background and a
            // ticker instead of fills.
            bool bDrawNoPlot = pane.PaneType == ChartPaneType.Box;
            // Number of bars to draw from draw.Bar. It is zero with no series, MaxBars in a Box
            // pane, and otherwise the smallest of MaxBar + 1 and all filled counts, so no series
            // is indexed past its end. Example: MaxBar 99, 500 bars, upper and lower 480 filled,
            // value 90 filled gives 90.
            int maxRange;

            if (noSeries)
            {
                // Clearing every color here keeps later code from using partial color data in
                // no-series mode.
                colorThreshold          = null;
                colorUpperFill1         = null;
                colorUpperFill2         = null;
                colorThresholdUpperLine = null;
                colorLowerFill1         = null;
                colorLowerFill2         = null;
                colorThresholdLowerLine = null;
                maxRange        = 0;

            }
            else if (bDrawNoPlot)
            {
                // Box panes use the overlay's MaxBars instead of the visible and filled bar
                // counts.
                maxRange = MaxBars;
            }
            else maxRange = PSMath.Min(draw.MaxBar + 1, nBars, nFilledUpper, nFilledLower, nFilledValues);

            bool bDrawAll           = draw.DrawAll;
            // Labels and legend need both the draw request and this overlay's own switch;
            // selection markers also need the instance to be selected.
            bool bDrawLabels        = draw.DrawLabels && ShowValueLabels;
            bool bDrawLegends       = draw.DrawLegends && ShowInLegend;
            bool bDrawSelection     = draw.DrawSelection && instance.Selected;
            AxisScale axisScale     = valueAxis.Scale;
            bool bAxisCanScale      = valueAxis.CanScale;
            // barWidth is the drawn width of a bar; barSize (TotalBarSize) is the distance x moves
            // per time bar throughout this method.
            int barPad              = barAxis.BarPad;
            int barWidth            = barAxis.BarSize;
            int barSize             = barAxis.TotalBarSize;
            // x is the left edge of the rightmost bar slot. Moving to later data bars subtracts
            // barSize per time bar, so bars are laid out right to left. Example: Right 600 and
            // barSize 10 give x 590.
            int x                   = rcOverlay.Right - barSize; // make sure 1st is written.
            // Half the bar width finds the bar center; with integer division, barWidth 7 gives 3.
            int nBarHalfWidth       = barWidth / 2;
            
            ChartLineDrawHelper   threholdLine = null;
            AreaFillHelper   lowerFill = null;
            ChartLineDrawHelper   lowerThreholdLine = null;
            AreaFillHelper   upperFill = null;
            ChartLineDrawHelper   upperThreholdLine = null;
            
            // Records whether the lock was taken, so the outer finally releases it only then; bars
            // is null only when nBars is zero, which sets noSeries.
            bool bInLock = false;
            try
            {
                if (bars != null)
                {
                    bars.EnterLock();
                    bInLock = true;
                }
                IDisplayInfo displayInfo = draw.DisplayInfo;
                
                // nDrawBar and nDraw start as the first visible time bar and the first past the
                // range. MapTimeBarRangeToBars replaces them with data-bar indices that account
                // for compression.
                int nDrawBar            = draw.Bar;
                int nDraw               = nDrawBar+ maxRange;
                int regionStart;
                int regionStart2;
                int regionStart3;

                if (noSeries)
                {
                    regionStart = -1;
                    regionStart2 = -1;
                    regionStart3 = -1;
                }
                else
                {
                    // regionStart and regionStart2 hold the time-bar range, and regionStart3 keeps
                    // the original start so the shift made by the mapping can be measured.
                    regionStart = nDrawBar;
                    regionStart2 = nDraw;
                    regionStart3 = regionStart;

                    // adjust according to compression (make sure it starts in view).
                    if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref regionStart, ref regionStart2, out nDrawBar, out nDraw) && regionStart != regionStart3)
                    {
                        // When compression moves the first time bar, x shifts left by barSize per
                        // moved time bar so the first drawn bar lands in its slot. Example: start
                        // moves from 20 to 23 with barSize 10, so x moves 30 pixels left.
                        x -= (regionStart - regionStart3) * barSize;
                    }

                    // Clamps the end to every filled count, since the mapped end can lie beyond
                    // what the series hold.
                    if (nDraw > nFilledValues) nDraw = nFilledValues;
                    if (nDraw > nFilledLower) nDraw = nFilledLower;
                    if (nDraw > nFilledUpper) nDraw = nFilledUpper;
                }

                // prepare to draw...
                Brush   brBack  = draw.BackBrush;
                Brush   brText  = draw.TextBrush;
                // Selection markers are spaced every nSelectionSpacing bars; zero turns them off.
                int     nSelectionSpacing = bDrawSelection ? ova.SelectionSpacing : 0;
                
                // Helpers are created only with complete inputs. Each AddSeries or BeginDraw takes
                // nDraw by ref and may shorten it, so later helpers start from the end already
                // reduced by earlier ones.
                if (!noSeries)
                {
                    threholdLine     = new ChartLineDrawHelper(linePlugin);
                    // LineOffset places line points at the bar center plus padding; the two
                    // threshold-line helpers below use the same settings, so all three lines share
                    // positions.
                    threholdLine.BarPad     = barWidth;
                    threholdLine.DrawLine       = bDrawAll;
                    threholdLine.LineOffset     = nBarHalfWidth + barPad;
                    threholdLine.MarkerInterval             = nSelectionSpacing;
                    threholdLine.BarWidth           = barSize;
                    threholdLine.Stepped        = bUseStep;

                    threholdLine.AddSeries(draw, colorThreshold, nDrawBar, ref nDraw);
                    
                    // The lower fill's gradient range runs from the area top to its bottom and the
                    // upper fill's runs the other way, so non-solid fills of the two bands run in
                    // opposite directions.
                    lowerFill       = new AreaFillHelper(lowerFillPlugin);
                    lowerFill.BarWidth       = barWidth;
                    lowerFill.DrawChart         = bDrawAll;
                    lowerFill.FlatTopStep       = nBarHalfWidth + barPad;
                    lowerFill.RangeMin        = ova.RangeArea.Top;
                    lowerFill.RangeMax        = ova.RangeArea.Bottom;
                    lowerFill.StepDrawMode          = bUseStep;

                    lowerFill.BeginDraw(draw, colorLowerFill1, colorLowerFill2, nDrawBar, ref nDraw);

                    upperFill      = new AreaFillHelper(upperFillPlugin);
                    upperFill.BarWidth       = barWidth;
                    upperFill.DrawChart         = bDrawAll;
                    upperFill.FlatTopStep       = nBarHalfWidth + barPad;
                    upperFill.RangeMin        = ova.RangeArea.Bottom;
                    upperFill.RangeMax        = ova.RangeArea.Top;
                    upperFill.StepDrawMode          = bUseStep;

                    upperFill.BeginDraw(draw, colorUpperFill1, colorUpperFill2, nDrawBar, ref nDraw);

                    if (bShowLowerLines)
                    {
                        lowerThreholdLine     = new ChartLineDrawHelper(lowerLinePlugin);
                        lowerThreholdLine.BarPad     = barWidth;
                        lowerThreholdLine.DrawLine       = bDrawAll;
                        lowerThreholdLine.LineOffset     = nBarHalfWidth + barPad;
                        lowerThreholdLine.MarkerInterval             = nSelectionSpacing;
                        lowerThreholdLine.BarWidth           = barSize;
                        lowerThreholdLine.Stepped        = bUseStep;

                        lowerThreholdLine.AddSeries(draw, colorThresholdLowerLine, nDrawBar, ref nDraw);
                    }
                    if (bShowUpperLines)
                    {
                        upperThreholdLine     = new ChartLineDrawHelper(upperLinePlugin);
                        upperThreholdLine.BarPad     = barWidth;
                        upperThreholdLine.DrawLine       = bDrawAll;
                        upperThreholdLine.LineOffset     = nBarHalfWidth + barPad;
                        upperThreholdLine.MarkerInterval             = nSelectionSpacing;
                        upperThreholdLine.BarWidth           = barSize;
                        upperThreholdLine.Stepped        = bUseStep;

                        upperThreholdLine.AddSeries(draw, colorThresholdUpperLine, nDrawBar, ref nDraw);
                    }
                }
                else if (bDrawNoPlot) brBack = draw.ErrorBackBrush;

                // draw legend
                ILegendArea legendArea;
                string sLegend;

                // The legend is drawn only when requested, the pane has a visible legend area and
                // GetLegend returns text; the assignments inside the condition run only as far as
                // evaluation reaches.
                if (bDrawLegends && (legendArea = pane.LegendArea) != null && legendArea.Show
                    && !string.IsNullOrEmpty(sLegend = GetLegend(instance, displayInfo)))
                {
                    legendArea.DrawLegend(draw, sLegend, brText, brBack, 1, 0, nDrawBar);
                }
                // deferred label drawing to make sure its drawn almost last...

                if (bDrawLabels && nDrawBar < nDraw && seriesValue != null 
                    && valueAxis.LabelType != LabelType.None)
                {
                    // The label shows the value at the first drawn bar. It is drawn on the value
                    // line's brush when there is one, else on the default label background, and
                    // needs at least one bar in range.
                    valueAxis.DrawLabel(draw, seriesValue[nDrawBar], 
                        draw.LabelTextBrush,
                        (threholdLine != null ? threholdLine.Brush : null) ?? draw.LabelBackBrush);
                }
                // Legend and label are all a plain redraw needs; returning here still runs the
                // outer finally, which releases the lock and disposes the helpers.
                if (!bDrawAll && !bDrawSelection) return;

                // draw selection
                Rectangle rcClipLine        = Rectangle.Intersect(ova.TotalRangeArea, rcClip);

                // Line, fill and error drawing is clipped to the overlay's total range area within
                // the pane clip, and the clip is restored in the inner finally.
                ClipState clipState         = draw.BeginClip(rcClipLine);
                try
                {
                    if (noSeries)
                    {
                        if (bDrawNoPlot)
                        {
                            if (bDrawAll)
                            {
                                // In a Box pane with nothing to plot, the cell is filled with the
                                // error background chosen earlier.
                                g.FillRectangle(brBack, rcClipLine);
                            }
                        }
                    }
                    else

                    // draw fills
                    {

                        // When selection markers are on and no threshold line is drawn, the fills
                        // carry the markers instead, flagged every nSelectionSpacing bars in the
                        // loop below.
                        bool bNoLineIfNoStep        = nSelectionSpacing > 0 && !bShowUpperLines && !bShowLowerLines;
                
                        lowerFill.BackSelection        = bNoLineIfNoStep ? nSelectionSpacing : 0;
                        upperFill.BackSelection        = bNoLineIfNoStep ? nSelectionSpacing : 0;

                        // Without a scalable value axis the start jumps to the end, so the fill
                        // loop runs no passes and the line helpers receive an empty bar range.
                        if (!bAxisCanScale) nDrawBar = nDraw;

                        // The range and starting x are saved before the one-bar step back below,
                        // so the lines start at the first visible bar while the fills may start
                        // one bar earlier.
                        int nFirstBar       = nDrawBar;
                        int xFirst          = x;
                        int nLastBar        = nDraw;
                        int nLastRegion     = regionStart2;
                        int nFirstRegion    = regionStart;

                        // Starting one data bar earlier lets the fills begin in the neighbouring
                        // slot to the right, so the first visible segment is joined; the clip
                        // hides the extra bar. This happens only when that earlier bar maps to a
                        // different time bar; otherwise the index is restored.
                        if (nDrawBar > 0 && nDrawBar < nDraw)
                        {
                            --nDrawBar;
                            regionStart3 = displayInfo.MapBarToTimeBar(bars, nDrawBar, regionStart);
                        
                            if (regionStart != regionStart3)
                            {
                                // An earlier time bar lies to the right, so x grows by barSize per
                                // time bar. Example: regionStart 20 with the earlier bar mapped to
                                // 19 and barSize 10 adds 10 to x.
                                x += (regionStart - regionStart3) * barSize;
                                regionStart = regionStart3;
                            }   
                            else ++nDrawBar;
                        }
                        // bHasLower and bHasUpper record that an earlier bar had valid offsets, so
                        // crossings are only detected from the second valid bar on. The yLowerOld,
                        // yValueOld and yUpperOld values keep the previous bar's pixels for
                        // crossing points.
                        bool bCrossed       = false;
                        bool bHasLower      = false;
                        bool bHasUpper      = false;
                        bool bFound;
                        GraphDirection prevDir, prevDir2;
                        // graphDir tracks the lower band, which is UP while the value is drawn at
                        // or below the lower threshold. graphDir2 tracks the upper band, which is
                        // DOWN while the value is drawn at or above the upper threshold. FLAT
                        // means the value is outside that band.
                        GraphDirection graphDir = GraphDirection.FLAT;
                        int xCenter;
                        int yLowerOld       = 0;
                        int yValueOld, yUpperOld;
                        int yLower          = 0;
                        int yValue          = 0;
                        int yUpper          = 0;
                        int xCross          = 0;
                        int yCross          = 0;
                        int xPrevious       = 0;
                        int xCurrent        = 0;
                        GraphDirection graphDir2 = GraphDirection.FLAT;

                        // Each pass handles one data bar: it updates the lower fill, then the
                        // upper fill, then advances to the next data bar and its x.
                        while (nDrawBar < nDraw)
                        {
                            yLowerOld           = yLower;
                            yValueOld           = yValue;
                            yUpperOld           = yUpper;
                            // Pixel y grows downward, so the comparisons below are in screen
                            // terms.
                            xCenter             = x + nBarHalfWidth;

                            // A value that cannot be placed on the axis skips both fills for this
                            // bar and finishes their current shapes.
                            bFound              = valueAxis.OffsetFromValue(out yValue, seriesValue[nDrawBar], axisScale);
                            if (   bFound
                                && valueAxis.OffsetFromValue(out yLower, seriesLower[nDrawBar], axisScale)
                               )
                            {
                                prevDir         = graphDir;
                                // yLower <= yValue means the value is drawn at or below the lower
                                // threshold, the band the lower fill shades.
                                if (yLower <= yValue)
                                {
                                    graphDir    = GraphDirection.UP;
                                }
                                else
                                {
                                    graphDir    = GraphDirection.FLAT;
                                }
                                // A state change since the last valid bar means the value crossed
                                // the lower threshold between the two bars, so a crossing point is
                                // needed to close or open the shape.
                                if (bHasLower && graphDir != prevDir)
                                {
                                    if (bUseStep)
                                    {
                                        // Stepped mode crosses at the right edge of the current
                                        // bar, where the step to the previous bar is drawn.
                                        // Example: x 100 and barWidth 8 give 108.
                                        xCross  = x + barWidth;
                                    }
                                    else
                                    {
                                        // The previous bar's center is one barSize to the right,
                                        // and the crossing is where the lower-threshold segment
                                        // meets the value segment between the two centers.
                                        // Example: x 100, barWidth 8, barSize 10 give centers 114
                                        // and 104.
                                        xPrevious = xCenter + barSize;
                                        xCurrent  = xCenter;
                                        bCrossed = ClipRegion.Intersection(out xCross, out yCross,
                                                xPrevious, yLowerOld,
                                                xCurrent, yLower,
                                                xPrevious, yValueOld,
                                                xCurrent, yValue
                                            );
                                        // If the two segments do not intersect, the shape is
                                        // closed or opened at the current bar's value.
                                        if (!bCrossed)
                                        {
                                            xCross = xCurrent;
                                            yCross = yValue;
                                        }
                                    }
                                    // Leaving the band closes the shape at the crossing and draws
                                    // what has gathered. In stepped mode the closing edge spans
                                    // the previous bar's lower and value pixels; otherwise both
                                    // points sit at the crossing.
                                    if (prevDir == GraphDirection.UP)
                                    {
                                        if (bUseStep)
                                        {
                                            lowerFill.AddPoint(new Point(xCross, yLowerOld), 
                                                new Point(xCross, yValueOld), false);
                                        }
                                        else
                                        {
                                            lowerFill.AddPoint(new Point(xCross, yCross), 
                                                new Point(xCross, yCross), false);
                                        }

                                        lowerFill.FlushPoints(draw);
                                    }
                                    else
                                    {
                                        // Entering the band marks the shape as continuing and
                                        // starts it at the crossing; in stepped mode the opening
                                        // edge spans the current bar's pixels.
                                        lowerFill.Contiguous = true;

                                        if (bUseStep)
                                        {
                                            lowerFill.AddPoint(new Point(xCross, yLower), 
                                                new Point(xCross, yValue), false);
                                        }

                                        else
                                        {
                                            lowerFill.AddPoint(new Point(xCross, yCross), 
                                                new Point(xCross, yCross), false);
                                        }

                                    }
                                }
                                bHasLower       = true;
                                if (graphDir == GraphDirection.UP)
                                {
                                    // Each in-band bar adds a vertical pair from threshold to
                                    // value at the bar center. The flag marks a selection point on
                                    // bars whose index is a multiple of nSelectionSpacing; it is
                                    // evaluated only when bNoLineIfNoStep is true, so the spacing
                                    // is never zero there.
                                    lowerFill.AddPoint(new Point(xCenter, yLower), new Point(xCenter, yValue),
                                        bNoLineIfNoStep && nDrawBar%nSelectionSpacing == 0);

                                    // Per-bar colors are applied only on full drawing, and only
                                    // for the colors the helper reports as valid.
                                    if (bDrawAll)
                                    {
                                        if (lowerFill.FillColorValid)
                                        {
                                            lowerFill.SetColor(colorLowerFill1[nDrawBar]);
                                        }
                                        if (lowerFill.FillColor2Valid)
                                        {
                                            lowerFill.SetColor2(colorLowerFill2[nDrawBar]);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No valid lower offset for this bar ends the current lower shape.
                                lowerFill.Finish();
                            }
                            if (   bFound
                                && valueAxis.OffsetFromValue(out yUpper, seriesUpper[nDrawBar], axisScale)
                               )
                            {
                                prevDir2            = graphDir2;
                                // yUpper >= yValue means the value is drawn at or above the upper
                                // threshold, the band the upper fill shades.
                                if (yUpper >= yValue)
                                {
                                    graphDir2       = GraphDirection.DOWN;
                                }
                                else
                                {
                                    graphDir2       = GraphDirection.FLAT;
                                }
                                // Same crossing handling as the lower fill, using the value and
                                // upper-threshold segments; xCross and yCross are shared but are
                                // always set before use here.
                                if (bHasUpper && graphDir2 != prevDir2)
                                {
                                    if (bUseStep)
                                    {
                                        xCross      = x + barWidth;
                                    }
                                    else
                                    {
                                        xPrevious   = xCenter + barSize;
                                        xCurrent    = xCenter;

                                        bCrossed = ClipRegion.Intersection(out xCross, out yCross,
                                                xPrevious, yValueOld,
                                                xCurrent, yValue,
                                                xPrevious, yUpperOld,
                                                xCurrent, yUpper
                                            );
                                        if (!bCrossed)
                                        {
                                            xCross = xCurrent;
                                            yCross = yValue;
                                        }

                                    }
                                    // Leaving the upper band closes the shape at the crossing and
                                    // flushes it; stepped mode closes with the previous bar's
                                    // value and upper pixels.
                                    if (prevDir2 == GraphDirection.DOWN)
                                    {
                                        if (bUseStep)
                                        {
                                            upperFill.AddPoint(new Point(xCross, yValueOld), 
                                                new Point(xCross, yUpperOld), false);
                                        }
                                        else
                                        {
                                            upperFill.AddPoint(new Point(xCross, yCross), 
                                                new Point(xCross, yCross), false);
                                        }
                                        upperFill.FlushPoints(draw);
                                    }
                                    else
                                    {
                                        // Entering the upper band marks the shape as continuing
                                        // and opens it at the crossing.
                                        upperFill.Contiguous = true;
                
                                        if (bUseStep)
                                        {
                                            upperFill.AddPoint(new Point(xCross, yValue), 
                                                new Point(xCross, yUpper), false);
                                        }
                                        else
                                        {
                                            upperFill.AddPoint(new Point(xCross, yCross), 
                                                new Point(xCross, yCross), false);
                                        }
                                    }
                                }
                                bHasUpper           = true;
                                if (graphDir2 == GraphDirection.DOWN)
                                {
                                    // Vertical pair from value to upper threshold at the bar
                                    // center, with the same selection-marker flag as the lower
                                    // fill.
                                    upperFill.AddPoint(new Point(xCenter, yValue), new Point(xCenter, yUpper),
                                        bNoLineIfNoStep && nDrawBar%nSelectionSpacing == 0);

                                    if (bDrawAll)
                                    {
                                        if (upperFill.FillColorValid)
                                        {
                                            upperFill.SetColor(colorUpperFill1[nDrawBar]);
                                        }
                                        if (upperFill.FillColor2Valid)
                                        {
                                            upperFill.SetColor2(colorUpperFill2[nDrawBar]);
                                        }
                                    }

                                }

                            }
                            else
                            {
                                // No valid upper offset for this bar ends the current upper shape.
                                upperFill.Finish();
                            }

                            // Advances to the next data bar and maps it to a time bar relative to
                            // the current one. Inside the time range, x moves left by barSize per
                            // time bar; once the mapped time bar reaches the range end, x stays
                            // and both shapes are closed on each pass.
                            if ((++nDrawBar) < nDraw)
                            {
                                regionStart3        = regionStart;
                                regionStart         = displayInfo.MapBarToTimeBar(bars, nDrawBar, regionStart3);
                                if (regionStart < regionStart2)
                                {
                                    x               -= (regionStart - regionStart3) * barSize;
                                }
                                else
                                {
                                    lowerFill.CloseGroup();
                                    upperFill.CloseGroup();
                                }
                            }
                            else
                            {
                                // After the last bar both shapes are closed, so any shape still
                                // gathering is drawn below.
                                lowerFill.CloseGroup();
                                upperFill.CloseGroup();
                            }
                            // When the helper reports an open group, its points are drawn and
                            // cleared. Unless the group is transparent, the direction resets to
                            // FLAT, so the next in-band bar opens a new shape through the entering
                            // branch.
                            if (lowerFill.GroupOpen)
                            {
                                lowerFill.DrawPoints(draw);
                                lowerFill.ResetPoints();
                                if (!lowerFill.TransparentGroup) graphDir = GraphDirection.FLAT;
                            }
                            if (upperFill.GroupOpen)
                            {
                                upperFill.DrawPoints(draw);
                                upperFill.ResetPoints();
                                if (!upperFill.TransparentGroup) graphDir2 = GraphDirection.FLAT;
                            }
                        }
                        // draw lines

                        if (lowerThreholdLine != null)
                        {
                            // Threshold lines are drawn after the fills so they sit on top, using
                            // the saved first bar, starting x and time-bar range.
                            lowerThreholdLine.Draw(draw, bars, valueAxis, seriesLower, colorThresholdLowerLine,
                                xFirst, nFirstBar, nLastBar,
                                nFirstRegion, nLastRegion);
                        }

                        if (upperThreholdLine != null)
                        {
                            upperThreholdLine.Draw(draw, bars, valueAxis, seriesUpper, colorThresholdUpperLine,
                                xFirst, nFirstBar, nLastBar,
                                nFirstRegion, nLastRegion);
                        }
                        // The value line is drawn last, over both fills and both threshold lines.
                        threholdLine.Draw(draw, bars, valueAxis, seriesValue, colorThreshold, xFirst, nFirstBar, nLastBar, nFirstRegion, nLastRegion);
                    }
                    // In a Box pane the ticker is drawn inside the clip, whether or not there was
                    // data to plot.
                    if (bDrawNoPlot && ShowTicker) ova.DrawTicker(draw, rcOverlay);

				} finally {
					draw.EndClip(clipState);
				}
			} finally 
			{
                // Runs on every exit, including the early return: it releases the bars lock if it
                // was taken and disposes each helper that was created.
                if (bInLock) bars.ExitLock();

                if (threholdLine != null)
				{
					threholdLine.Dispose();
					threholdLine = null;
				}
                if (lowerFill != null)
				{
                    lowerFill.Dispose();
                    lowerFill = null;
				}
                if (lowerThreholdLine != null)
                {
                    lowerThreholdLine.Dispose();
                    lowerThreholdLine = null;
                }
                if (upperFill != null)
				{
                    upperFill.Dispose();
                    upperFill = null;
				}
                if (upperThreholdLine != null)
                {
                    upperThreholdLine.Dispose();
                    upperThreholdLine = null;
                }
            }
 		}


		/// <summary>
		/// Returns a match for the value line, a shown threshold line or either fill under pt, or
		/// 0. Box panes keep the base result; elsewhere a base hit only gates the precise test
		/// here, which replaces it. Checks run in order: value line, lower line, upper line, lower
		/// fill, upper fill, and the first non-zero result is returned.
		/// </summary>
		public override HitTestMatch HitTest(IChartDraw draw, Point pt)
		{
			HitTestMatch hit            = 0;

            hit                         = base.HitTest(draw, pt);

            // The result restarts at 0, so a base hit without a precise match returns 0.
            if (hit != 0 && PaneType != ChartPaneType.Box)
            {
                hit                     = 0;
                ThresholdFillOverlayInstance instance = draw.Instance as ThresholdFillOverlayInstance;
                IBars bars              = draw.Bars;
            
                DoubleSeries    seriesLower = draw.GetValues(2) as DoubleSeries;
                DoubleSeries    seriesUpper = draw.GetValues(1) as DoubleSeries;
                DoubleSeries    seriesValue = draw.GetValues(0) as DoubleSeries;
                int             nBars = bars != null ? bars.BarsFilled : 0;
                int             nFilledLower = seriesLower != null ? seriesLower.Filled : 0;
                int             nFilledUpper = seriesUpper != null ? seriesUpper.Filled : 0;
                int             nFilledValues = seriesValue != null ? seriesValue.Filled : 0;
                // Precise testing needs bars and all three series filled; otherwise 0 is returned.
                if (nBars != 0 && nFilledLower != 0 && nFilledUpper != 0 && nFilledValues != 0)
			    {
                    try
                    {
                        // The bars lock is held for the whole test, and the finally releases it on
                        // every return inside the try.
                        bars.EnterLock();

                        // protect against Bars changing

                        IChartPane pane     = draw.Pane;
                        IOverlayArea ova = pane.OverlayArea;
                        Rectangle rcOverlay = ova.RangeArea;
                        IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
                        IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
                        // Returning inside the try still releases the lock.
                        if (barAxis == null || valueAxis == null) return hit;
                        AxisScale axisScale = valueAxis.Scale;
                        bool bAxisCanScale = valueAxis.CanScale;
                        int barWidth = barAxis.BarSize;
                        int barSize = barAxis.TotalBarSize;
                        // Same starting x as Draw: the rightmost bar slot.
                        int x = rcOverlay.Right - barSize; // make sure 1st is written.

                        IDisplayInfo displayInfo = draw.DisplayInfo;
                
                        int nDrawBar;
                        int regionStart2, regionEnd;
                        // The time-bar range runs from the first visible bar to MaxBar and is
                        // mapped to data bars the same way Draw does.
                        int nDraw   = draw.MaxBar;
                        int nBar    = draw.Bar;

                        regionStart2 = nBar;
                        // On a successful mapping, x shifts left by barSize per time bar the start
                        // moved, and the end is clamped to every series' filled count.
                        if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nBar, ref nDraw, out nDrawBar, out regionEnd))
                        {
                            if (nBar != regionStart2)
                            {
                                x -= (nBar - regionStart2) * barSize;
                            }
                            if (regionEnd > nFilledLower) regionEnd = nFilledLower;
                            if (regionEnd > nFilledUpper) regionEnd = nFilledUpper;
                            if (regionEnd > nFilledValues) regionEnd = nFilledValues;
                        }
                        // Without a scalable axis the start equals the end, and the test returns
                        // no match.
                        if (!bAxisCanScale) nDrawBar = regionEnd;

                        int xEnd            = x;

                        // Walks bars right to left until pt.X falls within a bar's drawn width,
                        // from x up to but not including x + barWidth; points in the padding
                        // between bars move on to the next bar. Example: x 590 and barWidth 8
                        // match 590 to 597 but not 598.
                        while (nDrawBar < regionEnd)
                        {
				            xEnd = x + barWidth;
                            if (pt.X >= x && pt.X < xEnd) break;

						    ++nDrawBar;
                            regionStart2 = nBar;
                            nBar = displayInfo.MapBarToTimeBar(bars, nDrawBar, regionStart2);
                            // Reaching the end of the time-bar range means no bar lies under the
                            // point.
                            if (nBar < nDraw)
                            {
                                x -= (nBar - regionStart2) * barSize;
                            }
                            else
                            {
                                nDrawBar = regionEnd;
                                break;
                            }
                        }
                        // No bar was found under pt, so the result is still 0.
                        if (nDrawBar >= regionEnd) return hit;

                        bool UseStep        = this.UseStep;
                        ChartLinePlugin plugin = Line;
                        // Line hit tests use each line plugin's thickness as tolerance and the
                        // current step mode.
                        hit = ChartLineDrawHelper.HitTest(draw, pt, barAxis,
                            valueAxis, seriesValue, nDrawBar, regionEnd, x, 
                            (int)plugin.Thickness, UseStep);

                        if (hit != 0) return hit;

                        // Test lower line

                        if (ShowLowerLine)
                        {
                            plugin = LowerLine;
                            hit = ChartLineDrawHelper.HitTest(draw, pt, barAxis,
                                valueAxis, seriesLower, nDrawBar, regionEnd, x, 
                                (int)plugin.Thickness, UseStep);

                            if (hit != 0) return hit;
                        }

                        // Test upper line

                        if (ShowUpperLine)
                        {
                            plugin = UpperLine;
                            hit = ChartLineDrawHelper.HitTest(draw, pt, barAxis,
                                valueAxis, seriesUpper, nDrawBar, regionEnd, x, 
                                (int)plugin.Thickness, UseStep);

                            if (hit != 0) return hit;
                        }

                        int xNext, xPrevious;

                        int yLower          = 0;
                        int yLowerOther     = 0;
                        int nMidWidth       = barWidth / 2;

                        int yValue          = 0;
                        int yValueOther     = 0;

                        int yUpper          = 0;
                        int yUpperOther     = 0;
                        int xRight;
                        Rectangle rc;

                        // Fill tests need the value's pixel at the found bar; without it, no fill
                        // can match.
                        if (!valueAxis.OffsetFromValue(out yValue, seriesValue[nDrawBar], axisScale)) return hit;

                        // test lower fill

                        xRight                  = x + nMidWidth;
                        // xRight is the found bar's center. The lower band here means yValue >
                        // yLower, the value drawn below the lower threshold, and the area is
                        // tested against both neighbouring bars.
                        if (valueAxis.OffsetFromValue(out yLower, seriesLower[nDrawBar], axisScale)
                            && yValue > yLower)
                        {

                            // The earlier data bar lies one barSize to the right; when both its
                            // points can be placed, the area between the two bars is tested,
                            // stepped or sloped as drawn.
                            if (nDrawBar > 0 && valueAxis.OffsetFromValue(out yLowerOther, seriesLower[nDrawBar -1], axisScale)
                                && valueAxis.OffsetFromValue(out yValueOther, seriesValue[nDrawBar -1], axisScale))
                            {
                                xNext       = xRight + barSize;
                            
                                hit         = AreaFillHelper.HitTestArea(draw, pt,
                                                xRight, yValue,
                                                yLower, xNext,
                                                yValueOther, yLowerOther, UseStep);
        
                                if (hit != 0) return hit;
                            }
                            else
                            {
                                // 1st or no previous points (may have been carried)
                                rc          = Rectangle.FromLTRB(xRight, yValue, x + barSize, yLower);
                                // The fallback rectangle spans from the bar center to the slot's
                                // right end. Example: x 100, barWidth 8, barSize 10 give 104 to
                                // 110.
                                hit         = draw.HitTestRect(pt, rc);
                                if (hit != 0) return hit;
                            }
                            // The later data bar lies one barSize to the left and must come before
                            // regionEnd.
                            if (nDrawBar + 1 < regionEnd 
                                && valueAxis.OffsetFromValue(out yLowerOther, seriesLower[nDrawBar + 1], axisScale)
                                && valueAxis.OffsetFromValue(out yValueOther, seriesValue[nDrawBar + 1], axisScale))
                            {
                                xPrevious   = xRight - barSize;

                                hit         = AreaFillHelper.HitTestArea(draw, pt,
                                                xPrevious, yValueOther,
                                                yLowerOther, xRight,
                                                yValue, yLower, UseStep);
        
                                if (hit != 0) return hit;
                            }
                            else
                            {
                                // probably last
                                rc          = Rectangle.FromLTRB(x - barAxis.BarPad, yValue, xRight, yLower);
                                // The fallback rectangle spans from the left padding to the bar
                                // center. Example: x 100, BarPad 2, barWidth 8 give 98 to 104.
                                hit         = draw.HitTestRect(pt, rc);
                                if (hit != 0) return hit;
                            }
                        }

                        // test upper fill

                        if (valueAxis.OffsetFromValue(out yUpper, seriesUpper[nDrawBar], axisScale)
                            && yValue < yUpper)
                        {
                            // The upper band here means yValue < yUpper, the value drawn above the
                            // upper threshold; the same neighbour tests as the lower fill follow,
                            // with the upper threshold in place of the lower.
                            if (nDrawBar > 0 && valueAxis.OffsetFromValue(out yUpperOther, seriesUpper[nDrawBar -1], axisScale)
                                && valueAxis.OffsetFromValue(out yValueOther, seriesValue[nDrawBar -1], axisScale))
                            {
                                xNext       = xRight + barSize;
                            
                                hit         = AreaFillHelper.HitTestArea(draw, pt,
                                                xRight, yValue,
                                                yUpper, xNext,
                                                yValueOther, yUpperOther, UseStep);
        
                                if (hit != 0) return hit;
                            }
                            else
                            {
                                // 1st or no previous points (may have been carried)
                                rc          = Rectangle.FromLTRB(xRight, yValue, x + barSize, yUpper);
                                hit         = draw.HitTestRect(pt, rc);
                                if (hit != 0) return hit;
                            }
                            if (nDrawBar + 1 < regionEnd
                                && valueAxis.OffsetFromValue(out yUpperOther, seriesUpper[nDrawBar + 1], axisScale)
                                && valueAxis.OffsetFromValue(out yValueOther, seriesValue[nDrawBar + 1], axisScale))
                            {
                                xPrevious   = xRight - barSize;

                                hit         = AreaFillHelper.HitTestArea(draw, pt,
                                                xPrevious, yValueOther,
                                                yUpperOther, xRight,
                                                yValue, yUpper, UseStep);
        
                                if (hit != 0) return hit;
                            }
                            else
                            {
                                // probably last
                                rc          = Rectangle.FromLTRB(x - barAxis.BarPad, yValue, xRight, yUpper);
                                hit         = draw.HitTestRect(pt, rc);
                                if (hit != 0) return hit;
                            }
                        }
		            }
		            finally 
		            {
			            bars.ExitLock();
                    }

                }
            }
            // Reached when the base found nothing, a Box pane kept the base result, or a series
            // was empty.
            return hit;
		}

        #endregion

	    #region Plugin overrides...


	    /// <summary>
	    /// Reports usage of the overlay itself, then of its child plugin list.
	    /// </summary>
	    public override void GetUsage(Usage usage)
        {
            base.GetUsage(usage);

            m_pluginList.GetUsage(usage);
        }
        
	    /// <summary>
	    /// After deserialization the plugin list must be present, because properties, names and
	    /// drawing settings all read it; an object without it is rejected with an exception.
	    /// </summary>
	    protected override void _OnDeserialized(StreamingContext ctxt)
	    {
		    base._OnDeserialized(ctxt);

            if (m_pluginList == null)
                 throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				
	    }
      

	    /// <summary>
	    /// Creates the per-instance data type that Draw, HitTest and UpdateSortValue cast
	    /// draw.Instance to.
	    /// </summary>
	    public override ObjectInstanceData CreateData()
	    {
			return new ThresholdFillOverlayInstance(this);
 	    }


	    /// <summary>
	    /// Paints the legend square for index 0 only; other indexes throw. The lower fill takes the
	    /// bottom-left quarter and the upper fill the top-right, and a one-pixel value line steps
	    /// between them. Colors come from value slots 3 to 7 at nBar, with clrDefault as the
	    /// fallback color. Any exception paints the whole square in clrDefault instead.
	    /// </summary>
	    public override void DrawLegendSquare(
			    Graphics g,
			    IDisplayInfo displayInfo,
			    Rectangle rcSquare,
			    OverlayInstance instance,
                int nIndex,
 			    int nBar,
			    Color clrDefault,
			    Brush brBack)
	    {
            if (nIndex == 0)
            {
                LineRenderer threholdLine      = null;
                FillRenderer lowerFill         = null;
                FillRenderer upperFill         = null;
                try
                {
                    lowerFill  = new FillRenderer();
                    upperFill  = new FillRenderer();
                    ChartFillPlugin pluginUpperFill = UpperFill;
                    FillType ft = pluginUpperFill.FillType;

                    upperFill.Type = ft;
                    upperFill.FixColor(instance.GetColorValue(displayInfo, 4, nBar), clrDefault);
                    // Gradient fills run bottom to top within the square, hatched fills take the
                    // plugin's hatch style, and every non-solid type gets a second color.
                    if (ft != FillType.Solid)
                    {
                        if (ft == FillType.Gradient)
                        {
                            upperFill.RangeMin = rcSquare.Bottom;
                            upperFill.RangeMax = rcSquare.Top;
                        }
                        else if (ft == FillType.Hatched)
                        {
                            upperFill.HatchStyle = pluginUpperFill.HatchStyle;
                        }
                        upperFill.FixColor2(instance.GetColorValue(displayInfo, 5, nBar), clrDefault);
                    }

                    ChartFillPlugin pluginLowerFill = LowerFill;
                    ft = pluginLowerFill.FillType;
                    lowerFill.Type = ft;
                    lowerFill.FixColor(instance.GetColorValue(displayInfo, 6, nBar), clrDefault);
                    if (ft != FillType.Solid)
                    {
                        if (ft == FillType.Gradient)
                        {
                            lowerFill.RangeMin = rcSquare.Bottom;
                            lowerFill.RangeMax = rcSquare.Top;
                        }
                        else if (ft == FillType.Hatched)
                        {
                            lowerFill.HatchStyle = pluginLowerFill.HatchStyle;
                        }
                        lowerFill.FixColor2(instance.GetColorValue(displayInfo, 7, nBar), clrDefault);
                    }

                    ChartLinePlugin plugin = Line;

                    threholdLine     = new LineRenderer();
                    threholdLine.FixColor(instance.GetColorValue(displayInfo, 3, nBar), clrDefault);
                    threholdLine.DashStyle = plugin.DashStyle;
                    threholdLine.Thickness     = 1;

                    // Example for a 16-pixel square at 0,0: both midpoints are 8, the lower
                    // quarter runs from 0,9 to 8,16 and the upper quarter from 8,0 to 16,8.
                    int nMidH   = (rcSquare.Left + rcSquare.Right) / 2;
                    int nMidV   = (rcSquare.Top + rcSquare.Bottom) / 2;
                    Rectangle rcLower = Rectangle.FromLTRB(rcSquare.Left, nMidV + 1, nMidH, rcSquare.Bottom);
                    Rectangle rcUpper = Rectangle.FromLTRB(nMidH, rcSquare.Top, rcSquare.Right, nMidV);
 
                    // first the fills.
                    g.FillRectangle(brBack, rcSquare);
                    lowerFill.FillRectangle(g, rcLower);
                    upperFill.FillRectangle(g, rcUpper);
 
                    // The line runs along the bottom row to the middle, up the middle column, then
                    // along the top row to the right edge, forming a step between the two fills.
                    threholdLine.DrawLine(g, rcSquare.Left, rcSquare.Bottom - 1, nMidH, rcSquare.Bottom - 1);
                    threholdLine.DrawLine(g, nMidH, rcSquare.Bottom, nMidH, rcSquare.Top);
                    threholdLine.DrawLine(g, nMidH, rcSquare.Top, rcSquare.Right, rcSquare.Top);
                }
                catch
                {
                    // Any failure while building or drawing the parts falls back to a plain square
                    // in the default color.
                    Canvas.FillRectangle(g, clrDefault, rcSquare);
                }
                finally
                {
                    // Each renderer created before a failure is disposed here, whether or not
                    // drawing succeeded.
                    if (threholdLine != null)
				    {
					    threholdLine.Dispose();
				
				    }
                    if (lowerFill != null)
				    {
                        lowerFill.Dispose();
                
				    }
                    if (upperFill != null)
                    {
                        upperFill.Dispose();
                
                    }
                }
            }
            else
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
            }
	    }


	    #endregion

		#region Public properties...
        /// <summary>
        /// the plugin item describing this overlay
        /// </summary>
        public override PluginItem Item
		{
            get
			{
				return sm_item;
			} 
		}
		/// <summary>
		/// Exposes the plugin list. Setting it reparents the list to this overlay and reapplies the
		/// thickness setup for the value line and both threshold lines; null is rejected with an
		/// exception.
		/// </summary>
		public PluginList ChildPlugins 
		{
			get
			{
				return m_pluginList;
			}
			set 
			{
                if (value == null) throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

                m_pluginList            = value as ThresholdFillOverlayPluginList;
                m_pluginList.Parent     = this;
				m_pluginList.SetChartLineThicknessPlugin();
				m_pluginList.SetUpperChartLineThicknessPlugin();
				m_pluginList.SetLowerChartLineThicknessPlugin();
			}
		}
		
		/// <summary>
		/// Field defintions for all child plugins
		/// </summary>
        public PluginListItem[] ListItems
        {
            get
            {
                // Returns the list type's static defaults, shared by every overlay of this type.
                return ThresholdFillOverlayPluginList._PluginListDefaults;
            }
        }
        /// <summary>
        /// threshold line plugin
        /// </summary>
        [
        Browsable(false),
		XmlIgnore(),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ChartLinePlugin Line
        {
            get
            {
                // Child plugin slots used by these properties are 0 Source, 1 Upper, 2 Lower, 3
                // Line, 4 UpperFill, 5 LowerFill, 6 UpperLine and 7 LowerLine; a slot holding
                // another type reads as null.
                return GetPlugin(3) as ChartLinePlugin;
            }
            set
            {
                SetPlugin(3, value);
            }
        }
        /// <summary>
        /// Lower threshold plugin
        /// </summary>
        [
        Browsable(false),
		XmlIgnore(),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ValuePlugin Lower
        {
            get
            {
                return GetPlugin(2) as ValuePlugin;
            }
            set
            {
                SetPlugin(2, value);
            }
        }
        /// <summary>
        /// Settings for the band where the value sits below the lower threshold; a null result
        /// makes Draw treat the series as absent and plot nothing.
        /// </summary>
        [
        Browsable(false),
		XmlIgnore(),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ChartFillPlugin LowerFill
        {
            get
            {
                return GetPlugin(5) as ChartFillPlugin;
            }
            set
            {
                SetPlugin(5, value);
            }
        }
        /// <summary>
        /// Lower threshold line plugin
        /// </summary>
        [
        Browsable(false),
		XmlIgnore(),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ChartLinePlugin LowerLine
        {
            get
            {
                return GetPlugin(7) as ChartLinePlugin;
            }
            set
            {
                SetPlugin(7, value);

            }
        }
        /// <summary>
        /// True only while the SHOW_LOWER_LINE bit is set; Draw then also needs the lower-line
        /// color series and plugin, or nothing is plotted.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowLowerLine
        {
            get
            {
                return (m_style &  ThresholdFillStyle.SHOW_LOWER_LINE) != 0;

            }
            set
            {
                SetStyle(ThresholdFillStyle.SHOW_LOWER_LINE, value);
            }
        }
        /// <summary>
        /// True only while the SHOW_UPPER_LINE bit is set; Draw then also needs the upper-line
        /// color series and plugin, or nothing is plotted.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowUpperLine
        {
            get
            {
                return (m_style &  ThresholdFillStyle.SHOW_UPPER_LINE) != 0;

            }
            set
            {
                SetStyle(ThresholdFillStyle.SHOW_UPPER_LINE, value);
            }
        }
        /// <summary>
        /// Source values plugin
        /// </summary>
        [
        Browsable(false),
		XmlIgnore(),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ValuePlugin Source
        {
            get
            {
                return GetPlugin(0) as ValuePlugin;
            }
            set
            {
                SetPlugin(0, value);

            }
        }
        /// <summary>
        /// Upper threshold plugin
        /// </summary>
        [
        Browsable(false),
		XmlIgnore(),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ValuePlugin Upper
        {
            get
            {
                return GetPlugin(1) as ValuePlugin;
            }
            set
            {
                SetPlugin(1, value);
            }
        }
        /// <summary>
        /// fill plugin - controls the fill above the upper threshold
        /// </summary>
        [
        Browsable(false),
		XmlIgnore(),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ChartFillPlugin UpperFill
        {
            get
            {
                return GetPlugin(4) as ChartFillPlugin;
            }
            set
            {
                SetPlugin(4, value);
            }
        }
        /// <summary>
        /// Upper threshold line plugin
        /// </summary>
        [
        Browsable(false),
		XmlIgnore(),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public ChartLinePlugin UpperLine
        {
            get
            {
                return GetPlugin(6) as ChartLinePlugin;
            }
            set
            {
                SetPlugin(6, value);
            }
        }
        /// <summary>
        /// Selects stepped drawing for fills and lines in Draw, and stepped geometry for the line
        /// and area hit tests.
        /// </summary>
        [DefaultValue(false)]
        public bool UseStep
        {
            get
            {
                return (m_style & ThresholdFillStyle.USE_STEP) != 0;

            }
            set
            {
                SetStyle(ThresholdFillStyle.USE_STEP, value);
            }
        }
		#endregion

		#region Overlay overrides...
        /// <summary>
        /// Restores defaults. The plugin list is created first if absent, so the defaults step
        /// after base.Clear always has a list to work on; then the style returns to DEFAULT_STYLE.
        /// </summary>
        public override void Clear()
        {
            if (m_pluginList         == null)
            {
				m_pluginList         = new ThresholdFillOverlayPluginList(this);
            }
            base.Clear();
            m_style             = DEFAULT_STYLE;
            m_pluginList.SetPluginListDefaults();
        }
		/// <summary>
		/// Copies base state and the style flags. The child plugin list is cloned only on a total
		/// copy, and is assigned through ChildPlugins so the clone is reparented and its thickness
		/// setup reapplied.
		/// </summary>
		public override void Copy(object o, bool bSet, bool bTotal) 
		{
            ThresholdFillOverlay copy       = o as ThresholdFillOverlay;

            base.Copy(o, bSet, bTotal);
			
            m_style                 = copy.m_style;
			if (bTotal)
			{
                ChildPlugins = copy.m_pluginList.Clone(bSet, true) as ThresholdFillOverlayPluginList;
			}

		}


    /// <summary>
    /// Box panes sort numerically; other panes use the base sort type.
    /// </summary>
    public override SortValueType SortType
    {
       get 
        {
            if (PaneType == ChartPaneType.Box)
            {
                return SortValueType.Numeric;
            }
            return base.SortType;
        }
   }
		
	public override int TopicId {
		get {
                return 1075;
		}
	}


    /// <summary>
    /// Ten value slots, matching indexes 0 to 9 read in Draw.
    /// </summary>
    public override int ValuesCount
    {
        get
        {
            return 10;
        }
    }


    /// <summary>
    /// The sort value comes from value slot 0 when the instance's data is OverlayData; other data
    /// types leave it unchanged.
    /// </summary>
    public override void UpdateSortValue(IChartDraw draw)
    {
         ThresholdFillOverlayInstance instance
             = draw.Instance as ThresholdFillOverlayInstance;
         OverlayData data
             = instance.Data as OverlayData;

         if (data != null)
         {
             data.UpdateValueSortValue(draw, 0);
         }
    }

    #endregion

        #region Private methods...
        /// <summary>
        /// Turns the mask bits on or off without touching other bits. Example: with SHOW_LOWER_LINE
        /// and USE_STEP set, clearing USE_STEP leaves only SHOW_LOWER_LINE.
        /// </summary>
        private void SetStyle(ThresholdFillStyle mask, bool bSet)
		{
            if (bSet)
			{
                m_style |= mask;
			}
			else
			{
                m_style &= ~mask;
			}
 		}
        #endregion

        #region Overriden Display
        /// <summary>
        /// Extended text is built by the plugin list from the instance and display settings.
        /// </summary>
        public override string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
        {
            return m_pluginList.BuildApplyToName(instance, displayInfo);
        }


        /// <summary>
        /// Legend text used by Draw; an empty result skips the legend.
        /// </summary>
        public override string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
        {
            return m_pluginList.BuildShortName(instance, displayInfo);
        }

        public override string GetText()
        {
            return m_pluginList.BuildSpecName();
        }

        #endregion

        #region Overriden IPluginBorder Members


        /// <summary>
        /// Box panes get an edit control and chart panes an overlay settings wrapper, both around
        /// the same property form on the plugin list; other pane types get null.
        /// </summary>
        public override IPluginForm CreateForm()
        {
            switch (PaneType)
            {
                case ChartPaneType.Box:
                    return new EditControl(
                        new ThresholdFillPropertyForm(m_pluginList));
                case ChartPaneType.Chart:
                    return new ChartOverlaySettings(
                         new ThresholdFillPropertyForm(m_pluginList));
                default:
                    return null;
            }
        }

        #endregion

        #region Overriden Sizing & Axis
        /// <summary>
        /// When the base finds a size, adds this overlay's value ranges to the value-axis scale and
        /// records the resulting scale range on the instance data.
        /// </summary>
        public override bool GetOverlaySize(OverlaySize size, IChartDraw draw)
        {
			bool bFound = base.GetOverlaySize (size, draw);
			if (bFound)
			{
                ThresholdFillOverlayInstance instance = draw.Instance as ThresholdFillOverlayInstance;
                ChartAxisType valueAxisType = ValueAxisType;
                bool bPriceStudy = PaneType == ChartPaneType.Box;
                OverlayRange    rangeType   = RangeType;
               
                // Default defers to the pane's range type.
                if (rangeType == OverlayRange.Default)
                {
                    rangeType = draw.Pane.DefaultRange;
                }

                bool bAddRange;

                // EntireSeries and VisibleBars always add the ranges; any other type adds them
                // only in a Box pane whose range is still Default after the pane lookup.
                switch (rangeType)
                {
                    case OverlayRange.EntireSeries     :
                    case OverlayRange.VisibleBars        :
                        bAddRange = true;
                        break;

                    default                      :
                        // only a price study left at its default range
                        bAddRange = bPriceStudy && rangeType == OverlayRange.Default;
                        break;
                }

                if (bAddRange)
                {
                    // bAllData is true for every range type except EntireSeries; three consecutive
                    // value slots starting at ValuesIndex are added to the value axis.
                    bool bAllData       = rangeType != OverlayRange.EntireSeries;
                    size.AddValuesRange(draw, instance.DataIndex, instance.ValuesIndex, 
                        bAllData, valueAxisType);
                    size.AddValuesRange(draw, instance.DataIndex, instance.ValuesIndex + 1, 
                        bAllData, valueAxisType);
                    size.AddValuesRange(draw, instance.DataIndex, instance.ValuesIndex + 2, 
                        bAllData, valueAxisType);
                }

                if (instance.Data is OverlayData)
                {
                    OverlayScale scale = size.GetScale(valueAxisType);
                    OverlayData data = instance.Data as OverlayData;

                    // The scale's range is stored on the data whether or not ranges were added
                    // here.
                    data.MaxRange = scale.MaxRange;
                    data.MinRange = scale.MinRange;
                }
            }
            return bFound;
		}
        #endregion

        #region Overriden Scrolling & Updating
        /// <summary>
        /// After scrolling, the plugin list rebuilds the value items for the new bars.
        /// </summary>
        public override void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
		{        
            m_pluginList.BuildValueItems(instance, displayInfo, barScroll, nNewBars);
        }


        /// <summary>
        /// After an update, the plugin list rebuilds the value items for the changed bars.
        /// </summary>
        public override void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
		{
            m_pluginList.BuildUpdateValueItems(instance, displayInfo, nChangedBars);
        }

        #endregion

}
	#endregion

}
