namespace GALNENIA.Overlays.Basic.Candlestick
{
    using CydaRo.SDK;
    using CydaRo.SDK.Analytics;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Messages;
    using CydaRo.SDK.Plugins;
    using System;
    using System.Drawing;

    [Serializable]
    public class CandlestickOverlay : OverlayPlugin, ICandlestickOverlay, IOverlay, IPluginListParent, IPluginParent, ILockObject, IMessageHandler
    {
        public const long ay = 274435L;

        public static readonly PluginItem az = new PluginItem(typeof(CandlestickOverlay), PluginType.Overlay, PluginNames.CandlestickOverlay, 274435L);
        private const CandlestickOverlayStyle DefaultStyle = CandlestickOverlayStyle.UseDownColor;

        private CandlestickOverlayPluginList m_pluginList;
        private CandlestickOverlayStyle m_style;

        public CandlestickOverlay()
        {
        }

        public override void Draw(IChartDraw draw)
        {
            var instance = draw.Instance as CandlestickOverlayInstance;
            if (instance == null || !instance.InDraw)
            {
                return;
            }
            Rectangle rcClipPane = draw.PaneClip;
            if (rcClipPane.IsEmpty)
            {
                return;
            }

            #region Variables
            Graphics g = draw.Graphics;
            IChartPane pane = draw.Pane;
            IOverlayArea overlayArea = pane.OverlayArea;
            Rectangle rectangle = overlayArea.RangeArea;
            IBarAxis barAxis = pane.GetAxis(this.BarAxisType) as IBarAxis;
            if (barAxis == null)
            {
                return;
            }
            IValueAxis valueAxis = pane.GetAxis(base.ValueAxisType) as IValueAxis;
            if (valueAxis == null)
            {
                return;
            }
            bool bShowFrame = this.ShowFrame;
            bool bUseDownColor = this.UseDownColor;
            IBars bars = draw.Bars;
            ColorSeries open = draw.GetValues(0) as ColorSeries;
            ColorSeries line = draw.GetValues(2) as ColorSeries;
            ColorSeries downcolor = draw.GetValues(1) as ColorSeries;
            ColorSeries edge = draw.GetValues(3) as ColorSeries;
            int nFilled = (bars == null) ? 0 :
                bars.BarsFilled;
            bool bNoData = (((nFilled == 0) || (open == null)) ||
                ((bUseDownColor) && (downcolor == null))) ||
                ((bShowFrame && (line == null)) ||
                (edge == null));
            bool bInfo = (pane.PaneType == ChartPaneType.Box);
            int iTop;
            if (bNoData)
            {
                iTop = 0;
            }
            else if (bInfo)
            {
                iTop = base.MaxBars;
            }
            else
            {
                iTop = Math.Min(draw.MaxBar, nFilled);
            }
            bool bDrawAll = draw.DrawAll;
            bool bDrawLabels = draw.DrawLabels && base.ShowValueLabels;
            bool bDrawLegends = draw.DrawLegends && base.ShowInLegend;
            bool bDrawSelection = draw.DrawSelection && instance.Selected;
            int nBarSize = barAxis.BarSize;
            int nTotalBars = barAxis.TotalBarSize;
            int xPosition = rectangle.Right - nTotalBars;
            int nHor;
            int candleBottomPosition,
                candleTopPosition,
                nOpenBottom,
                nCloseTop,
                nLowTop,
                nHighTop;
            int nHalfBar = (nBarSize / 2);

            Brush fillBrush = null;
            Brush negativeFillBrush = null;
            Pen framePen = null;
            Pen linePen = null;
            try
            {
                if (bars != null)
                {
                    bars.EnterLock();
                }
                #endregion
                IDisplayInfo displayInfo = draw.DisplayInfo;

                int indexStartTime = draw.Bar;
                int indexEndTime = indexStartTime + iTop;
                int origtimebar,
                    origstarttimebar,
                    lasttimebar,
                    maxTimeBar;
                if (bNoData || (bars == null))
                {
                    maxTimeBar = -1;
                    origstarttimebar = -1;
                    lasttimebar = -1;
                }
                else
                {
                    origstarttimebar = indexStartTime;
                    maxTimeBar = indexEndTime;
                    lasttimebar = origstarttimebar;
                    if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref origstarttimebar, ref maxTimeBar, out indexStartTime, out indexEndTime))
                    {
                        if (origstarttimebar != lasttimebar)
                        {
                            xPosition -= ((origstarttimebar - lasttimebar) * nTotalBars);
                        }
                    }
                    origtimebar = Math.Min(Math.Min(bars.ValueSize(BarValue.Close), bars.ValueSize(BarValue.Open)), Math.Min(bars.ValueSize(BarValue.High), bars.ValueSize(BarValue.Low)));
                    if (indexEndTime > origtimebar)
                    {
                        indexEndTime = origtimebar;
                    }
                }
                AxisScale axisScale = valueAxis.Scale;
                Brush paneBackBrush = draw.BackBrush;
                Brush paneTextBrush = draw.TextBrush;
                bool negative,
                     negativeOpen=false,
                     negativeEdge=false,
                     hilo;
                Color color;
                Color defaultColor = draw.ActiveErrorBackColor;
                Color negativeColor = Color.Empty;
                if (bNoData)
                {
                    if (bInfo)
                    {
                        paneBackBrush = draw.ErrorBackBrush;
                    }
                    negative = false;
                    hilo = false;
                    color = Color.Empty;
                }
                else
                {
                    color = PrepColor(open, ref indexEndTime, out negative, defaultColor);
                    fillBrush = new SolidBrush(color);
                    if (bUseDownColor)
                    {
                        negativeColor = PrepColor(downcolor, ref indexEndTime, out negativeOpen, defaultColor);
                        negativeFillBrush = new SolidBrush(negativeColor);
                    }

                    if (bShowFrame)
                    {
                        framePen = new Pen(PrepColor(line, ref indexEndTime, out negativeEdge, defaultColor));
                    }
                    linePen = new Pen(PrepColor(edge, ref indexEndTime, out hilo, defaultColor));
                }
                if (bDrawLegends)
                {
                    var legendArea = pane.LegendArea;
                    if ((legendArea != null) && legendArea.Show)
                    {
                        this.m_pluginList.DrawLegend(instance, draw, legendArea, paneTextBrush, paneBackBrush);
                    }
                }
                if (bDrawLabels && (indexStartTime < indexEndTime) && 
                    (bars != null) && (valueAxis.LabelType != LabelType.None))
                {
                    valueAxis.DrawLabel(draw, bars.Close(indexStartTime), draw.LabelTextBrush, draw.LabelBackBrush);
                }
                if (bDrawAll || bDrawSelection)
                {
                    Rectangle rcPaint = Rectangle.Intersect(rectangle, rcClipPane);
                    Brush clipBrush = null;
                    ClipState state1 = draw.BeginClip(rcPaint);
                    try
                    {
                        if (bInfo)
                        {
                            if (bDrawAll && (bNoData))
                            {
                                g.FillRectangle(paneBackBrush, rcPaint);
                            }
                        }
                        double openval,
                               closeval;
                        int pos;
                        int nSpacing = overlayArea.SelectionSpacing;
                        Rectangle rcBody = Rectangle.Empty;
                        if (!valueAxis.CanScale)
                        {
                            indexStartTime = indexEndTime;
                        }
                        for (int nIndex = indexStartTime; nIndex < indexEndTime; )
                        {
                            closeval = bars.Close(nIndex);
                            openval = bars.Open(nIndex);
                            if ((valueAxis.OffsetFromValue(out nHor, closeval, axisScale) && 
                                valueAxis.OffsetFromValue(out nHighTop, bars.High(nIndex), axisScale)) && 
                                (valueAxis.OffsetFromValue(out nLowTop, bars.Low(nIndex), axisScale) && 
                                valueAxis.OffsetFromValue(out nCloseTop, openval, axisScale)))
                            {
                                pos = xPosition + nHalfBar;
                                if (bDrawAll)
                                {
                                    candleBottomPosition = xPosition + nBarSize;
                                    candleTopPosition = Math.Max(nCloseTop, nHor);
                                    nOpenBottom = Math.Min(nCloseTop, nHor);
                                    if (hilo)
                                    {
                                        Canvas.FixPen(ref linePen, edge[nIndex], defaultColor);
                                    }
                                    if (nOpenBottom != candleTopPosition)
                                    {
                                        if (!UseDownColor || (openval <= closeval))
                                        {
                                            if (negative)
                                            {
                                                Canvas.FixBrush(ref fillBrush, ref color, open[nIndex], defaultColor);
                                            }
                                            clipBrush = fillBrush;
                                        }
                                        else
                                        {
                                            if (negativeOpen)
                                            {
                                                Canvas.FixBrush(ref negativeFillBrush, ref negativeColor, downcolor[nIndex], defaultColor);
                                            }
                                            clipBrush = negativeFillBrush;
                                        }
                                        rcBody = Rectangle.FromLTRB(xPosition, nOpenBottom, candleBottomPosition, candleTopPosition + 1);
                                        if (bShowFrame)
                                        {
                                            if (negativeEdge)
                                            {
                                                Canvas.FixPen(ref framePen, line[nIndex], defaultColor);
                                            }
                                            Canvas.DrawFilledFrame(g, framePen, clipBrush, rcBody);
                                        }
                                        else
                                        {
                                            g.FillRectangle(clipBrush, rcBody);
                                        }
                                    }
                                    else
                                    {
                                        g.DrawLine(linePen, xPosition, nOpenBottom, candleBottomPosition, nOpenBottom);
                                    }
                                    if (nHighTop < nOpenBottom)
                                    {
                                        g.DrawLine(linePen, pos, nHighTop, pos, nOpenBottom - 1);
                                    }
                                    if (nLowTop > candleTopPosition)
                                    {
                                        g.DrawLine(linePen, pos, candleTopPosition + 1, pos, nLowTop);
                                    }
                                }
                                if (bDrawSelection && ((nIndex % nSpacing) == 0))
                                {
                                    overlayArea.DrawSelectionHandle(draw, pos, nHor);
                                }
                            }
                            nIndex++;
                            lasttimebar = origstarttimebar;
                            origstarttimebar = displayInfo.MapBarToTimeBar(bars, nIndex, lasttimebar);
                            if (origstarttimebar < maxTimeBar)
                            {
                                xPosition -= ((origstarttimebar - lasttimebar) * nTotalBars);
                            }
                            else
                            {
                                nIndex = indexEndTime;
                                break;
                            }
                        }
                        if ((bInfo && this.ShowTicker))
                        {
                            overlayArea.DrawTicker(draw, rectangle);
                        }
                    }
                    finally
                    {
                        draw.EndClip(state1);
                        Canvas.DisposeBrush(ref clipBrush);
                    }
                }
            }
            finally
            {
                #region Variables
                if (bars != null)
                {
                    bars.ExitLock();
                }
                Canvas.DisposeBrush(ref fillBrush);
                Canvas.DisposeBrush(ref negativeFillBrush);
                Canvas.DisposePen(ref framePen);
                Canvas.DisposePen(ref linePen);
                #endregion
            }
        }

        public override HitTestMatch HitTest(IChartDraw draw, Point pt)
        {
            var matched = HitTestMatch.None;
            matched = base.HitTest(draw, pt);
            if ((matched != HitTestMatch.None) && (base.PaneType != ChartPaneType.Box))
            {
                matched = HitTestMatch.None;
                CandlestickOverlayInstance instance = draw.Instance as CandlestickOverlayInstance;

                IBars bars = draw.Bars;
                if (bars != null)
                {
                    try
                    {
                        #region Variables
                        bars.EnterLock();
                        IChartPane pane = draw.Pane;
                        IOverlayArea overlayArea = pane.OverlayArea;
                        Rectangle rectangle = overlayArea.RangeArea;
                        IBarAxis barAxis = pane.GetAxis(base.BarAxisType) as IBarAxis;
                        if (barAxis == null)
                        {
                            return matched;
                        }
                        IValueAxis valueAxis = pane.GetAxis(base.ValueAxisType) as IValueAxis;
                        if (valueAxis == null)
                        {
                            return matched;
                        }
                        int nBarSize = barAxis.BarSize;
                        int nTotalBars = barAxis.TotalBarSize;
                        int xPosition = rectangle.Right - nTotalBars;
                        int nHighTop,
                            nLowTop,
                            nOpenTop;
                        #endregion
                        IDisplayInfo displayInfo = draw.DisplayInfo;

                        int indexStartTime,
                            indexEndTime;
                        int diffNow;
                        int nbottom = draw.MaxBar;
                        int origtimebar = draw.Bar;
                        int nBar = origtimebar;
                        if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref origtimebar, ref nbottom, out indexStartTime, out indexEndTime))
                        {
                            if (origtimebar != nBar)
                            {
                                xPosition -= ((origtimebar - nBar) * nTotalBars);
                            }
                            diffNow = Math.Min(Math.Min(bars.ValueSize(BarValue.Close), bars.ValueSize(BarValue.Open)), Math.Min(bars.ValueSize(BarValue.High), bars.ValueSize(BarValue.Low)));
                            if (indexEndTime > diffNow)
                            {
                                indexEndTime = diffNow;
                            }
                        }
                        if (!valueAxis.CanScale)
                        {
                            indexStartTime = indexEndTime;
                        }
                        int candleBottomPosition = 0;
                        while (indexStartTime < indexEndTime)
                        {
                            candleBottomPosition = xPosition + nBarSize;
                            if ((pt.X >= xPosition) && (pt.X < candleBottomPosition))
                            {
                                break;
                            }
                            indexStartTime++;
                            nBar = origtimebar;
                            origtimebar = displayInfo.MapBarToTimeBar(bars, indexStartTime, nBar);
                            if (origtimebar < nbottom)
                            {
                                xPosition -= ((origtimebar - nBar) * nTotalBars);
                            }
                            else
                            {
                                indexStartTime = indexEndTime;
                                break;
                            }
                        }
                        while (indexStartTime < indexEndTime)
                        {
                            AxisScale axisScale = valueAxis.Scale;
                            int ntop;
                            nHighTop = nLowTop = nOpenTop = 0;
                            if ((!valueAxis.OffsetFromValue(out ntop, bars.Close(indexStartTime), axisScale) || 
                                !valueAxis.OffsetFromValue(out nHighTop, bars.High(indexStartTime), axisScale)) || 
                                ((!valueAxis.OffsetFromValue(out nLowTop, bars.Low(indexStartTime), axisScale) || 
                                !valueAxis.OffsetFromValue(out nOpenTop, bars.Open(indexStartTime), axisScale))))
                            {
                                break;
                            }
                            int nHalfBar = (nBarSize / 2);
                            int nHor = xPosition + nHalfBar;
                            int nBottom = Math.Max(nOpenTop, ntop);
                            int nTop = Math.Min(nOpenTop, ntop);
                            Rectangle rcBody = Rectangle.FromLTRB(xPosition, nTop, candleBottomPosition, nBottom + 1);
                            matched = draw.HitTestRect(pt, rcBody);
                            if (matched == HitTestMatch.None)
                            {
                                matched = draw.HitTestLine(pt, nHor, nHighTop, nHor, nLowTop + 1, 1);
                                if (matched == HitTestMatch.None)
                                {
                                    Rectangle line = Rectangle.FromLTRB(xPosition, nHighTop, candleBottomPosition, nLowTop + 1);
                                    matched = draw.HitTestRect(pt, line);
                                    if (matched != HitTestMatch.None)
                                    {
                                        matched = HitTestMatch.Near;
                                    }
                                }
                            }
                            break;
                        }
                    }
                    finally
                    {
                        bars.ExitLock();
                    }
                }
            }
            return matched;
        }

        [System.ComponentModel.DefaultValue(false)]
        public bool ShowFrame
        {
            get { return ((this.m_style & CandlestickOverlayStyle.ShowFrame) != 0); }
            set { this.SetStyle(CandlestickOverlayStyle.ShowFrame, value); }
        }

        [System.ComponentModel.DefaultValue(true)]
        public bool UseDownColor
        {
            get { return ((this.m_style & CandlestickOverlayStyle.UseDownColor) != 0); }
            set { this.SetStyle(CandlestickOverlayStyle.UseDownColor, value); }
        }

        public override void GetUsage(Usage usage)
        {
            base.GetUsage(usage);
            this.m_pluginList.GetUsage(usage);
        }

        public override ObjectInstanceData CreateData()
        {
            return new CandlestickOverlayInstance(this);
        }

        public override void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, Rectangle rcSquare,
            OverlayInstance instance, int nIndex, int nBar, Color clrDefault, Brush brBack)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        public override bool HasLegendSquare
        {
            get { return false; }
        }

        /// <summary>
        /// <c>CandlestickOverlay</c> implements the get accessor of 
        /// the <c>PluginItem</c> <see langword="property"/> <c>Item</c>.
        /// </summary>
        public override PluginItem Item
        {
            get
            {
                return az;
            }
        }

        /// <summary>
        /// The list of child plugins of this overlay.
        /// </summary>
        /// <exception cref="T:CydaRo.SDK.PSSDKException">When a null PluginList is specified.</exception>
        public PluginList ChildPlugins
        {
            get
            {
                return m_pluginList;
            }
            set
            {
                if (value == null)
                {
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                }
                m_pluginList = value as CandlestickOverlayPluginList;
                m_pluginList.Parent = this;
            }
        }

        public PluginListItem[] ListItems
        {
            get { return CandlestickOverlayPluginList.m_pluginListItems; }
        }

        public override void Clear()
        {
            if (this.m_pluginList == null)
            {
                this.m_pluginList = new CandlestickOverlayPluginList(this);
            }
            base.Clear();
            m_style = DefaultStyle;
            m_pluginList.LoadDefaults();
        }

        public override void Copy(object o, bool bSet, bool bTotal)
        {
            var overlay = o as CandlestickOverlay;
            base.Copy(o, bSet, bTotal);
            this.m_style = overlay.m_style;
            if (bTotal)
            {
                this.ChildPlugins = ((CandlestickOverlayPluginList)overlay.m_pluginList).Clone(bSet, true) as CandlestickOverlayPluginList;
            }
        }

        public override SortValueType SortType
        {
            get
            {
                if (base.PaneType == ChartPaneType.Box)
                {
                    return SortValueType.Numeric;
                }
                return base.SortType;
            }
        }

        public override int TopicId
        {
            get { return 1020; }
        }

        public override int ValuesCount
        {
            get { return m_pluginList.Count; }
        }

        public override void AddLegend(OverlayInstance instance, OverlaySize size, IChartDraw draw)
        {
            ((SymbolOverlayPluginList)m_pluginList).PlotLegend(instance, size, draw);
        }

        public override void UpdateSortValue(IChartDraw draw)
        {
            var instance = draw.Instance as CandlestickOverlayInstance;
            OverlayData overlayData = instance.Data as OverlayData;
            if (overlayData != null)
            {
                overlayData.UpdateDataSortValue(draw);
            }
        }

        [System.ComponentModel.ReadOnly(true)]
        public CandlestickOverlayStyle CandlestickStyle
        {
            get { return m_style; }
            set { m_style = value; }
        }

        [System.ComponentModel.ReadOnly(true)]
        public CandlestickOverlayStyle PrivateStyle
        {
            get { return m_style; }
            set { m_style = value; }
        }

        /// <summary>
        /// Sets or clears the given style flag.
        /// </summary>
        /// <param name="style">The style flag.</param>
        /// <param name="value">if set to <c>true</c> the flag is set, otherwise cleared.</param>
        private void SetStyle(CandlestickOverlayStyle style, bool value)
        {
            if (value)
            {
                this.m_style |= style;
            }
            else
            {
                this.m_style &= ~style;
            }
        }

        public override string GetCaption(OverlayInstance instance, IDisplayInfo displayInfo)
        {
            return this.m_pluginList.GetLegendText(instance, displayInfo);
        }

        public override string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo)
        {
            return this.m_pluginList.GetItemName(instance, displayInfo);
        }

        public override string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo)
        {
            return this.m_pluginList.BuildText(instance, displayInfo);
        }

        public override string GetText()
        {
            return this.m_pluginList.Suffix();
        }

        public override IPluginForm CreateForm()
        {
            switch (base.PaneType)
            {
                case ChartPaneType.Box:
                    return new CydaRo.Client.FEZAV.EditControl(new global::A.CandlestickPropertyForm(m_pluginList));

                case ChartPaneType.Chart:
                    return new global::A.ChartOverlaySettings(new global::A.CandlestickPropertyForm(m_pluginList));

                default:
                    break;
            }
            return null;
        }

        public override bool GetOverlaySize(OverlaySize size, IChartDraw draw)
        {
            bool bUsed = base.GetOverlaySize(size, draw);
            if (bUsed)
            {
                CandlestickOverlayInstance instance = draw.Instance as CandlestickOverlayInstance;
                ChartAxisType aAxis = base.ValueAxisType;
                bool bInfo = base.PaneType == ChartPaneType.Box;
                OverlayRange range = base.RangeType;
                if (range == OverlayRange.Default)
                {
                    IChartPane pane = draw.Pane;
                    range = pane.DefaultRange;
                }
                bool bAddRange;
                switch (range)
                {
                    case OverlayRange.EntireSeries:
                    case OverlayRange.VisibleBars:
                        bAddRange = true;
                        break;
                    default:
                        bAddRange = bInfo && (range == OverlayRange.Default);
                        break;
                }
                if (bAddRange)
                {
                    bool bIncludeHidden = range != OverlayRange.EntireSeries;
                    size.AddDataSourceRange(draw, instance.DataIndex, bIncludeHidden, aAxis);
                }
                OverlayData data = instance.Data as OverlayData;
                if (data != null)
                {
                    OverlayScale scale = size.GetScale(aAxis);
                    data.MaxRange = scale.MaxRange;
                    data.MinRange = scale.MinRange;
                }
            }
            return bUsed;
        }

        public override void ScrollBars(OverlayInstance instance, IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
        {
            m_pluginList.ScrollChartColors(instance, displayInfo, barScroll, nNewBars);
        }

        public override void UpdateBars(OverlayInstance instance, IDisplayInfo displayInfo, int nChangedBars)
        {
            m_pluginList.UpdateChartColors(instance, displayInfo, nChangedBars);
        }
    }
}
