namespace CydaRo.Client.Charting
{
    using CydaRo.SDK;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    public class TimeBarAxis : BarAxis, ITimeBarAxis, IBarAxis, IChartAxis, IChartArea
    {
        private static readonly string dateFormat = global::A.DK.A(9226);

        private static readonly string hFormat = global::A.DK.A(9247);

        private static readonly string hDateFormat = global::A.DK.A(9256);

        private static readonly string hmFormat = global::A.DK.A(9277);

        private int maxLabelWidth;

        public TimeBarAxis()
        { }

        public override void Draw(IChartDraw draw)
        {
            try
            {
                if (!this.CanDraw(draw))
                {
                    return;
                }
                TimeBarAxisStyle style = this.Style as TimeBarAxisStyle;
                AxisStyle[] barStyles = style.BarStyles;
                if (barStyles != null)
                {
                    Graphics graphics = draw.Graphics;
                    IDisplayInfo displayInfo = draw.DisplayInfo;
                    IChartPane pane = draw.Pane;
                    IOverlayArea overlayArea = pane.OverlayArea;
                    Rectangle rangeArea = overlayArea.RangeArea;
                    Rectangle bounds = this.Bounds;
                    Rectangle rectangle5 = this.Bounds2;
                    Rectangle paneClip = draw.PaneClip;
                    bool flag = this.Show && bounds.IntersectsWith(paneClip);
                    bool flag2 = this.Show2 && rectangle5.IntersectsWith(paneClip);
                    Brush backBrush = style.BackBrush;
                    Brush textBrush = style.TextBrush;
                    bool flag3 = style.Dimension == AxisDimension.Bottom;
                    LineRenderer line = style.Line;
                    int num2;
                    int num3;
                    int num4;
                    int num5;
                    bool flag4 = this.GetXY(draw, out num2, out num3, out num4, out num5);
                    int val = draw.Bar;
                    int num7 = barStyles.Length;
                    Font font = style.Font;
                    int barsIndex = draw.BarsIndex;
                    int totalBarSize = this.TotalBarSize;
                    int num10 = (rangeArea.Right - totalBarSize) + (this.BarSize / 2);
                    string s = string.Empty;
                    AxisStyle none = AxisStyle.None;
                    while (val < num7)
                    {
                        DateTime when = displayInfo.MappedTime(barsIndex, val);
                        none = barStyles[val];
                        if ((none & (AxisStyle.Dated | AxisStyle.Detailed)) != AxisStyle.None)
                        {
                            s = string.Empty;
                            bool flag5 = (none & AxisStyle.Labeled) != AxisStyle.None;
                            bool flag6 = (none & AxisStyle.Detailed) != AxisStyle.None;
                            bool flag7 = (none & AxisStyle.Dated) != AxisStyle.None;
                            if (flag5 && (flag6 || flag7))
                            {
                                switch ((none & (AxisStyle.Month | AxisStyle.Day | AxisStyle.Hour | AxisStyle.Minute | AxisStyle.Quarter)))
                                {
                                    case AxisStyle.Hour:
                                    case AxisStyle.Minute:
                                        if (flag6)
                                        {
                                            s = CydaRo.SDK.PSDateTime.FormatCustom(hDateFormat, when);
                                        }
                                        else
                                        {
                                            s = CydaRo.SDK.PSDateTime.FormatCustom(hFormat, when);
                                        }
                                        break;

                                    case AxisStyle.Day:
                                        if (flag6)
                                        {
                                            s = CydaRo.SDK.PSDateTime.FormatCustom(hmFormat, when);
                                        }
                                        else if (flag7)
                                        {
                                            s = when.Day.ToString();
                                        }
                                        break;

                                    case AxisStyle.Month:
                                        if (flag6)
                                        {
                                            s = when.Year.ToString();
                                        }
                                        else if (flag7)
                                        {
                                            s = when.Month.ToString();
                                        }
                                        break;

                                    case AxisStyle.Quarter:
                                        s = when.Year.ToString();
                                        break;

                                    default:
                                        throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.X);
                                }
                            }
                            if (flag4)
                            {
                                if (flag3)
                                {
                                    if (num10 >= paneClip.Top)
                                    {
                                        if (flag)
                                        {
                                            line.DrawLine(graphics, num3, num10, num2, num10);
                                        }
                                        if (flag2)
                                        {
                                            line.DrawLine(graphics, num5, num10, num4, num10);
                                        }
                                    }
                                }
                                else if (num10 >= paneClip.Left)
                                {
                                    if (flag)
                                    {
                                        line.DrawLine(graphics, num10, num3, num10, num2);
                                    }
                                    if (flag2)
                                    {
                                        line.DrawLine(graphics, num10, num5, num10, num4);
                                    }
                                }
                            }
                            if (flag5 && !string.IsNullOrEmpty(s))
                            {
                                this.DrawText(draw, s, num10, textBrush, backBrush);
                            }
                        }
                        num10 -= totalBarSize;
                        val += 1;
                    }
                }
            }
            catch
            { }
        }

        private AxisStyle InitializeBarAxisStyle(DateTime when, DateTime prevWhen, MarketSession session, MarketSession prevSession, Interval interval, bool showRegions, int labelHeight)
        {
            AxisStyle none = AxisStyle.None;
            int scale = (int)interval.Scale;
            switch (interval.Units)
            {
                case IntervalUnits.Minute:
                {
                    int num3 = scale * labelHeight;
                    int num4 = (num3 + 0x3b) / 60;
                    if (num4 <= 12)
                    {
                        int minute;
                        int hour;
                        if (num3 <= 20)
                        {
                            none |= AxisStyle.Hour;
                            minute = when.Minute;
                            if (minute != prevWhen.Minute)
                            {
                                int num6;
                                if (num3 <= 10)
                                {
                                    num6 = 15;
                                }
                                else
                                {
                                    num6 = 30;
                                }
                                if ((minute % num6) == 0)
                                {
                                    none |= (AxisStyle.Labeled | AxisStyle.Dated);
                                }
                            }
                        }
                        else if (num4 <= 2)
                        {
                            none |= AxisStyle.Minute;
                            hour = when.Hour;
                            if ((hour != prevWhen.Hour) && ((num4 <= 1) || ((hour % num4) == 0)))
                            {
                                none |= (AxisStyle.Labeled | AxisStyle.Dated);
                            }
                        }
                        else
                        {
                            none |= AxisStyle.Minute;
                        }
                        bool flag2 = when.Day != prevWhen.Day;
                        if (flag2)
                        {
                            none |= (AxisStyle.Labeled | AxisStyle.Detailed);
                        }
                        if (showRegions && (flag2 || (session != prevSession)))
                        {
                            none |= AxisStyle.Session;
                        }
                        return none;
                    }
                    none |= AxisStyle.Day;
                    if (when.Month != prevWhen.Month)
                    {
                        none |= (AxisStyle.Labeled | AxisStyle.Detailed);
                        return none;
                    }
                    int day = when.Day;
                    int num8 = prevWhen.Day;
                    if (((day != num8) && (day >= 15)) && (num8 < 15))
                    {
                        none |= (AxisStyle.Labeled | AxisStyle.Dated);
                    }
                    return none;
                }
                case IntervalUnits.Day:
                {
                    none |= AxisStyle.Day;
                    if (when.Month != prevWhen.Month)
                    {
                        none |= (AxisStyle.Labeled | AxisStyle.Detailed);
                        return none;
                    }
                    int num9 = when.Day;
                    int num10 = prevWhen.Day;
                    if (((num9 != num10) && (num9 >= 15)) && (num10 < 15))
                    {
                        none |= (AxisStyle.Labeled | AxisStyle.Dated);
                    }
                    return none;
                }
                case IntervalUnits.Week:
                {
                    none |= AxisStyle.Month;
                    if (when.Year != prevWhen.Year)
                    {
                        none |= (AxisStyle.Labeled | AxisStyle.Detailed);
                        return none;
                    }
                    int num11 = when.Month;
                    int num12 = prevWhen.Month;
                    if ((num11 != num12) && ((num11 % 2) == 0))
                    {
                        none |= (AxisStyle.Labeled | AxisStyle.Dated);
                    }
                    return none;
                }
                case IntervalUnits.Month:
                {
                    if (when.Month != 1)
                    {
                        return none;
                    }
                    if ((when.Year == prevWhen.Year) || ((when.Year % 1) != 0))
                    {
                        return none;
                    }
                    return (AxisStyle.Quarter | AxisStyle.Labeled | AxisStyle.Dated);
                }
                case IntervalUnits.Year:
                    if ((when.Month != 1) || ((when.Year % 5) != 0))
                    {
                        return none;
                    }
                    return (AxisStyle.Quarter | AxisStyle.Labeled | AxisStyle.Dated);

                case IntervalUnits.TenYears:
                    if ((when.Year % 10) != 0)
                    {
                        return none;
                    }
                    return (AxisStyle.Quarter | AxisStyle.Labeled | AxisStyle.Dated);
            }
            throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.X);
        }

        public override void UpdateStyles(IChartDraw draw)
        {
            AxisStyle[] barStyles = this.BarStyles;
            try
            {
                IDisplayInfo displayInfo = draw.DisplayInfo;
                TimeBarAxisStyle style = this.Style as TimeBarAxisStyle;
                IBars bars = draw.Bars;
                int num = 0;
                int totalBars = (bars != null) ? bars.TotalBars : 0;
                if (num < totalBars)
                {
                    int val;
                    Graphics graphics;
                    Interval interval = bars.Interval;
                    if (interval.Units == IntervalUnits.Minute)
                    {
                        if (interval.Scale >= 90u)
                        {
                            interval.Units = IntervalUnits.Day;
                            interval.Scale = 1u;
                        }
                    }
                    else if (interval.Scale != 1u)
                    {
                        throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.BarTime1);
                    }
                    if ((barStyles == null) || (barStyles.Length != totalBars))
                    {
                        barStyles = new AxisStyle[totalBars];
                    }
                    int num2 = 100;
                    graphics = draw.Graphics;
                    if (this.maxLabelWidth == 0)
                    {
                        Size size = Canvas.MeasureText(graphics, dateFormat, style.Font);
                        this.maxLabelWidth = Math.Max(size.Height, size.Width);
                    }
                    int totalBarSize = this.TotalBarSize;
                    int num4 = ((this.maxLabelWidth + totalBarSize) - 1) / totalBarSize;
                    int labelHeight = Math.Max(5, num4);
                    bool showRegions = style.BreakLine != null;
                    IMarketObject marketObject = null;
                    if (showRegions)
                    {
                        ISymbol symbol = ((IProviderChild)bars).Symbol;
                        if (symbol != null)
                        {
                            marketObject = symbol.MarketObject;
                        }
                    }
                    int barsIndex = draw.BarsIndex;
                    DateTime minValue = DateTime.MinValue;
                    DateTime when = displayInfo.MappedTime(barsIndex, num++);
                    MarketSession normal = MarketSession.Normal;
                    MarketSession normal3 = MarketSession.Normal;
                    if (marketObject != null)
                    {
                        normal3 = marketObject.Session(when);
                    }
                    while (true)
                    {
                        minValue = when;
                        if (num < totalBars)
                        {
                            when = displayInfo.MappedTime(barsIndex, num);
                            if (marketObject != null)
                            {
                                normal = normal3;
                                normal3 = marketObject.Session(when);
                            }
                        }
                        AxisStyle style3 = this.InitializeBarAxisStyle(minValue, when, normal, normal3, interval, showRegions, labelHeight);
                        if ((style3 & AxisStyle.Detailed) != AxisStyle.None)
                        {
                            style3 &= ~AxisStyle.Dated;
                            if (num2 < labelHeight)
                            {
                                val = num - num2;
                                barStyles[val - 1] &= ~(AxisStyle.Labeled | AxisStyle.Dated);
                            }
                            num2 = 0;
                        }
                        else if ((style3 & AxisStyle.Dated) != AxisStyle.None)
                        {
                            if (num2 < labelHeight)
                            {
                                style3 &= ~(AxisStyle.Labeled | AxisStyle.Dated);
                            }
                            else
                            {
                                num2 = 0;
                            }
                        }
                        num2++;
                        barStyles[num - 1] = style3;
                        if (num >= totalBars)
                        {
                            break;
                        }
                        num++;
                    }
                }
            }
            catch (Exception exception)
            {
                barStyles = null;
                throw exception;
            }
            finally
            {
                this.BarStyles = barStyles;
            }
        }

        [XmlIgnore]
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                this.maxLabelWidth = 0;
            }
        }

        protected override void OnDeserializedMember(StreamingContext C)
        {
            base.OnDeserializedMember(C);
            TimeBarAxisStyle style = this.Style as TimeBarAxisStyle;
            if (style == null)
            {
                throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.Factory);
            }
        }

        public override bool OnPreferredSize(out SizeInfo sizeInfo, Graphics graphics)
        {
            ChartSideStyle style;
            ChartSideStyle style2;
            bool flag = false;
            bool flag2 = this.Show;
            bool flag3 = this.Show2;
            sizeInfo = SizeInfo.Empty;
            if (flag2 || flag3)
            {
                int num;
                TimeBarAxisStyle style3 = this.Style as TimeBarAxisStyle;
                Font font = style3.Font;
                StringFormat format = style3.Format;
                Size layoutArea = new Size(0x7fffffff, 0x7fffffff);
                Size size2 = Canvas.MeasureText(graphics, dateFormat, font, layoutArea, format);
                style = this.Side;
                style2 = this.Side2;
                ChartSideStyle style4 = style;
                switch (style4)
                {
                    case ChartSideStyle.Left:
                        num = (size2.Width + 2) + 2;
                        break;

                    case ChartSideStyle.Bottom:
                        num = (size2.Height + 2) + 2;
                        break;

                    default:
                        throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.X);
                }
                if (flag2 && sizeInfo.Compare(style, num))
                {
                    flag = true;
                }
                if (flag3 && sizeInfo.Compare(style2, num))
                {
                    flag = true;
                }
            }
            return flag;
        }
    }
}
