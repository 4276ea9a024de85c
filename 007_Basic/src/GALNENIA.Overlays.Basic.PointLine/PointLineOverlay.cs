using System;
using System.Drawing;
using System.Runtime.Serialization;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using CydaRo.SDK.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Messages;
using CydaRo.Client.FEZAV;
using A;


namespace GALNENIA.Overlays.Basic.PointLine
{
    [Serializable]
    public sealed class PointLineOverlay : OverlayPlugin, IPointLineOverlay, IPluginListParent
    {
        
        PointLineOverlayPluginList m_pluginList = null;


        #region Construction

        const PointLineStyle StyleDefault = PointLineStyle.None;

        public PointLineOverlay()
        {
        }

        #endregion


        #region Init
        
        private PointLineStyle m_style = StyleDefault;

        public const long sPointLineOverlayPluginBuildNumber = 274435;
        public static readonly PluginItem sItem = new PluginItem
        (
            typeof(PointLineOverlay),
            PluginType.Overlay,
            PluginNames.PointLineOverlay,
            sPointLineOverlayPluginBuildNumber
        );

        #endregion


        #region Drawing
        
        public override void Draw(IChartDraw draw)
        {            
            PointLineOverlayInstance instance = draw.Instance as PointLineOverlayInstance;
            if ((instance == null) || (!instance.InDraw)) return;

            Rectangle rcClip = draw.PaneClip;
            if (rcClip.IsEmpty) return;

            Graphics graph = draw.Graphics;
            IChartPane pane = draw.Pane;
            IOverlayArea oArea = pane.OverlayArea;
            Rectangle rcRange = oArea.RangeArea;

            IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
            if (barAxis == null) return;

            IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
            if (valueAxis == null) return;

            
            bool bShowLine = ShowLine;
            ChartLinePlugin line = Line;
            ChartPointPlugin point = Point;
            PointFill pt = (point != null) ? point.PointFill : PointFill.Solid;

            
            IBars bars = draw.Bars;
            

            ColorSeries fillColors = draw.GetValues(1) as ColorSeries;
            ColorSeries frameColors = draw.GetValues(2) as ColorSeries;
            ColorSeries lineColors = bShowLine ? draw.GetValues(3) as ColorSeries : null;
            DoubleSeries values = draw.GetValues(0) as DoubleSeries;            
            
            
            int nBarsFilled = (bars != null) ? bars.BarsFilled : 0;
            int nSeriesFilled = (values != null) ? values.Filled : 0;

            bool bNoDrawData = ((nBarsFilled == 0) || (nSeriesFilled == 0) || (point == null) ||
                ((pt != PointFill.Framed) && (fillColors == null)) ||
                ((pt != PointFill.Solid) && (frameColors == null)) ||
                (bShowLine && ((lineColors == null) || (line == null))));

            bool bIsTimePane = pane.PaneType == ChartPaneType.Box;

            int nMaxBar;

            if (bNoDrawData)
            {
                lineColors = null;
                nMaxBar = 0;
            }
            else if (bIsTimePane)
            {
                nMaxBar = MaxBars;
            }
            else
            {
                nMaxBar = PSMath.Min(draw.MaxBar + 1, nBarsFilled, nSeriesFilled);
            }
            
            bool bDrawAll = draw.DrawAll;
            bool bDrawLabels = draw.DrawLabels && ShowValueLabels;
            bool bDrawLegends = draw.DrawLegends && ShowInLegend;
            bool bDrawSelection = draw.DrawSelection && instance.Selected;

            int nBarSize = barAxis.BarSize;
            int nTotalBarSize = barAxis.TotalBarSize;
            int nLeft = rcRange.Right - nTotalBarSize;

            int nPointHalfInner = nBarSize / 2;
            int nPointWidth;
            if (bIsTimePane)
            {
                nPointWidth = nBarSize;
                if (nPointWidth == 1) nPointWidth = 2;
            }
            else
            {
                nPointWidth = nBarSize / 2 + 1;
                if (nPointWidth < 5) nPointWidth = 5;
            }

            int nPointHeight = nPointWidth;
            int nY = 0;

            
            Rectangle rcClipPoints = Rectangle.Intersect(oArea.TotalRangeArea, rcClip);
                        
            ChartLineDrawHelper lineData = null;
            PointRenderer pointData = null;

            try
            {
                if (bars != null)
                {
                    bars.EnterLock();
                }

                IDisplayInfo displayInfo = draw.DisplayInfo;
                
                int nStart = draw.Bar;
                int nEnd = nStart + nMaxBar;
                int nTimeEnd, nTimeCurrent, nTimePrev;

                if (bNoDrawData)
                {
                    nTimeEnd = -1;
                    nTimeCurrent = -1;
                    nTimePrev = -1;
                }
                else
                {
                    nTimeCurrent = nStart;
                    nTimeEnd = nEnd;
                    nTimePrev = nTimeCurrent;
                    if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nTimeCurrent,
                       ref nTimeEnd, out nStart, out nEnd) && (nTimeCurrent != nTimePrev))
                    {
                        nLeft -= (nTimeCurrent - nTimePrev) * nTotalBarSize;
                    }

                    if (nEnd > nSeriesFilled)
                    {
                        nEnd = nSeriesFilled;
                    }
                }

                Brush brBack = draw.BackBrush;
                Brush brLabelBack;
                Brush brText = draw.TextBrush;

                bool bFillVar = false;
                bool bFrameVar = false;
                Color clr;
                Color clrError = draw.ActiveErrorBackColor;                
                
                pointData = new PointRenderer();

                if (bNoDrawData)
                {
                    if (bIsTimePane)
                    {
                        brBack = draw.ErrorBackBrush;
                    }

                    pointData.FillColor = Color.Empty;
                    pointData.FrameColor = Color.Empty;
                }
                else
                {
                    pointData.Fill = pt;
                    pointData.Type = point.PointType;

                    if (pt != PointFill.Framed)
                    {
                        clr = PrepColor(fillColors, ref nEnd, out bFillVar, clrError);
                        pointData.FixFillColor(clr, clrError);
                    }

                    if (pt != PointFill.Solid)
                    {
                        clr = PrepColor(frameColors, ref nEnd, out bFrameVar, clrError);
                        pointData.FixFrameColor(clr, clrError);
                    }
                }



                if (bShowLine && (!bNoDrawData))
                {
                    lineData = new ChartLineDrawHelper(line);
                    lineData.BarPad = nBarSize;
                    lineData.DrawLine = bDrawAll;
                    lineData.LineOffset = 0;
                    lineData.MarkerInterval = 0;
                    lineData.BarWidth = nTotalBarSize;
                    lineData.Stepped = UseStep;                    

                    lineData.AddSeries(draw, lineColors, nStart, ref nEnd);
                }

                if (bDrawLegends)
                {
                    ILegendArea legend = pane.LegendArea;
                    if ((legend != null) && legend.Show)
                    {
                        string strLegend = GetLegend(instance, displayInfo);

                        if (!string.IsNullOrEmpty(strLegend))
                        {
                            legend.DrawLegend(draw, strLegend, brText, brBack, 1, 0, nStart);
                        }
                    }
                }


                if (bDrawLabels && (nStart < nEnd) && (values != null) && (valueAxis.LabelType != LabelType.None))
                {
                    brLabelBack = pointData.Brush;

                    if (brLabelBack == null)
                    {
                        if (lineData != null)
                        {
                            brLabelBack = lineData.Brush;
                        }

                        if (brLabelBack == null)
                        {
                            brLabelBack = draw.LabelBackBrush;
                        }
                    }
                    
                    valueAxis.DrawLabel(draw, values[nStart], draw.LabelTextBrush, brLabelBack);
                }



                if (bDrawAll || bDrawSelection)
                {
                    ClipState cs = draw.BeginClip(rcClipPoints);

                    try
                    {
                        if (bIsTimePane)
                        {
                            if (bDrawAll && bNoDrawData)
                            {
                                graph.FillRectangle(brBack, rcClipPoints);
                            }                            
                        }

                        
                        
                        AxisScale scale = valueAxis.Scale;
                        int nAreaVal;
                        int nSelectionSpacing = oArea.SelectionSpacing;
                        Point pos = new Point(0, nY + nPointHeight / 2);                        

                        

                        if (!valueAxis.CanScale)
                        {
                            nStart = nEnd;
                        }


                        if (lineData != null)
                        {
                            lineData.Draw(draw, bars, valueAxis, values,
                                lineColors, nLeft, nStart, nEnd, nTimeCurrent, nTimeEnd);
                        }


                        while (nStart < nEnd)
                        {
                            if (valueAxis.OffsetFromValue(out nAreaVal, values[nStart], scale))
                            {
                                pos.X = nLeft + nPointHalfInner;
                                pos.Y = nAreaVal;

                                if (bDrawAll)
                                {
                                    if (bFillVar)
                                    {
                                        pointData.FixFillColor(fillColors[nStart], clrError);
                                    }

                                    if (bFrameVar)
                                    {
                                        pointData.FixFrameColor(frameColors[nStart], clrError);
                                    }

                                    pointData.DrawPoint(graph, pos, nPointWidth, nPointHeight);
                                }
                                
                                if (bDrawSelection && ((nStart % nSelectionSpacing) == 0))
                                {
                                    oArea.DrawSelectionHandle(draw, pos.X, pos.Y);
                                }
                            }

                            nStart++;
                            nTimePrev = nTimeCurrent;
                            nTimeCurrent = displayInfo.MapBarToTimeBar(bars, nStart, nTimePrev);

                            if (nTimeCurrent < nTimeEnd)
                            {
                                nLeft -= (nTimeCurrent - nTimePrev) * nTotalBarSize;
                                continue;
                            }
                            else
                            {
                                nStart = nEnd;
                                break;
                            }
                        }                        

                        if (bIsTimePane && ShowTicker)
                        {
                            oArea.DrawTicker(draw, rcRange);
                        }
                    }
                    finally
                    {
                        draw.EndClip(cs);
                    }
                }
            }
            finally
            {
                if (bars != null)
                {
                    bars.ExitLock();
                }

                if (lineData != null)
                {
                    lineData.Dispose();
                    lineData = null;
                }

                if (pointData != null)
                {
                    pointData.Dispose();
                    pointData = null;
                }
            }
        }

        #endregion


        #region Hit Test
        
        public override HitTestMatch HitTest(IChartDraw draw, Point pt)
        {
            HitTestMatch match = HitTestMatch.None;
            match = base.HitTest(draw, pt);

            if ((match != HitTestMatch.None) && (PaneType != ChartPaneType.Box))
            {
                match = HitTestMatch.None;
                PointLineOverlayInstance instance = draw.Instance as PointLineOverlayInstance;
                IBars bars = draw.Bars;                

                DoubleSeries values = draw.GetValues(0) as DoubleSeries;                
                
                int nBarsFilled = (bars != null) ? bars.BarsFilled : 0;
                int nSeriesFilled = (values != null) ? values.Filled : 0;

                if ((nBarsFilled != 0) && (nSeriesFilled != 0))
                {
                    try
                    {
                        bars.EnterLock();

                        IChartPane pane = draw.Pane;
                        IOverlayArea oArea = pane.OverlayArea;
                        Rectangle rcRange = oArea.RangeArea;

                        IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
                        if (barAxis == null) return match;
                        IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
                        if (valueAxis == null) return match;



                        int nBarSize = barAxis.BarSize;
                        int nTotalBarSize = barAxis.TotalBarSize;
                        int nLeft = rcRange.Right - nTotalBarSize;
                        
                        IDisplayInfo displayInfo = draw.DisplayInfo;
                        int nStart, nEnd;
                        int nCurrentBar = draw.MaxBar;
                        int nFirstBar = draw.Bar;

                        int nCurrentFirst = nFirstBar;


                        if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex,
                           ref nCurrentFirst, ref nCurrentBar, out nStart, out nEnd))
                        {
                            if (nCurrentFirst != nFirstBar)
                            {
                                nLeft -= (nCurrentFirst - nFirstBar) * nTotalBarSize;
                            }

                            if (nEnd > nSeriesFilled)
                            {
                                nEnd = nSeriesFilled;
                            }
                        }



                        if (valueAxis.CanScale == false)
                        {
                            nStart = nEnd;
                        }

                        int nRight = 0;

                        while (nStart < nEnd)
                        {
                            nRight = nLeft + nBarSize;

                            // Time to break.
                            if ((pt.X >= nLeft) && (pt.X < nRight)) break;

                            nStart++;
                            nFirstBar = nCurrentFirst;
                            nCurrentFirst = displayInfo.MapBarToTimeBar(bars, nStart, nFirstBar);

                            if (nCurrentFirst < nCurrentBar)
                            {
                                nLeft -= (nCurrentFirst - nFirstBar) * nTotalBarSize;
                                continue;
                            }
                            else
                            {
                                nStart = nEnd;
                                break;
                            }
                        }

                        if (nStart < nEnd) 
                        {                            
                            bool bShowLine = ShowLine;
                            bool bUseStep = UseStep;

                            if (bShowLine)
                            {
                                ChartLinePlugin line = Line;

                                match = ChartLineDrawHelper.HitTest(draw, pt,
                                    barAxis, valueAxis, values, nStart, nEnd,
                                    nLeft, (int)line.Thickness, bUseStep);

                                if (match != HitTestMatch.None) return match;
                            }

                            
                            int nPointHalf = nBarSize / 2 + 1;
                            if (nPointHalf < 5) nPointHalf = 5;

                            int nPointWidth = nPointHalf;
                            int nPointHeight = nPointWidth;
                            int nPointHalfWidth = nPointWidth / 2;
                            int nPointHalfHeight = nPointHeight / 2;

                            int nValue;
                            AxisScale valueScale = valueAxis.Scale;


                            while (nStart < nEnd)
                            {
                                if (!valueAxis.OffsetFromValue(out nValue,
                                   values[nStart], valueScale)) break;

                                int nMiddle = nLeft + (nBarSize / 2);
                                Rectangle rcClient = new Rectangle(nMiddle - nPointHalfHeight,
                                    nValue - nPointHalfWidth, nPointWidth, nPointHeight);
                                match = draw.HitTestRect(pt, rcClient);

                                if (match != HitTestMatch.None) break;
                                break;
                            }
                        }
                    }
                    finally
                    {
                        bars.ExitLock();
                    }
                }
            }

            return match;
        }

        #endregion

        #region Serialisation

        protected override void _OnDeserialized(StreamingContext context)
        {
            base._OnDeserialized(context);

            if (m_pluginList == null)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        public override void GetUsage(Usage usage)
        {
            base.GetUsage(usage);
            m_pluginList.GetUsage(usage);
        }

        #endregion
        
        #region IOverlay Members
        
        public override ObjectInstanceData CreateData()
        {
            return new PointLineOverlayInstance(this);
        }
        
        public override void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, 
            Rectangle rcSquare, OverlayInstance instance, int nIndex, int nBar,
            Color clrDefault, Brush brBack)
        {
            if (nIndex == 0)
            {
                LineRenderer lineData = null;
                PointRenderer pointData = null;

                try
                {
                    pointData = new PointRenderer();
                    ChartPointPlugin point = Point;

                    PointFill pt = point.PointFill;
                    pointData.Fill = pt;
                    pointData.Type = point.PointType;

                    if (pt != PointFill.Framed)
                    {
                        pointData.FixFillColor(instance.GetColorValue(displayInfo,
                            1, nBar), clrDefault);
                    }

                    if (pt != PointFill.Solid)
                    {
                        pointData.FixFrameColor(instance.GetColorValue(displayInfo,
                            2, nBar), clrDefault);
                    }

                    int nHeight = rcSquare.Height;
                    int nWidth = rcSquare.Width;
                    Point pos = new Point(rcSquare.Left + nWidth / 2, rcSquare.Top + nHeight / 2);

                    int nSize = Math.Min(nWidth - 4, nHeight);


                    // Always fill back for square.
                    g.FillRectangle(brBack, rcSquare);

                    if (ShowLine)
                    {
                        ChartLinePlugin line = Line;

                        lineData = new LineRenderer();
                        lineData.FixColor(instance.GetColorValue(displayInfo,
                            3, nBar), clrDefault);
                        lineData.DashStyle = line.DashStyle;
                        lineData.Thickness = line.Thickness;
                        lineData.DrawLine(g, rcSquare.Left, pos.Y, rcSquare.Right, pos.Y);
                    }

                    pointData.DrawPoint(g, pos, nSize, nSize);
                }
                catch
                {
                    Canvas.FillRectangle(g, clrDefault, rcSquare);
                }
                finally
                {
                    if (lineData != null)
                    {
                        lineData.Dispose();
                        lineData = null;
                    }

                    if (pointData != null)
                    {
                        pointData.Dispose();
                        pointData = null;
                    }
                }
            }
            else
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidIndex);
            }
        }
        
        #endregion

        #region IPluginParent Members

        public override PluginItem Item
        {
            get
            {
                return sItem;
            }
        }
        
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

                m_pluginList = value as PointLineOverlayPluginList;
                m_pluginList.Parent = this;
                m_pluginList.LockChildPlugins();
            }
        }

        public PluginListItem[] ListItems
        {
            get
            {
                return PointLineOverlayPluginList.sListItems;
            }
        }

        #endregion

        #region Public Properties

        [Browsable(false), XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ChartLinePlugin Line
        {
            get 
            { 
                return GetPlugin(2) as ChartLinePlugin;
            }
            set 
            { 
                SetPlugin(2, value);
            }
        }

        [Browsable(false), XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ChartPointPlugin Point
        {
            get 
            { 
                return GetPlugin(1) as ChartPointPlugin;
            }
            set 
            { 
                SetPlugin(1, value);
            }
        }

        [DefaultValue(StyleDefault != PointLineStyle.None)]
        public bool ShowLine
        {
            get
            {
                return (m_style & PointLineStyle.ShowLine) != 0;
            }
            set
            {
                Style(PointLineStyle.ShowLine, value);
            }
        }

        [Browsable(false), XmlIgnore]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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

        [DefaultValue(StyleDefault != PointLineStyle.None)]
        public bool UseStep
        {
            get
            {
                return (m_style & PointLineStyle.UseStep) != 0;
            }
            set
            {
                Style(PointLineStyle.UseStep, value);
            }
        }

        #endregion

        #region ICloneable Members

        public override void Clear()
        {          
            if (m_pluginList == null)
            {
                m_pluginList = new PointLineOverlayPluginList(this);
            }

            base.Clear();

            m_style = StyleDefault;
            m_pluginList.UnlockChildPlugins();
        }
        
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            PointLineOverlay rule = o as PointLineOverlay;
            base.Copy(o, bSet, bTotal);

            m_style = rule.m_style;

            if (bTotal)
            {
                ChildPlugins = rule.m_pluginList.Clone(bSet, true) as PointLineOverlayPluginList;
            }
        }
        #endregion

        #region Messages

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

        public override int TopicId
        {
            get
            {
                return 1055;
            }
        }

        public override int ValuesCount
        {
            get 
            { 
                return 4; 
            }
        }

        public override void UpdateSortValue(IChartDraw draw)
        {
            PointLineOverlayInstance instance = draw.Instance as PointLineOverlayInstance;
            OverlayData data = instance.Data as OverlayData;

            if (data != null)
            {
                data.UpdateValueSortValue(draw, 0);
            }
        }

        private void Style(PointLineStyle style, bool bAdd)
        {
            if (bAdd)
            {
                m_style |= style;
            }
            else
            {
                m_style &= ~style;
            }
        }

        #endregion

        #region Interface

        public override string GetExtendedText(OverlayInstance instance,
            IDisplayInfo displayInfo)
        {
            return m_pluginList.GetExtendedText(instance, displayInfo);
        }

        public override string GetLegend(OverlayInstance instance,
            IDisplayInfo displayInfo)
        {
            return m_pluginList.GetLegend(instance, displayInfo);
        }

        public override string GetText()
        {
            return m_pluginList.GetText();
        }
        #endregion

        #region IOverlay Members

        public override IPluginForm CreateForm()
        {
            switch (PaneType)
            {
                case ChartPaneType.Box:
                    return new EditControl(new PointLinePropertyForm(m_pluginList));

                case ChartPaneType.Chart:
                    return new ChartOverlaySettings(new PointLinePropertyForm(m_pluginList));

                default:
                    return null;
            }
        }

        public override bool GetOverlaySize(OverlaySize size, IChartDraw draw)
        {
            bool bRes = base.GetOverlaySize(size, draw);

            if (bRes)
            {
                PointLineOverlayInstance instance = draw.Instance as PointLineOverlayInstance;

                ChartAxisType eType = ValueAxisType;
                bool bIsTime = PaneType == ChartPaneType.Box;

                OverlayRange eRange = RangeType;

                if (eRange == OverlayRange.Default)
                {
                    IChartPane pane = draw.Pane;
                    eRange = pane.DefaultRange;
                }

                if (eRange == OverlayRange.EntireSeries ||
                    eRange == OverlayRange.VisibleBars ||
                    (bIsTime && eRange == OverlayRange.Default))
                {
                    bool bVisibleOnly = (eRange != OverlayRange.EntireSeries);

                    size.AddValuesRange(draw, instance.DataIndex, instance.ValuesIndex, 
                        bVisibleOnly, eType);
                }

                if (!bIsTime)
                {
                    size.AddBottomHalfValues(1);
                    size.AddTopHalfValues(1);
                }
                else
                {
                    OverlayData data = instance.Data as OverlayData;
                    if (data != null)
                    {
                        OverlayScale scale = size.GetScale(eType);
                        data.MaxRange = scale.MaxRange;
                        data.MinRange = scale.MinRange;
                    }
                }
            }

            return bRes;
        }

        public override void ScrollBars(OverlayInstance instance,
            IDisplayInfo displayInfo, BarScroll barScroll, int nNewBars)
        {
            m_pluginList.ScrollBars(instance, displayInfo, barScroll, nNewBars);
        }
        
        public override void UpdateBars(OverlayInstance instance,
            IDisplayInfo displayInfo, int nChangedBars)
        {
            m_pluginList.UpdateBars(instance, displayInfo, nChangedBars);
        }
        #endregion
    }
}
