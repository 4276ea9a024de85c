using System;
using System.Drawing;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Plugins
{
    public sealed class OverlayDraw : CellDraw, IChartDraw
    {
        //-====-====-====-====-====-====-====-
        // Fields
        private bool                    m_bDrawLabels;
        private bool                    m_bDrawLegends;
        private IDisplayInfo            m_displayInfo;
        private OverlayInstance         m_instance;
        private int                     m_nBar;
        private int                     m_nMaxBar;
        private IChartPane              m_pane;

        //-====-====-====-====-====-====-====-
        // Operators
        public OverlayDraw()
        { }

        //-====-====-====-====-====-====-
        // Methods
        public void Draw(CydaRo.SDK.Plugins.Overlay overlay)
        {
            if (overlay == null || !overlay.Enabled)
                return;
            OverlayPlugin po = overlay.OverlayPlugin;
            if (po == null)
                return;
            OverlayInstance oi = overlay.Instance;
            if (oi == null)
                return;
            if (oi.InDraw)
            {
                try
                {
                    Instance = oi;
                    po.Draw(this);
                }
                catch
                {
                }
                finally
                {
                    Instance = null;
                }
            }
        }
        public void Draw(OverlayPlugin oPlugin)
        {
            OverlayInstance oi = m_instance;
            OverlayData od = oi.Data as OverlayData;
            if (od == null)
                throw new PSSDKException(PSSDKExceptionCode.NoThreadData);
            IBarAxis ca = m_pane.XAxis as IBarAxis;
            if (ca != null)
            {
                ca.BarPad = oPlugin.BarPad;
                ca.BarScale = oPlugin.BarScale;
            }
            MaxBar = Bar + oPlugin.MaxBars;
            IOverlayArea ds = m_pane.OverlayArea;
            int sn = ds.StackedValues;
            int stackedValueY = ((sn > 0 && ca != null) ? ca.TotalBarSize / sn : 0);
            ds.StackedValueY = stackedValueY;
            Client.Charting.ValueAxis va = m_pane.YAxis as Client.Charting.ValueAxis;
            if (va != null)
            {
                va.UpdateRange(od.MinRange, od.MaxRange);
                va.Update(this);
                va.Draw(m_pane);
            }
        }

        //-====-====-====-====-====-====-
        // Properties
        public Brush BackBrush
        {
            get
            {
                return ActiveBackBrush;
            }
        }
        public Brush ErrorBackBrush
        {
            get
            {
                return ActiveErrorBackBrush;
            }
        }
        public Brush ErrorTextBrush
        {
            get
            {
                return ActiveErrorTextBrush;
            }
        }
        public Brush LabelBackBrush
        {
            get
            {
                return ActiveLabelBackBrush;
            }
        }
        public Brush LabelTextBrush
        {
            get
            {
                return ActiveLabelTextBrush;
            }
        }
        public Brush TextBrush
        {
            get
            {
                return ActiveTextBrush;
            }
        }
        public int Bar
        {
            get
            {
                return m_nBar;
            }
            set
            {
                m_nBar = value;
            }
        }
        public IBars Bars
        {
            get
            {
                int bars = (m_instance != null) ? m_instance.DataIndex : 0;
                return (bars != -1) ? m_displayInfo.Bars(bars) : null;
            }
        }
        public int BarsIndex
        {
            get
            {
                return (m_instance != null) ? m_instance.DataIndex : 0;
            }
        }
        public IDisplayInfo DisplayInfo
        {
            get
            {
                return m_displayInfo;
            }
            set
            {
                m_displayInfo = value;
            }
        }
        public bool DrawLabels
        {
            get
            {
                return m_bDrawLabels;
            }
            set
            {
                m_bDrawLabels = value;
            }
        }
        public bool DrawLegends
        {
            get
            {
                return m_bDrawLegends;
            }
            set
            {
                m_bDrawLegends = value;
            }
        }
        public ISeries GetValues(int nOffset)
        {
            return m_instance.GetValues(m_displayInfo, nOffset);
        }
        public HitTestMatch HitTestLine(Point pt, int nX, int nY, int nX2, int nY2, int nThickness)
        {
            HitTestMatch ecMatch = HitTestMatch.None;
            int nH;
            if (nX > nX2)
            {
                nH = nX;
                nX = nX2;
                nX2 = nH;
                nH = nY;
                nY = nY2;
                nY2 = nH;
            }
            int nT = (nThickness < 1) ? 2 : nThickness + 1;
            if (pt.X + nT >= nX && pt.X - nT <= nX2)
            {
                if (pt.Y + nT >= nY && pt.Y - nT <= nY2 ||
                    pt.Y - nT <= nY && pt.Y + nT >= nY2)
                {
                    if (nX != nX2 && nY != nY2)
                    {
                        float fX = (float)(pt.X - nX) / (nX2 - nX);
                        int nH2 = (nY2 - nY);
                        int fY = nY + (int)(nH2 * fX);
                        if (pt.Y == fY)
                        {
                            ecMatch = HitTestMatch.Exact;
                        }
                        else
                        {
                            nH2 = Math.Abs(nH2 / 2);
                            if (pt.Y >= fY - nH2 && pt.Y <= fY + nH2)
                            {
                                ecMatch = HitTestMatch.Near;
                            }
                        }
                    }
                    else
                    {
                        ecMatch = HitTestMatch.Exact;
                    }
                }
            }
            return ecMatch;
        }
        public HitTestMatch HitTestRect(Point pt, Rectangle rc)
        {
            return rc.Contains(pt) ? HitTestMatch.Exact : HitTestMatch.None;
        }
        public OverlayInstance Instance
        {
            get
            {
                return m_instance;
            }
            set
            {
                m_instance = value;
            }
        }
        public int MaxBar
        {
            get
            {
                return m_nMaxBar;
            }
            set
            {
                m_nMaxBar = value;
            }
        }
        public IChartPane Pane
        {
            get
            {
                return m_pane;
            }
            set
            {
                m_pane = value;
            }
        }
        public Rectangle PaneClip
        {
            get
            {
                if (m_pane != null)
                {
                    Rectangle rc = m_pane.Bounds;
                    Rectangle rc2;
                    Rectangle rcClip = ClipBounds;
                    if (m_pane.PaneType == ChartPaneType.Chart)
                    {
                        rc2 = rc;
                        rc2.Intersect(rcClip);
                    }
                    else
                    {
                        rc2 = rcClip;
                    }
                    if (rc.IntersectsWith(rc2))
                    {
                        return rc2;
                    }
                }
                return Rectangle.Empty;
            }
        }
        public IQuotes Quotes
        {
            get
            {
                int nQuotes = m_instance.DataIndex;
                return (nQuotes != -1) ? m_displayInfo.Quotes(nQuotes) : null;
            }
        }
        public string Ticker
        {
            get
            {
                IProviderChild pc = TickerObject;
                return (pc != null) ? pc.Ticker : string.Empty;
            }
        }
        public IProviderChild TickerObject
        {
            get
            {
                int pc = m_instance.DataIndex;
                if (pc != -1)
                {
                    IBars bars = m_displayInfo.Bars(pc);
                    if (bars != null)
                    {
                        return bars;
                    }
                    IQuotes quotes = m_displayInfo.Quotes(pc);
                    if (quotes != null)
                    {
                        return quotes;
                    }
                }
                return null;
            }
        }

        //-====-====-
        // IChartDraw implementation
        ClipState
        IChartDraw.BeginClip(Rectangle rc)
        {
            return base.BeginClip(rc);
        }

        void
        IChartDraw.EndClip(ClipState cs)
        {
            base.EndClip(cs);
        }

        Color
        IChartDraw.ActiveBackColor
        {
            get
            {
                return base.ActiveBackColor;
            }
        }

        Color
        IChartDraw.ActiveErrorBackColor
        {
            get
            {
                return base.ActiveErrorBackColor;
            }
        }

        Color
        IChartDraw.ActiveLabelBackColor
        {
            get
            {
                return base.ActiveLabelBackColor;
            }
        }

        Color
        IChartDraw.ActiveTextColor
        {
            get
            {
                return base.ActiveTextColor;
            }
        }

        Rectangle
        IChartDraw.ClipBounds
        {
            get
            {
                return base.ClipBounds;
            }
        }

        bool
        IChartDraw.DrawAll
        {
            get
            {
                return base.DrawAll;
            }
            set
            {
                base.DrawAll = value;
            }
        }

        bool
        IChartDraw.DrawSelection
        {
            get
            {
                return base.DrawSelection;
            }
            set
            {
                base.DrawSelection = value;
            }
        }

        Font
        IChartDraw.Font
        {
            get
            {
                return base.Font;
            }
        }

        int
        IChartDraw.FontHeight
        {
            get
            {
                return base.FontHeight;
            }
        }

        Graphics
        IChartDraw.Graphics
        {
            get
            {
                return base.Graphics;
            }
        }

        Brush
        IChartDraw.UpdateBackBrush
        {
            get
            {
                return base.UpdateBackBrush;
            }
        }

        Brush
        IChartDraw.UpdateTextBrush
        {
            get
            {
                return base.UpdateTextBrush;
            }
        }
    }
}
