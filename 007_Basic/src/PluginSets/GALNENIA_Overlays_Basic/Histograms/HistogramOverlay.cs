using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Overlays.Basic.Histogram
    {
    #region HistogramOverlay


    /// <summary>
    /// Provides stuff for histogram overlays.
    /// </summary>
    [Serializable]
    public class HistogramOverlay : OverlayPlugin, IHistogramOverlay, IPluginListParent
        {
        //
        // Members
        //
        #region Private

        private HistogramOverlayPluginList m_pluginList = null; // encapsulated state
        private const HISTOGRAM_STYLE DefaultStyles = HISTOGRAM_STYLE.ZERO_BASED;
        private HISTOGRAM_STYLE m_style;

        #endregion Private

        //
        // Interface
        //
        #region Interface

        /// <summary> Constructor. </summary>
        public HistogramOverlay() : base()
            {
            }
        #region PluginItem

        /// <summary>
        /// The PluginItemId of this plugin.
        /// </summary>
        public const long PluginItemId = 274435L;

        /// <summary>
        /// This PluginItem defines the PluginItemId and type for this plugin.
        /// </summary>
        public static readonly PluginItem PluginItem =
            new PluginItem(typeof(HistogramOverlay), PluginType.Overlay,
                PluginNames.HistogramOverlay, PluginItemId);
        #endregion PluginItem

        #region Drawing

        /// <summary> Draws the overlay into a chart. </summary>
        public override void Draw(IChartDraw draw)
            {
            var instance = draw.Instance as HistogramOverlayInstance;
            if (instance == null || !instance.InDraw)
                return;
            Rectangle clip = draw.PaneClip;
            if (clip.IsEmpty)
                return;
            Graphics g = draw.Graphics;

            IChartPane pane = draw.Pane;
            IOverlayArea oa = pane.OverlayArea;
            Rectangle rcRange = oa.RangeArea;
            IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
            if (barAxis == null)
                return;
            IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
            if (valueAxis == null)
                return;

            bool bFrame = ShowFrame;
            bool bBase = ZeroBased;

            IBars bars = draw.Bars;
            DoubleSeries sourceValues = draw.GetValues((int) HistogramValueIndexes.Source) as DoubleSeries;
            ColorSeries sourceColors = draw.GetValues((int) HistogramValueIndexes.Color) as ColorSeries;
            ColorSeries color2s = draw.GetValues((int) HistogramValueIndexes.Color2) as ColorSeries;
            ColorSeries frameColors = bFrame ? draw.GetValues((int) HistogramValueIndexes.FrameColor) as ColorSeries : null;
            ChartFillPlugin fillPlugin = Fill;
            FillType fillType = (fillPlugin != null) ? fillPlugin.FillType : FillType.Solid;

            // Determine values for the drawing.
            int nBarsFilled = (bars != null) ? bars.BarsFilled : 0;
            int nValuesFilled = (sourceValues != null) ? sourceValues.Filled : 0;
            bool bOverlayOnly = (nBarsFilled == 0 || nValuesFilled == 0 || fillPlugin == null || sourceColors == null ||
                (fillType != FillType.Solid && color2s == null) ||
                (bFrame && frameColors == null));
            bool bValuePane = pane.PaneType == ChartPaneType.Box;
            int nMaxForRange = bOverlayOnly
                                ? 0
                                : (bValuePane
                                    ? MaxBars
                                    : PSMath.Min(draw.MaxBar, nBarsFilled, nValuesFilled));
            // Determine what codes to do (common to all overlays).
            bool bAll = draw.DrawAll;
            bool bLabel = draw.DrawLabels && ShowValueLabels;
            bool bLegend = draw.DrawLegends && ShowInLegend;
            bool bSelection = draw.DrawSelection && instance.Selected;

            AxisScale scale = valueAxis.Scale;
            bool bCanScale = valueAxis.CanScale;
            int nBarWidth = barAxis.BarSize;
            int nBarGap = barAxis.TotalBarSize;
            int iXMax = rcRange.Right - nBarGap;
            int iXCenter;
            int iZero;
            if (bBase && bCanScale)
                {
                if (valueAxis.OffsetFromValue(out iZero, 0, scale))
                    {
                    // Make sure an extra pixel is drawn when zero falls between values.
                    iZero += 1;
                    }
                }
            else
                {
                iZero = rcRange.Bottom;
                }

            FillRenderer fillRenderer = null;
            Pen penFrame = null;
            try
                {
                if (bars != null)
                    bars.EnterLock();
                IDisplayInfo di = draw.DisplayInfo;
                int iBar = draw.Bar;
                int iBarEnd = iBar + nMaxForRange;
                int iTBarEnd;
                int iTBar;
                int iTBarSaved;
                if (bOverlayOnly)
                    {
                    iTBarEnd = -1;
                    iTBar = -1;
                    iTBarSaved = -1;
                    }
                else
                    {
                    iTBarEnd = iBarEnd;
                    iTBar = iBar;
                    iTBarSaved = iTBar;
                    if (di.MapTimeBarRangeToBars(instance.DataIndex, ref iTBar, ref iTBarEnd, out iBar, out iBarEnd) &&
                        iTBar != iTBarSaved)
                        iXMax -= ((iTBar - iTBarSaved) * nBarGap);
                    if (iBarEnd > nValuesFilled)
                        iBarEnd = nValuesFilled;
                    }
                Brush brBack = draw.BackBrush;
                Brush brLabelBack;
                Brush brText = draw.TextBrush;
                bool bIsSourceIndex;
                bool bIsColorIndex = false;
                bool bIsColor2Index = false;
                Color clrError;
                Color clrErrorback = draw.ActiveErrorBackColor;

                // Prepare the fill renderer.
                fillRenderer = new FillRenderer();
                if (bOverlayOnly)
                    {
                    if (bValuePane)
                        {
                        brBack = draw.ErrorBackBrush;
                        }
                    bIsSourceIndex = false;
                    fillRenderer.Color = Color.Empty;
                    fillRenderer.Color2 = Color.Empty;
                    }
                else
                    {
                    fillRenderer.Type = fillType;
                    clrError = PrepColor(sourceColors, ref iBarEnd, out bIsSourceIndex, clrErrorback);
                    fillRenderer.FixColor(clrError, clrErrorback);
                    if (fillType != FillType.Solid)
                        {
                        if (fillType == FillType.Gradient)
                            {
                            fillRenderer.RangeMin = iZero;
                            fillRenderer.RangeMax = rcRange.Top;
                            }
                        else if (fillType == FillType.Hatched)
                            {
                            fillRenderer.HatchStyle = fillPlugin.HatchStyle;
                            }
                        clrError = PrepColor(color2s, ref iBarEnd, out bIsColor2Index, clrErrorback);
                        fillRenderer.FixColor2(clrError, clrErrorback);
                        }
                    if (bFrame)
                        {
                        penFrame = new Pen(PrepColor(frameColors, ref iBarEnd, out bIsColorIndex, clrErrorback));
                        }
                    }

                // Draw the legend.
                if (bLegend)
                    {
                    ILegendArea ls = pane.LegendArea;
                    if (ls != null && ls.Show)
                        {
                        string sLegend = GetLegend(instance, di);
                        if (!string.IsNullOrEmpty(sLegend))
                            ls.DrawLegend(draw, sLegend, brText, brBack, 1, 0, iBar);
                        }
                    }

                // Draw the label.
                if (bLabel && iBar < iBarEnd && sourceValues != null && valueAxis.LabelType != LabelType.None)
                    {
                    brLabelBack = fillType != FillType.Gradient ? fillRenderer.Brush : null;
                    if (brLabelBack == null)
                        brLabelBack = draw.LabelBackBrush;
                    valueAxis.DrawLabel(draw, sourceValues[iBar], draw.LabelTextBrush, brLabelBack);
                    }

                // Draw the chart items.
                if (bAll || bSelection)
                    {
                    Rectangle rcBoth = Rectangle.Intersect(rcRange, clip);
                    ClipState clipState = draw.BeginClip(rcBoth);
                    try
                        {
                        if (bValuePane)
                            {
                            if (bAll)
                                {
                                if (bOverlayOnly)
                                    g.FillRectangle(brBack, rcBoth);
                                }
                            }
                        int iSelInx = oa.SelectionSpacing;
                        int y;
                        Rectangle rcBar = Rectangle.Empty;
                        if (!bCanScale)
                            {
                            iBar = iBarEnd;
                            }
                        while (iBar < iBarEnd)
                            {
                            if (valueAxis.OffsetFromValue(out y, sourceValues[iBar], scale))
                                {
                                if (bAll)
                                    {
                                    // Define this before changing the range.
                                    iXCenter = iXMax + nBarWidth;

                                    // Reset the gradient range, otherwise we can get 
                                    // a black or white stripe at the top
                                    if (bBase && fillType == FillType.Gradient)
                                        {
                                        if (y < iZero)
                                            {
                                            fillRenderer.RangeMin = iZero;
                                            fillRenderer.RangeMax = rcRange.Top;
                                            }
                                        else
                                            {
                                            fillRenderer.RangeMin = iZero - 1;
                                            fillRenderer.RangeMax = rcRange.Bottom;
                                            }
                                        }

                                    // Prepare the brush (must occur after clip).
                                    if (bIsSourceIndex)
                                        fillRenderer.FixColor(sourceColors[iBar], clrErrorback);
                                    if (bIsColor2Index)
                                        fillRenderer.FixColor2(color2s[iBar], clrErrorback);

                                    // Create the bar rectangle.
                                    if (y < iZero)
                                        {
                                        rcBar = Rectangle.FromLTRB(iXMax, y, iXCenter, iZero);
                                        }
                                    else
                                        {
                                        rcBar = Rectangle.FromLTRB(iXMax, iZero - 1, iXCenter, y + 1);
                                        }

                                    // Fill and frame the bar.
                                    if (bFrame)
                                        {
                                        if (bIsColorIndex)
                                            Canvas.FixPen(ref penFrame, frameColors[iBar], clrErrorback);
                                        Canvas.DrawFrame(g, penFrame, rcBar);
                                        rcBar.Inflate(-1, -1);
                                        }
                                    fillRenderer.FillRectangle(g, rcBar);
                                    }

                                if (bSelection && iBar % iSelInx == 0)
                                    oa.DrawSelectionHandle(draw, iXMax + (int)(nBarWidth / 2), y);
                                }
                            iTBarSaved = iTBar;
                            if (bars != null)
                                iTBar = di.MapBarToTimeBar(bars, ++iBar, iTBarSaved);
                            else
                                iTBar = ++iBar;
                            if (iTBar < iTBarEnd)
                                iXMax -= ((iTBar - iTBarSaved) * nBarGap);
                            else
                                break;
                            }

                        // Draw ticker.
                        if (bValuePane && ShowTicker)
                            oa.DrawTicker(draw, rcRange);
                        }
                    finally
                        {
                        draw.EndClip(clipState);
                        }
                    }
                }
            finally
                {
                if (bars != null)
                    bars.ExitLock();
                if (fillRenderer != null)
                    {
                    fillRenderer.Dispose();
                    fillRenderer = null;
                    }
                Canvas.DisposePen(ref penFrame);
                }
            }
        /// <summary>
        /// Hit tests the chart at the specified point.
        /// Determines what code should be performed at the specified point of the chart.
        /// An overlay may apply hit-testing to its plotted values.
        /// </summary>
        public override HitTestMatch HitTest(IChartDraw draw, Point pt)
            {
            HitTestMatch iMatch = HitTestMatch.None;

            // Call the plugin first to possibly match overlay.
            iMatch = base.HitTest(draw, pt);
            if (iMatch != HitTestMatch.None && PaneType != ChartPaneType.Box)
                {
                // Hit-tests the value plot area of the histogram.
                iMatch = HitTestMatch.None;
                var instance = draw.Instance as HistogramOverlayInstance;
                IBars bars = draw.Bars;
                DoubleSeries sourceValues = draw.GetValues((int) HistogramValueIndexes.Source) as DoubleSeries;
                int nBarsFilled = (bars != null) ? bars.BarsFilled : 0;
                int nValuesFilled = (sourceValues != null) ? sourceValues.Filled : 0;
                if (nBarsFilled != 0 && nValuesFilled != 0)
                    {
                    try
                        {
                        bars.EnterLock();
                        IChartPane pane = draw.Pane;
                        IOverlayArea oa = pane.OverlayArea;
                        Rectangle rcRange = oa.RangeArea;
                        IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
                        if (barAxis != null)
                            {
                            IValueAxis valAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
                            if (valAxis != null)
                                {
                                AxisScale scale = valAxis.Scale;
                                bool bCanScale = valAxis.CanScale;
                                bool zeroBased = ZeroBased;
                                int nBarWidth = barAxis.BarSize;
                                int nBarGap = barAxis.TotalBarSize;
                                int x = rcRange.Right - nBarGap;
                                int zeroPt;
                                if (zeroBased && bCanScale)
                                    {
                                    if (valAxis.OffsetFromValue(out zeroPt, 0, scale))
                                        {
                                        // Make sure an extra pixel is drawn when zero falls between values.
                                        zeroPt += 1;
                                        }
                                    }
                                else
                                    {
                                    zeroPt = rcRange.Bottom;
                                    }

                                IDisplayInfo di = draw.DisplayInfo;
                                int iBar;
                                int iBarEnd;
                                int iMaxBar = draw.MaxBar;
                                int iBarSaved = draw.Bar;
                                int iTBarSaved = iBarSaved;
                                if (di.MapTimeBarRangeToBars(instance.DataIndex, ref iBarSaved, ref iMaxBar, out iBar, out iBarEnd))
                                    {
                                    if (iBarSaved != iTBarSaved)
                                        x -= ((iBarSaved - iTBarSaved) * nBarGap);
                                    if (iBarEnd > nValuesFilled)
                                        iBarEnd = nValuesFilled;
                                    }
                                int xTemp = 0;
                                while (iBar < iBarEnd)
                                    {
                                    xTemp = x + nBarWidth;
                                    if (pt.X >= x && pt.X < xTemp)
                                        break;

                                    // Update the current x coordinate.
                                    iBar++;
                                    iTBarSaved = iBarSaved;
                                    iBarSaved = di.MapBarToTimeBar(bars, iBar, iTBarSaved);
                                    if (iBarSaved < iMaxBar)
                                        x -= ((iBarSaved - iTBarSaved) * nBarGap);
                                    else
                                        {
                                        iBar = iBarEnd;
                                        break;
                                        }
                                    }
                                if (!bCanScale)
                                    iBar = iBarEnd;
                                int y;
                                if (iBar < iBarEnd && valAxis.OffsetFromValue(out y, sourceValues[iBar], scale))
                                    {
                                    Rectangle rcTemp;
                                    if (y < zeroPt)
                                        {
                                        rcTemp = Rectangle.FromLTRB(x, y, xTemp, zeroPt);
                                        }
                                    else
                                        {
                                        rcTemp = Rectangle.FromLTRB(x, zeroPt-1, xTemp, y+1);
                                        }
                                    iMatch = draw.HitTestRect(pt, rcTemp);
                                    }
                                }
                            }
                        }
                    finally
                        {
                        bars.ExitLock();
                        }
                    }
                }
            return iMatch;
            }
        #endregion Drawing

        #region Styles

        /// <summary> Gets or sets the fill plugin.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public ChartFillPlugin Fill
            {
            get { return GetPlugin((int) HistogramPluginIndexes.Fill) as ChartFillPlugin; }
            set { SetPlugin((int) HistogramPluginIndexes.Fill, value); }
            }
        /// <summary> Gets or sets the frame color plugin (value).</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public ValuePlugin FrameColor
            {
            get { return GetPlugin((int) HistogramPluginIndexes.FrameColor) as ValuePlugin; }
            set { SetPlugin((int) HistogramPluginIndexes.FrameColor, value); }
            }
        [DefaultValue(false)]
        public bool ShowFrame
            {
            get { return (m_style & HISTOGRAM_STYLE.SHOW_FRAME) != 0; }
            set { SetStyle(HISTOGRAM_STYLE.SHOW_FRAME, value); }
            }
        /// <summary> Gets or sets the source index plugin (value).</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XmlIgnore]
        public ValuePlugin Source
            {
            get { return GetPlugin((int) HistogramPluginIndexes.Source) as ValuePlugin; }
            set { SetPlugin((int) HistogramPluginIndexes.Source, value); }
            }
        [DefaultValue(true)]
        public bool ZeroBased
            {
            get { return (m_style & HISTOGRAM_STYLE.ZERO_BASED) != 0; }
            set { SetStyle(HISTOGRAM_STYLE.ZERO_BASED, value); }
            }

        #endregion Styles

        #region Overridden Methods

        /// <summary> Collects the usage of this overlay and its child plugins. </summary>
        public override void GetUsage(Usage usage)
            {
            base.GetUsage(usage);
            m_pluginList.GetUsage(usage);
            }

        /// <summary> Creates instance data object for this overlay. </summary>
        /// <returns> The new InstanceData. </returns>
        public override ObjectInstanceData CreateData()
            {
            return new HistogramOverlayInstance(this);
            }
        /// <summary> Draws a square representing this overlay inside the legend.</summary>
        /// <param name="g">Used to paint.</param>
        /// <param name="rcSquare">Rectangle representing the square area.</param>
        /// <param name="nIndex">Index of item on which to draw legend.</param>
        /// <param name="clrDefault">Fallback color (e.g. item has empty color).</param>
        /// <param name="brBack">Background brush (e.g. to fill transparent backgrounds).</param>
        public override void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, Rectangle rcSquare,
            OverlayInstance instance, int nIndex, int nBar, Color clrDefault, Brush brBack)
            {
            if (0 == nIndex)
                {
                FillRenderer fillRenderer = null;
                try
                    {
                    fillRenderer = new FillRenderer();
                    ChartFillPlugin fillPlugin = Fill;
                    FillType fillType = fillPlugin.FillType;
                    fillRenderer.Type = fillType;
                    fillRenderer.FixColor(instance.GetColorValue(displayInfo, (int) HistogramValueIndexes.Color, nBar), clrDefault);
                    if (fillType != FillType.Solid)
                        {
                        if (fillType == FillType.Gradient)
                            {
                            fillRenderer.RangeMin = rcSquare.Bottom;
                            fillRenderer.RangeMax = rcSquare.Top;
                            }
                        else if (fillType == FillType.Hatched)
                            {
                            fillRenderer.HatchStyle = fillPlugin.HatchStyle;
                            }
                        fillRenderer.FixColor2(
                            instance.GetColorValue(displayInfo, (int) HistogramValueIndexes.Color2, nBar), clrDefault);
                        }

                    if (fillRenderer.IsTransparent)
                        g.FillRectangle(brBack, rcSquare);
                    fillRenderer.FillRectangle(g, rcSquare);
                    if (ShowFrame)
                        {
                        Color clrFrame = instance.GetColorValue(displayInfo, (int) HistogramValueIndexes.FrameColor, nBar);
                        if (clrFrame.IsEmpty)
                            clrFrame = clrDefault;
                        Canvas.DrawFrame(g, clrFrame, rcSquare);
                        }
                    }
                catch
                    {
                    Canvas.FillRectangle(g, clrDefault, rcSquare);
                    }
                finally
                    {
                    if (fillRenderer != null)
                        fillRenderer.Dispose();
                    }
                }
            else
                {
                throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
                }
            }
        #region Plugin Members
        /// <summary>
        /// Gets this PluginItem.
        /// </summary>
        public override PluginItem Item
            {
            get { return PluginItem; }
            }

        /// <summary>
        /// Gets or sets the plugin's child plugin's list.
        /// </summary>
        public PluginList ChildPlugins
            {
            get
                {
                return m_pluginList;
                }
            set
                {
                if (value == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                // Needs to be this type.
                m_pluginList = value as HistogramOverlayPluginList;
                m_pluginList.Parent = this;
                m_pluginList.DoChartFill();
                }
            }

        /// <summary>
        /// Gets the PluginListItem table.
        /// </summary>
        public PluginListItem[] ListItems
            {
            get
                {
                return HistogramOverlayPluginList.pluginListItems;
                }
            }

        /// <summary>
        /// Initializes all plugin properties to their default values.
        /// </summary>
        public override void Clear()
            {
            #region Clear Code
            if (m_pluginList == null)
                m_pluginList = new HistogramOverlayPluginList(this);
            base.Clear();

            // Internal state.
            m_style = DefaultStyles;

            // List of child plugins.
            m_pluginList.SetDefaults();
            #endregion
            }

        /// <summary>
        /// Copies the specified object to "this" plugin
        /// Note: If bSet is true, then we must also copy all child plugins into this (set them on).
        /// </summary>
        /// <param name="o">Must be a HistogramOverlayPlugin value. </param>
        /// <param name="bSet">True value indicates that the Set boolean should be transferred from "o" to this.</param>
        /// <param name="bTotal">Specifies that all properties should be copied (including defaults).</param>
        public override void Copy(Object o, bool bSet, bool bTotal)
            {
            HistogramOverlay p = o as HistogramOverlay;

            #region Copy Code
            // Base copy.
            base.Copy(o, bSet, bTotal);

            // Internal state.
            m_style = p.m_style;

            // Child lists and plugins.
            if (bTotal)
                ChildPlugins = p.m_pluginList.Clone(bSet, true) as HistogramOverlayPluginList;
            #endregion
            }

        /// <summary>
        /// Gets the sort type.
        /// This overlay must always return SortValueType.None to fit properly
        /// when the pane's display style is set to Pane.
        /// </summary>
        public override SortValueType SortType
            {
            get
                {
                // This overlay must always return SortValueType.None to fit properly
                // when the pane's display style is set to Pane.
                if (PaneType == ChartPaneType.Box)
                    return SortValueType.None;
                return base.SortType;
                }
            }

        /// <summary>
        /// See base class description.
        /// </summary>
        public override int TopicId
            {
            get
                {
                return 1040;
                }
            }

        /// <summary>
        /// Property Get to return the number of values used by this plugin.
        /// </summary>
        public override int ValuesCount
            {
            get
                {
                return 4;
                }
            }

        /// <summary> Updates the sort value used for sorting/ranking and ordering.</summary>
        public override void UpdateSortValue(IChartDraw draw)
            {
            var instance = draw.Instance as HistogramOverlayInstance;
            var data = instance.Data as OverlayData;
            if (data != null)
                data.UpdateValueSortValue(draw, 0);
            }

        #region Utility
        private void SetStyle(HISTOGRAM_STYLE style, bool value)
            {
            if (value)
                m_style |= style;
            else
                m_style &= ~(style);
            }
        #endregion Utility
        /// <summary>
        /// Gets the overlay's ExtendedData text.
        /// </summary>
        public override string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
            {
            return m_pluginList.BuildInstanceURL(instance, displayInfo);
            }
        /// <summary>
        /// Gets the legend text for the plugin.
        /// </summary>
        public override string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
            {
            return m_pluginList.BuildAuxURL(instance, displayInfo);
            }
        /// <summary>
        /// Gets the overlay plugin text.
        /// </summary>
        public override string GetText()
            {
            return m_pluginList._BuildNameURL();
            }
        /// <summary>
        /// Allocates form that should inherit from IPluginForm
        /// </summary>
        public override IPluginForm CreateForm()
            {
            switch (PaneType)
                {
                case ChartPaneType.Box:
                    return new CydaRo.Client.FEZAV.EditControl(new A.HistogramPropertyForm(m_pluginList));
                case ChartPaneType.Chart:
                    return new A.ChartOverlaySettings(new A.HistogramPropertyForm(m_pluginList));
                default:
                    return null;
                }
            }
        public override bool GetOverlaySize(OverlaySize size, IChartDraw draw)
            {
            bool bRet = base.GetOverlaySize(size, draw);
            if (bRet)
                {
                var instance = draw.Instance as HistogramOverlayInstance;
                ChartAxisType sAxName = ValueAxisType;
                bool bValues = (PaneType == ChartPaneType.Box); // Value pane or bar pane.
                OverlayRange sType = RangeType;
                if (sType == OverlayRange.Default)
                    sType = draw.Pane.DefaultRange;
                if (sType == OverlayRange.EntireSeries || sType == OverlayRange.VisibleBars ||
                    (bValues && sType == OverlayRange.Default))
                    {
                    bool bVisible = (sType != OverlayRange.EntireSeries);
                    size.AddValuesRange(draw, instance.DataIndex, instance.ValuesIndex, bVisible, sAxName);
                    if (ZeroBased)
                        {
                        OverlayScale scale = size.GetScale(sAxName);
                        double max = scale.MaxRange;
                        if (!double.IsNaN(max) && max < 0)
                            max = 0;
                        double min = scale.MinRange;
                        if (!double.IsNaN(min) && min > 0)
                            min = 0;
                        scale.UpdateRange(min, max);
                        }
                    }
                // Update the instance data.
                var data = instance.Data as OverlayData;
                if (data != null)
                    {
                    OverlayScale scale = size.GetScale(sAxName);
                    data.MaxRange = scale.MaxRange;
                    data.MinRange = scale.MinRange;
                    }
                }
            return bRet;
            }
        /// <summary>
        /// Helper overlays must override to to provide custom scrolling.
        /// </summary>
        /// <param name="instance">The instance to apply to.</param>
        /// <param name="displayInfo">Display information.</param>
        /// <param name="barScroll">Information about scrolling.</param>
        /// <param name="nNewBars">The number of new bars scrolled into the data.</param>
        public override void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll,
            int nNewBars)
            {
            m_pluginList._Scroll(instance, displayInfo, barScroll, nNewBars);
            }
        /// <summary>
        /// Helper overlays must override to to provide custom updating.
        /// </summary>
        /// <param name="instance">The instance to apply to.</param>
        /// <param name="displayInfo">Display information.</param>
        /// <param name="nChangedBars">The number of changed bars.</param>
        public override void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
            {
            m_pluginList._Update(instance, displayInfo, nChangedBars);
            }
        #endregion // Overridden Methods
        #endregion Plugin Members
        #endregion Interface
        } // HistogramOverlay
    #endregion HistogramOverlay
    }
