/*
 * Builds and draws the time labels of a bar chart axis. UpdateStyles walks every bar and asks
 * InitializeBarAxisStyle for that bar's tick, label and break flags by comparing its time with the
 * next bar's. It then thins labels that would crowd within one label width and stores the result
 * in BarStyles. DrawLabels and DrawCursor read bar styles to place tick lines and format label
 * text from the bar times. MeasureArea sizes the axis strip from a sample date string.
 * maxLabelWidth is a cached text measurement used by UpdateStyles and cleared whenever the font
 * changes.
 */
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
        /// <summary>
        /// Format strings for bar labels and the cursor label. dateFormat also serves as the sample
        /// text whose measured size sets label width and axis thickness.
        /// </summary>
        private static readonly string dateFormat = global::A.DK.A(9226);

        private static readonly string hFormat = global::A.DK.A(9247);

        private static readonly string hDateFormat = global::A.DK.A(9256);

        private static readonly string hmFormat = global::A.DK.A(9277);

        /// <summary>
        /// The larger of the measured width and height of dateFormat text in the axis font. A value
        /// of 0 means not yet measured, and the Font setter puts it back to 0.
        /// </summary>
        private int maxLabelWidth;

        public TimeBarAxis()
        { }

        /// <summary>
        /// Walks bars from draw.Bar to the end of the style's BarStyles. For each bar whose style
        /// has a short or long tick, it draws a tick line on each visible side and a label
        /// formatted by the bar's time-unit flag.
        /// </summary>
        public override void DrawLabels(IChartDraw draw)
        {
            try
            {
                if (!this.CanDraw(draw))
                {
                    return;
                }
                // Style is expected to be a TimeBarAxisStyle, as OnDeserialized enforces for
                // loaded axes; if it is not, the next line throws and the catch below ends drawing
                // silently.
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
                    // Each side draws only when it is shown and its bounds overlap the pane clip.
                    bool flag = this.Show && bounds.IntersectsWith(paneClip);
                    bool flag2 = this.Show2 && rectangle5.IntersectsWith(paneClip);
                    Brush backBrush = style.BackBrush;
                    Brush textBrush = style.TextBrush;
                    // On a Y axis, ticks are horizontal lines at a y coordinate; otherwise they
                    // are vertical lines at an x coordinate.
                    bool flag3 = style.Dimension == AxisDimension.Y;
                    LineRenderer line = style.Line;
                    int num2;
                    int num3;
                    int num4;
                    int num5;
                    // When this returns true, its out values give the start and end coordinates of
                    // tick lines across the first and second axis bounds. When it returns false,
                    // no tick lines are drawn, but labels still are.
                    bool flag4 = this.CaclulateLabelBranch(draw, out num2, out num3, out num4, out num5);
                    int val = draw.Bar;
                    int num7 = barStyles.Length;
                    Font font = style.Font;
                    int barsIndex = draw.BarsIndex;
                    int totalBarSize = this.TotalBarSize;
                    // Center of the first drawn bar: rangeArea.Right minus one bar slot plus half
                    // a bar. Each later bar moves one slot back. For example, Right 500,
                    // TotalBarSize 8 and BarSize 6 give 495, then 487, then 479.
                    int num10 = (rangeArea.Right - totalBarSize) + (this.BarSize / 2);
                    string s = string.Empty;
                    AxisStyle none = AxisStyle.None;
                    while (val < num7)
                    {
                        DateTime when = displayInfo.MappedTime(barsIndex, val);
                        none = barStyles[val];
                        // Bars with neither tick flag get no line and no label, but they still
                        // take up a slot.
                        if ((none & (AxisStyle.ShortTick | AxisStyle.LongTick)) != AxisStyle.None)
                        {
                            s = string.Empty;
                            bool flag5 = (none & AxisStyle.Label) != AxisStyle.None;
                            bool flag6 = (none & AxisStyle.LongTick) != AxisStyle.None;
                            bool flag7 = (none & AxisStyle.ShortTick) != AxisStyle.None;
                            if (flag5 && (flag6 || flag7))
                            {
                                // Exactly one time-unit flag is expected. A missing or mixed flag
                                // throws, and the empty catch turns that into stopping all
                                // remaining labels.
                                switch ((none & (AxisStyle.Months | AxisStyle.Days | AxisStyle.Hours | AxisStyle.Minutes | AxisStyle.Years)))
                                {
                                    case AxisStyle.Hours:
                                    case AxisStyle.Minutes:
                                        // Long ticks on intraday bars use hDateFormat; short ticks
                                        // use hFormat.
                                        if (flag6)
                                        {
                                            s = CydaRo.SDK.PSDateTime.FormatCustom(hDateFormat, when);
                                        }
                                        else
                                        {
                                            s = CydaRo.SDK.PSDateTime.FormatCustom(hFormat, when);
                                        }
                                        break;

                                    case AxisStyle.Days:
                                        // For daily flags, a long tick gets hmFormat text and a
                                        // short tick just the day of month, e.g. 15.
                                        if (flag6)
                                        {
                                            s = CydaRo.SDK.PSDateTime.FormatCustom(hmFormat, when);
                                        }
                                        else if (flag7)
                                        {
                                            s = when.Day.ToString();
                                        }
                                        break;

                                    case AxisStyle.Months:
                                        // Weekly bars carry the Months flag: a long tick shows the
                                        // year and a short tick the month number, e.g. 6.
                                        if (flag6)
                                        {
                                            s = when.Year.ToString();
                                        }
                                        else if (flag7)
                                        {
                                            s = when.Month.ToString();
                                        }
                                        break;

                                    case AxisStyle.Years:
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
                                    // Ticks past the clip's top or left edge are skipped. The
                                    // coordinate only decreases, so every later bar is skipped
                                    // too, but the loop still runs to place their labels.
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
                            // CalculateLabels places the label at the tick's coordinate; this
                            // happens only when the Label flag is set and text was produced.
                            if (flag5 && !string.IsNullOrEmpty(s))
                            {
                                this.CalculateLabels(draw, s, num10, textBrush, backBrush);
                            }
                        }
                        // Advancing one slot even for bars without ticks keeps positions aligned
                        // with bar indexes.
                        num10 -= totalBarSize;
                        val += 1;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Chooses the flags for one bar from its time (when) and a neighbouring bar's time
        /// (prevWhen), which UpdateStyles passes as the next bar index. The unit flag later picks
        /// the label text; LongLabel marks a change of the larger unit and ShortLabel a change on a
        /// regular step.
        /// </summary>
        private AxisStyle InitializeBarAxisStyle(DateTime when, DateTime prevWhen, MarketSession session, MarketSession prevSession, Interval interval, bool showRegions, int labelHeight)
        {
            AxisStyle none = AxisStyle.None;
            int scale = (int)interval.Scale;
            switch (interval.Units)
            {
                case IntervalUnits.Minutes:
                {
                    // num3 is the number of minutes covered by one label's width in bars, and num4
                    // is that span rounded up to whole hours. For example, 5-minute bars with
                    // labelHeight 5 give 25 minutes and (25+59)/60 = 1 hour.
                    int num3 = scale * labelHeight;
                    int num4 = (num3 + 0x3b) / 60;
                    // Spans over 12 hours fall through to the daily rules below. For example,
                    // 60-minute bars with labelHeight 13 give 780 minutes, which rounds to 13
                    // hours.
                    if (num4 <= 12)
                    {
                        int minute;
                        int hour;
                        // For spans up to 20 minutes, bars whose minute differs from the neighbour
                        // and is a multiple of 15 are marked, or a multiple of 30 when the span is
                        // over 10 minutes. For example, 1-minute bars with labelHeight 5 mark
                        // minutes 0, 15, 30 and 45.
                        if (num3 <= 20)
                        {
                            none |= AxisStyle.Hours;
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
                                    none |= AxisStyle.ShortLabel;
                                }
                            }
                        }
                        else if (num4 <= 2)
                        {
                            // For spans up to 2 hours, hour changes are marked: every hour when
                            // the span rounds to 1 hour, otherwise only even hours.
                            none |= AxisStyle.Minutes;
                            hour = when.Hour;
                            if ((hour != prevWhen.Hour) && ((num4 <= 1) || ((hour % num4) == 0)))
                            {
                                none |= AxisStyle.ShortLabel;
                            }
                        }
                        else
                        {
                            // Spans of 3 to 12 hours get the unit flag but no short label.
                            none |= AxisStyle.Minutes;
                        }
                        // A day change adds a long label at any intraday span. When break lines
                        // are enabled, a day or session change also adds Break.
                        bool flag2 = when.Day != prevWhen.Day;
                        if (flag2)
                        {
                            none |= AxisStyle.LongLabel;
                        }
                        if (showRegions && (flag2 || (session != prevSession)))
                        {
                            none |= AxisStyle.Break;
                        }
                        return none;
                    }
                    // Daily rules: a month change gives a long label, and crossing into the second
                    // half of the month gives a short one, e.g. day 15 next to day 12.
                    none |= AxisStyle.Days;
                    if (when.Month != prevWhen.Month)
                    {
                        none |= AxisStyle.LongLabel;
                        return none;
                    }
                    int day = when.Day;
                    int num8 = prevWhen.Day;
                    if (((day != num8) && (day >= 15)) && (num8 < 15))
                    {
                        none |= AxisStyle.ShortLabel;
                    }
                    return none;
                }
                // The same rules apply as for intraday spans over 12 hours.
                case IntervalUnits.Days:
                {
                    none |= AxisStyle.Days;
                    if (when.Month != prevWhen.Month)
                    {
                        none |= AxisStyle.LongLabel;
                        return none;
                    }
                    int num9 = when.Day;
                    int num10 = prevWhen.Day;
                    if (((num9 != num10) && (num9 >= 15)) && (num10 < 15))
                    {
                        none |= AxisStyle.ShortLabel;
                    }
                    return none;
                }
                // Weekly bars get a long label on a year change, and a short label when the month
                // changes to an even month (2, 4 and so on up to 12).
                case IntervalUnits.Weeks:
                {
                    none |= AxisStyle.Months;
                    if (when.Year != prevWhen.Year)
                    {
                        none |= AxisStyle.LongLabel;
                        return none;
                    }
                    int num11 = when.Month;
                    int num12 = prevWhen.Month;
                    if ((num11 != num12) && ((num11 % 2) == 0))
                    {
                        none |= AxisStyle.ShortLabel;
                    }
                    return none;
                }
                // Monthly bars mark only January bars whose neighbour is in another year.
                case IntervalUnits.Months:
                {
                    if (when.Month != 1)
                    {
                        return none;
                    }
                    if ((when.Year == prevWhen.Year) || ((when.Year % 1) != 0))
                    {
                        return none;
                    }
                    return (AxisStyle.Years | AxisStyle.Label | AxisStyle.ShortTick);
                }
                // Yearly bars mark only January of years divisible by 5.
                case IntervalUnits.Years:
                    if ((when.Month != 1) || ((when.Year % 5) != 0))
                    {
                        return none;
                    }
                    return (AxisStyle.Years | AxisStyle.Label | AxisStyle.ShortTick);

                // Quarterly bars mark every bar in a year divisible by 10, without comparing
                // neighbours.
                case IntervalUnits.Quarters:
                    if ((when.Year % 10) != 0)
                    {
                        return none;
                    }
                    return (AxisStyle.Years | AxisStyle.Label | AxisStyle.ShortTick);
            }
            // Any other interval unit throws.
            throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.X);
        }

        /// <summary>
        /// Rebuilds BarStyles with one entry per bar. The finally block stores the array even when
        /// there are no bars; in that case the previous array stays in place.
        /// </summary>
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
                    // Minute bars of 90 or more are styled as one-day bars. Any other unit must
                    // have scale 1, or BarTime1 is thrown.
                    if (interval.Units == IntervalUnits.Minutes)
                    {
                        if (interval.Scale >= 90u)
                        {
                            interval.Units = IntervalUnits.Days;
                            interval.Scale = 1u;
                        }
                    }
                    else if (interval.Scale != 1u)
                    {
                        throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.BarTime1);
                    }
                    // The existing array is reused when its length already matches the bar count;
                    // the loop below overwrites every entry.
                    if ((barStyles == null) || (barStyles.Length != totalBars))
                    {
                        barStyles = new AxisStyle[totalBars];
                    }
                    // num2 counts bars since the last kept tick label. Starting it at 100 lets the
                    // first tick keep its label.
                    int num2 = 100;
                    graphics = draw.Graphics;
                    // The label is measured once per font and cached. Taking the larger of width
                    // and height covers both horizontal and vertical axes.
                    if (this.maxLabelWidth == 0)
                    {
                        Size size = Canvas.MeasureText(graphics, dateFormat, style.Font);
                        this.maxLabelWidth = Math.Max(size.Height, size.Width);
                    }
                    int totalBarSize = this.TotalBarSize;
                    // labelHeight is how many bars one label needs, rounded up and never below 5.
                    // For example, a 60-pixel label on 7-pixel slots needs (60+6)/7 = 9 bars.
                    int num4 = ((this.maxLabelWidth + totalBarSize) - 1) / totalBarSize;
                    int labelHeight = Math.Max(5, num4);
                    // Session data is fetched only when a break line style exists; otherwise both
                    // sessions stay Regular and never differ.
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
                    // num is post-incremented here, so inside the loop num is one past the bar
                    // being styled.
                    DateTime when = displayInfo.MappedTime(barsIndex, num++);
                    MarketSession normal = MarketSession.Regular;
                    MarketSession normal3 = MarketSession.Regular;
                    if (marketObject != null)
                    {
                        normal3 = marketObject.Session(when);
                    }
                    // Each pass styles bar num - 1 against bar num. On the last bar there is no
                    // next bar, so when is not advanced and the bar is compared with itself, and
                    // rules that compare neighbours see no change.
                    while (true)
                    {
                        minValue = when;
                        if (num < totalBars)
                        {
                            when = displayInfo.MappedTime(barsIndex, num);
                            if (marketObject != null)
                            {
                                // Shifting the session pair makes normal the session of bar num -
                                // 1 and normal3 the session of bar num.
                                normal = normal3;
                                normal3 = marketObject.Session(when);
                            }
                        }
                        AxisStyle style3 = this.InitializeBarAxisStyle(minValue, when, normal, normal3, interval, showRegions, labelHeight);
                        // A long tick replaces any short tick. If the last kept label lies within
                        // labelHeight bars, that earlier bar loses its short label, leaving room
                        // for the long label.
                        if ((style3 & AxisStyle.LongTick) != AxisStyle.None)
                        {
                            style3 &= ~AxisStyle.ShortTick;
                            if (num2 < labelHeight)
                            {
                                // num - num2 - 1 is the index of the bar that last reset num2. For
                                // example, a label kept at bar 3 and a long tick at bar 6 give num
                                // 7 and num2 3, so bar 3 is cleared.
                                val = num - num2;
                                barStyles[val - 1] &= ~AxisStyle.ShortLabel;
                            }
                            num2 = 0;
                        }
                        else if ((style3 & AxisStyle.ShortTick) != AxisStyle.None)
                        {
                            // A short tick too close to the last kept label keeps its tick but
                            // drops its label, and it does not restart the count.
                            if (num2 < labelHeight)
                            {
                                style3 &= ~AxisStyle.ShortLabel;
                            }
                            else
                            {
                                num2 = 0;
                            }
                        }
                        num2++;
                        barStyles[num - 1] = style3;
                        // The loop stops after the bar at index totalBars - 1 has been stored.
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
                // On failure BarStyles is set to null, so DrawCursor returns early, and the
                // exception still reaches the caller.
                barStyles = null;
                throw exception;
            }
            finally
            {
                this.BarStyles = barStyles;
            }
        }

        /// <summary>
        /// Draws one time label at the cursor position along the axis. It needs BarStyles from
        /// UpdateStyles and returns without drawing if BarStyles is missing.
        /// </summary>
        public override void DrawCursor(IChartDraw draw, Point ptCursor, Brush textBrush, Brush backBrush)
        {
            IChartPane pane = draw.Pane;
            IDisplayInfo displayInfo = draw.DisplayInfo;
            AxisStyle[] barStyles = this.BarStyles;
            if ((pane == null) || (displayInfo == null) || (barStyles == null))
            {
                return;
            }
            int nCount = barStyles.Length;
            int nPos = (this.Dimension == AxisDimension.Y) ? ptCursor.Y : ptCursor.X;
            // An index at or past the style count, such as a cursor beyond the last bar, draws
            // nothing.
            int nBar = this.ScreenBar(pane, nPos, draw.Bar, nCount);
            if (nBar < nCount)
            {
                DateTime when = displayInfo.MappedTime(draw.BarsIndex, nBar);
                // Bars styled with the Minutes flag use hDateFormat; all others, including those
                // with the Hours flag, use dateFormat.
                string s = CydaRo.SDK.PSDateTime.FormatCustom(((barStyles[nBar] & AxisStyle.Minutes) != AxisStyle.None) ? hDateFormat : dateFormat, when);
                this.CalculateLabels(draw, s, nPos, textBrush, backBrush);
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
                // Clearing the cached width makes the next UpdateStyles measure the label again
                // with the new font.
                this.maxLabelWidth = 0;
            }
        }

        /// <summary>
        /// Loaded axes must carry a TimeBarAxisStyle, because the drawing and measuring code casts
        /// Style to it.
        /// </summary>
        protected override void OnDeserialized(StreamingContext C)
        {
            base.OnDeserialized(C);
            TimeBarAxisStyle style = this.Style as TimeBarAxisStyle;
            if (style == null)
            {
                throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.Factory);
            }
        }

        /// <summary>
        /// Reserves thickness for each shown side of the axis. The value is chosen from Side alone
        /// and also applied to Side2. The method returns true when either SetExtent call does, and
        /// false with an empty layout when neither side is shown.
        /// </summary>
        public override bool MeasureArea(out AxesLayout sizeInfo, Graphics graphics)
        {
            ChartSideStyle style;
            ChartSideStyle style2;
            bool flag = false;
            bool flag2 = this.Show;
            bool flag3 = this.Show2;
            sizeInfo = AxesLayout.Empty;
            if (flag2 || flag3)
            {
                int num;
                TimeBarAxisStyle style3 = this.Style as TimeBarAxisStyle;
                Font font = style3.Font;
                StringFormat format = style3.Format;
                // The layout size is unbounded, so the measured sample text is never wrapped.
                Size layoutArea = new Size(0x7fffffff, 0x7fffffff);
                Size size2 = Canvas.MeasureText(graphics, dateFormat, font, layoutArea, format);
                style = this.Side;
                style2 = this.Side2;
                ChartSideStyle style4 = style;
                // For example, a 70 by 14 sample gives 74 on a left or right side and 18 on a top
                // or bottom side.
                switch (style4)
                {
                    case ChartSideStyle.Left:
                    case ChartSideStyle.Right:
                        num = (size2.Width + 2) + 2;
                        break;

                    case ChartSideStyle.Top:
                    case ChartSideStyle.Bottom:
                        num = (size2.Height + 2) + 2;
                        break;

                    default:
                        throw new CydaRo.SDK.PSSDKException(PSSDKExceptionCode.X);
                }
                if (flag2 && sizeInfo.SetExtent(style, num))
                {
                    flag = true;
                }
                if (flag3 && sizeInfo.SetExtent(style2, num))
                {
                    flag = true;
                }
            }
            return flag;
        }
    }
}
