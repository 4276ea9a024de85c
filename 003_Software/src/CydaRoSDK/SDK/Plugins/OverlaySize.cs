using System;
using System.Diagnostics;
using System.Drawing;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;

#pragma warning disable CS1591

namespace CydaRo.SDK.Plugins
{
    /// <summary>
    /// Data structure used to determine the overlay layout. It collects the
    /// value ranges of the axes, the stacked and half values and the legend size.
    /// </summary>
    public sealed class OverlaySize
    {
        private OverlayScale     BaseX  = new OverlayScale();   // base axis
        private OverlayScale     BaseX2 = new OverlayScale();   // 2nd base axis
        private OverlayScale     BaseY  = new OverlayScale();   // left axis
        private OverlayScale     BaseY2 = new OverlayScale();   // right axis
        private int              m_nBar;             // bar number of this plugin
        private int              m_nBottomHalfValues;// bottom half values
        private Rectangle        m_nLegend;          // legend rectangle
        private int              m_nLegendHeight;    // legend height
        private int              m_nPane;            // the plugin's pane (chart or box)
        private int              m_nStackedValues;   // stacked values
        private int              m_nTopHalfValues;   // top half values
        private int              m_nTotalHeight;     // total graph height
        private int              m_nTotalWidth;      // total graph width
        private int              m_nVisibleBars;     // total visible bars

        public OverlaySize()
        {
            Clear();
        }

        public OverlaySize(int nBar, int nVisibleBars, int nTotalWidth, int nTotalHeight)
        {
            Init(nBar, nVisibleBars, nTotalWidth, nTotalHeight);
        }

        public void Add(OverlaySize other)
        {
            if (m_nBottomHalfValues < other.m_nBottomHalfValues)
                m_nBottomHalfValues = other.m_nBottomHalfValues;

            if (m_nTopHalfValues < other.m_nTopHalfValues)
                m_nTopHalfValues = other.m_nTopHalfValues;

            m_nStackedValues += other.m_nStackedValues;

            BaseX.Add(other.BaseX);
            BaseX2.Add(other.BaseX2);
            BaseY.Add(other.BaseY);
            BaseY2.Add(other.BaseY2);

            m_nLegendHeight = other.m_nLegendHeight;
            m_nLegend = other.m_nLegend;
        }

        /// <summary>
        /// Add bottom half values. The largest number of values
        /// added is kept.
        /// </summary>
        public void AddBottomHalfValues(int nValues)
        {
            if (m_nBottomHalfValues < nValues)
                m_nBottomHalfValues = nValues;
        }

        public void AddDataSourceRange(IChartDraw draw, int nDataIndex, bool bVisibleBars, ChartAxisType axisType)
        {
            IDisplayInfo displayInfo = draw.DisplayInfo;

            IBars bars = displayInfo.Bars(nDataIndex);

            if (bars != null)
            {
                try
                {
                    bars.EnterLock();
                    int nStart  = -1;
                    int nFirst  = 0;

                    if (bVisibleBars)
                    {
                        int nLoTime = m_nBar + m_nVisibleBars;
                        int nHiTime = m_nBar;

                        if (!displayInfo.MapTimeBarRangeToBars(nDataIndex, ref nHiTime, ref nLoTime, out int nFirstIndex, out int nLastIndex))
                            return;

                        nFirst = nFirstIndex;
                        nStart = nLastIndex - nFirstIndex;
                    }

                    if (GetBarsRange(bars, nFirst, nStart, out double dMin, out double dMax))
                    {
                        OverlayScale scale = GetScale(axisType);
                        scale.AddRange(dMin, dMax);
                    }
                }
                finally
                {
                    bars.ExitLock();
                }
            }
        }

        public void AddLegend(IChartDraw draw, string sLegend, bool bColor, int nLabelGap)
        {
            Graphics g = draw.Graphics;

            IChartPane pane  = draw.Pane;

            ILegendArea area = pane.LegendArea;

            if (area == null || !area.Show)
                return;

            area.SizeLegend(draw, sLegend, bColor, ref m_nLegend, ref m_nLegendHeight, nLabelGap);
        }

        /// <summary>
        /// Add stacked values, which are values that are stacked on top of
        /// another overlay.
        /// </summary>
        public void AddStackedValues(int nValues)
        {
            m_nStackedValues += nValues;
        }

        /// <summary>
        /// Add top half values. The largest number of values
        /// added is kept.
        /// </summary>
        public void AddTopHalfValues(int nValues)
        {
            if (m_nTopHalfValues < nValues)
                m_nTopHalfValues = nValues;
        }

        public void AddValuesRange(IChartDraw draw, int nDataIndex, int nValueIndex, bool bVisibleBars, ChartAxisType axisType)
        {
            IDisplayInfo displayInfo = draw.DisplayInfo;

            if (!(displayInfo.Values(nValueIndex) is DoubleSeries listNumber))
                return;

            int     nStart = -1;
            int     nFirst = 0;

            if (bVisibleBars)
            {
                IBars bars = displayInfo.Bars(nDataIndex);

                if (bars != null)
                {
                    bool bMapped = true;

                    try
                    {
                        bars.EnterLock();
                        int nLoTime = m_nBar + m_nVisibleBars;
                        int nHiTime = m_nBar;

                        if (displayInfo.MapTimeBarRangeToBars(nDataIndex, ref nHiTime, ref nLoTime, out int nFirstIndex, out int nLastIndex))
                        {
                            nFirst = nFirstIndex;
                            nStart = nLastIndex - nFirstIndex;
                        }
                        else
                        {
                            bMapped = false;
                        }
                    }
                    finally
                    {
                        bars.ExitLock();
                    }

                    if (!bMapped)
                        return;
                }
            }

            if (GetValuesRange(listNumber, nFirst, nStart, out double dMin, out double dMax))
            {
                OverlayScale scale = GetScale(axisType);
                scale.AddRange(dMin, dMax);
            }
        }

        public void Clear()
        {
            m_nBar                  = 0;
            m_nBottomHalfValues     = 0;
            m_nLegend               = Rectangle.Empty;
            m_nLegendHeight         = 0;
            m_nPane                 = 0;
            m_nStackedValues        = 0;
            m_nTopHalfValues        = 0;
            m_nTotalHeight          = 0;
            m_nTotalWidth           = 0;
            m_nVisibleBars          = 0;

            BaseX.Clear();
            BaseX2.Clear();
            BaseY.Clear();
            BaseY2.Clear();
        }

        public void Clear(OverlaySize other)
        {
            m_nBar                  = other.m_nBar;
            m_nBottomHalfValues     = other.m_nBottomHalfValues;
            m_nLegendHeight         = other.m_nLegendHeight;
            m_nLegend               = other.m_nLegend;
            m_nPane                 = other.m_nPane;
            m_nStackedValues        = other.m_nStackedValues;
            m_nTopHalfValues        = other.m_nTopHalfValues;
            m_nTotalHeight          = other.m_nTotalHeight;
            m_nTotalWidth           = other.m_nTotalWidth;
            m_nVisibleBars          = other.m_nVisibleBars;
            m_nLegend.Width         = m_nTotalWidth - 4;

            BaseX.Clear(other.BaseX);
            BaseX2.Clear(other.BaseX2);
            BaseY.Clear(other.BaseY);
            BaseY2.Clear(other.BaseY2);
        }

        public void Init(int nBar, int nVisibleBars, int nTotalWidth, int nTotalHeight)
        {
            Clear();

            m_nBar                  = nBar;
            m_nPane                 = -1;
            m_nTotalHeight          = nTotalHeight;
            m_nTotalWidth           = nTotalWidth;
            m_nVisibleBars          = nVisibleBars;
            m_nLegendHeight           = 2;

            int nLegendWidth = Math.Max(0, m_nTotalWidth - 4);
            m_nLegend = new Rectangle(2, 1, nLegendWidth, 0);
        }

        [System.ComponentModel.DefaultValue(0)]
        public int Bar
        {
            get { return m_nBar; }
            set { m_nBar = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        public int BottomHalfValues
        {
            get { return m_nBottomHalfValues; }
            set { m_nBottomHalfValues = value; }
        }

        [System.ComponentModel.DefaultValue(typeof(Rectangle), "0,0,0,0")]
        public Rectangle Legend
        {
            get { return m_nLegend; }
            set { m_nLegend = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        public int Pane
        {
            get { return m_nPane; }
            set { m_nPane = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        public int StackedValues
        {
            get { return m_nStackedValues; }
            set { m_nStackedValues = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        public int TopHalfValues
        {
            get { return m_nTopHalfValues; }
            set { m_nTopHalfValues = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        public int TotalHeight
        {
            get { return m_nTotalHeight; }
            set { m_nTotalHeight = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        public int TotalWidth
        {
            get { return m_nTotalWidth; }
            set { m_nTotalWidth = value; }
        }

        [System.ComponentModel.DefaultValue(0)]
        public int VisibleBars
        {
            get { return m_nVisibleBars; }
            set { m_nVisibleBars = value; }
        }

        public bool GetBarsRange(IBars bars, int nStart, int nBars, out double dMinRange, out double dMaxRange)
        {
            bool bSuccess = false;

            try
            {
                bars.EnterLock();

                int nHighSize = bars.ValueSize(BarValue.High);
                int nLowSize  = bars.ValueSize(BarValue.Low);

                if (nHighSize > nStart && nLowSize > nStart)
                {
                    dMaxRange = bars.High(nStart);
                    dMinRange = bars.Low(nStart);
                }
                else
                {
                    dMinRange = dMaxRange = double.NaN;
                    return false;
                }

                double     dValue;

                int nIndex = nStart;

                int nEnd;

                if (nBars >= 0)
                {
                    nEnd = nStart + nBars;

                    if (nEnd > nHighSize)
                        nEnd = nHighSize;
                }
                else
                {
                    nEnd = nHighSize;
                }

                while (nIndex < nEnd)
                {
                    dValue = bars.High(nIndex);

                    if (!double.IsNaN(dValue))
                    {
                        if (double.IsNaN(dMaxRange) || dMaxRange < dValue)
                        {
                            dMaxRange = dValue;
                        }
                    }

                    nIndex++;
                }

                nIndex = nStart;

                if (nBars >= 0)
                {
                    nEnd = nStart + nBars;

                    if (nEnd > nLowSize)
                        nEnd = nLowSize;
                }
                else
                {
                    nEnd = nLowSize;
                }

                while (nIndex < nEnd)
                {
                    dValue = bars.Low(nIndex);

                    if (!double.IsNaN(dValue))
                    {
                        if (double.IsNaN(dMinRange) || dMinRange > dValue)
                        {
                            dMinRange = dValue;
                        }
                    }

                    nIndex++;
                }

                bSuccess = true;
            }
            finally
            {
                bars.ExitLock();
            }

            return bSuccess;
        }

        public bool GetOverlaySize(OverlayPlugin overlay, IChartDraw draw)
        {
            if (overlay.Hidden)
                return false;

            OverlayInstance  instance   =  draw.Instance;
            ChartPaneType    paneType   =  overlay.PaneType;
            OverlayScale     rangeScale =  overlay.Scale;
            ChartAxisType    axisType   =  overlay.ValueAxisType;
            OverlayScale     axisRange  =  GetScale(axisType);

            if (overlay.RangeType == OverlayRange.Fixed)
                axisRange.UpdateRange(rangeScale.MinRange, rangeScale.MaxRange);

            bool fixedHeight    = axisRange.FixedHeight;
            int  height         = axisRange.Pixels;

            switch (overlay.HeightType)
            {
                case RangeScale.Default:
                    if (paneType == ChartPaneType.Box)
                    {
                        int fontHeight = (int) (draw.FontHeight * overlay.DefaultFontScale);

                        if (height == -1 || height < fontHeight)
                            height = fontHeight;
                    }
                    break;

                case RangeScale.FontScale:
                    height                  = (int) (draw.FontHeight * overlay.ActiveFontScale);
                    axisRange.FixedHeight   = true;
                    break;

                case RangeScale.Pixels:
                    height                  = rangeScale.Pixels;
                    axisRange.FixedHeight   = true;
                    break;

                default:
                    Debug.Assert(false);
                    throw new PSSDKException(PSSDKExceptionCode.InvalidType);
            }

            if (overlay.MaxPixels)
            {
                axisRange.MaxPixels = rangeScale.MaxPixels;
                int maxHeight = axisRange.SafeMaxPixels;

                if (height != -1 && height > maxHeight)
                    height = maxHeight;
            }

            if (overlay.MinPixels)
            {
                axisRange.MinPixels = rangeScale.MinPixels;
                int minHeight       = axisRange.SafeMinPixels;

                if (height != -1 && height < minHeight)
                    height = minHeight;
            }

            axisRange.Pixels = height;

            if (paneType == ChartPaneType.Chart && overlay.ShowInLegend)
                overlay.AddLegend(instance, this, draw);

            AxisScale scale = rangeScale.Axis;

            if (axisRange.Axis == AxisScale.MaxType && scale != AxisScale.MaxType && scale != AxisScale.NotSet)
                axisRange.Axis = scale;

            return true;
        }

        public OverlayScale GetScale(ChartAxisType axisType)
        {
            switch (axisType)
            {
                case ChartAxisType.X:
                    return BaseX;

                case ChartAxisType.X2:
                    return BaseX2;

                case ChartAxisType.Y:
                    return BaseY;

                case ChartAxisType.Y2:
                    return BaseY2;

                case ChartAxisType.None:
                    return null;

                default:
                    Debug.Assert(false);
                    throw new PSSDKException(PSSDKExceptionCode.InvalidType);
            }
        }

        public bool GetValuesRange(DoubleSeries values, int nStart, int nBars, out double dMinRange, out double dMaxRange)
        {
            int  nSize = values.Length;

            if (nSize > nStart)
            {
                dMinRange = dMaxRange = values[nStart];
            }
            else
            {
                dMinRange = dMaxRange = double.NaN;
                return false;
            }

            double     dValue;
            int        nIndex = nStart + 1;

            int nEnd;

            if (nBars >= 0)
            {
                nEnd = nStart + nBars;

                if (nEnd > nSize)
                    nEnd = nSize;
            }
            else
            {
                nEnd = nSize;
            }

            while (nIndex < nEnd)
            {
                dValue = values[nIndex];

                if (!double.IsNaN(dValue))
                {
                    if (double.IsNaN(dMaxRange) || dMaxRange < dValue)
                    {
                        dMaxRange = dValue;
                    }

                    if (double.IsNaN(dMinRange) || dMinRange > dValue)
                    {
                        dMinRange = dValue;
                    }
                }

                nIndex++;
            }

            return true;
        }
    }
}
