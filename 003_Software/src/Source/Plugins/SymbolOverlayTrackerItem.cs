/*
 * A tracker entry for a symbol overlay. It shows the symbol label and the open, high, low, close
 * and percent change of the bar under the tracker, with volume and time rows added when bars are
 * present. LineCount chooses 6, 7 or 8 lines; Draw, GetHeight and GetLabelWidth all follow that
 * choice so the drawn rows match the reserved space. Draw paints the label column and the value
 * column in separate passes, depending on which one meets the clip, and holds the bars' lock
 * throughout. RemoveFromTracker goes through the owning overlay instance when there is one.
 */
using CydaRo.SDK;
using System;

namespace CydaRo.SDK.Plugins
{
    [Serializable]
    public class SymbolOverlayTrackerItem : TrackerItem
    {
        /// <summary>
        /// The six basic lines are the symbol title, open, high, low, close and net percent; eight
        /// adds volume and time, and seven adds volume only.
        /// </summary>
        const int LINES_BASIC = 6;
        const int LINES_DATE  = 8;

        /// <summary>
        /// Null when built with the parameterless constructor.
        /// </summary>
        OverlayInstance    m_instance;

        public SymbolOverlayTrackerItem()
        {
        }

        public SymbolOverlayTrackerItem(OverlayInstance instance)
        {
            m_instance = instance;

            // Only items built for an overlay instance can be removed.
            CanRemove  = true;
        }

        public override void Draw(TrackerDraw trackerDraw)
        {
            var clip_rect = trackerDraw.ClipBounds;
            var display_top = trackerDraw.Top;

            // The item starts below the visible area, so it returns without drawing or moving Top.
            if (display_top >= clip_rect.Bottom)
            {
                return;
            }

            IDisplayInfo info = trackerDraw.DisplayInfo;
            int lines = LineCount(info);

            IBars bars;
            int data_index = m_instance.DataIndex;

            // A data index of -1 means no bars, so every value row below is drawn as NaN.
            if (data_index != -1)
                 bars = info.Bars(data_index);
            else bars = null;

            try
            {
                if (bars != null)
                {
                    // The lock spans both passes and is released in the finally block even if
                    // drawing throws.
                    bars.EnterLock();
                }

                // The labels are drawn only when the clip reaches the label column left of
                // ValueLeft.
                if (clip_rect.Left < trackerDraw.ValueLeft)
                {
                    string symbol = GetSymbolLabel(bars);
                     
                    trackerDraw.DrawLabel(symbol);

                    try
                    {
                        trackerDraw.Indent();

                        // Labels follow the same order and conditions as the value rows, so each
                        // value lines up with its caption.
                        if (lines > LINES_BASIC)
                        {
                            if (lines == LINES_DATE)
                                trackerDraw.DrawLabel(PropertyCaption.Time);
                            trackerDraw.DrawLabel(PropertyCaption.Volume);
                        }

                        trackerDraw.DrawLabel(PropertyCaption.Open);
                        trackerDraw.DrawLabel(PropertyCaption.High);
                        trackerDraw.DrawLabel(PropertyCaption.Low);
                        trackerDraw.DrawLabel(PropertyCaption.Close);
                        trackerDraw.DrawLabel(PropertyCaption.NetPercent);
                    }
                    finally
                    {
                        trackerDraw.Unindent();
                    }
                }
                
                // Values are drawn only when the clip reaches into the value column.
                if (clip_rect.Right > trackerDraw.ValueLeft)
                {
                    // Normal bar values.
                    int value_row = trackerDraw.GetActualBar(bars);
                    // Series sizes stay 0 without bars, so every bounds check below fails and NaN
                    // placeholders keep the rows aligned.
                    int date_row = 0, vol_row = 0, close_row = 0, high_row = 0, low_row = 0, open_row = 0;

                    // Bar date/time may come from another interval.
                    int d_row_start, d_row_end, d_row_last;

                    // The range starts one past its end around the requested bar; the mapping call
                    // then returns the index into these bars through value_row.
                    d_row_start = value_row+1;
                    d_row_end   = value_row;

                    if (bars != null)
                    {
                        date_row    = bars.ValueSize(BarValue.DateTime);
                        vol_row     = bars.ValueSize(BarValue.Volume);
                        close_row   = bars.ValueSize(BarValue.Close);
                        high_row    = bars.ValueSize(BarValue.High);
                        low_row     = bars.ValueSize(BarValue.Low);
                        open_row    = bars.ValueSize(BarValue.Open);

                        info.MapTimeBarRangeToBars(data_index, ref d_row_end, ref d_row_start, out value_row, out d_row_last);
                    }

                    // Draw time if this interval is not the data's
                    // default interval and
                    // the time equal the requested bar.
                    trackerDraw.Top = display_top;
                    // Top was moved back to display_top just before this because the label pass
                    // may have advanced it; the empty title value keeps the value rows level with
                    // the labels.
                    trackerDraw.DrawValue(string.Empty);    // Title.
                    const int nDecimals = 2;

                    try
                    {
                        trackerDraw.Indent();

                        if (lines > LINES_BASIC)
                        {
                            if (lines == LINES_DATE)
                            {
                                // A row beyond the series length is drawn as NaN, so the row still
                                // takes its place.
                                if (value_row < date_row)
                                {
                                    DateTime date_time = bars.DateTime(value_row);
                                    string time_string = PSDateTime.FormatShortTime(date_time);

                                    trackerDraw.DrawValue(time_string);
                                }
                                else
                                    trackerDraw.DrawValue(double.NaN, 0);
                            }
                            
                            if (value_row < vol_row)
                                trackerDraw.DrawValue(bars.Volume(value_row), 0);
                            else
                                trackerDraw.DrawValue(double.NaN, 0);
                        }

                        // Each value is read only when the row lies within its own series, since
                        // the series can differ in length.
                        double dClose   = (value_row < close_row)   ? bars.Close(value_row) : double.NaN;
                        double dHigh    = (value_row < high_row)    ? bars.High(value_row)  : double.NaN;
                        double dLow     = (value_row < low_row)     ? bars.Low(value_row)   : double.NaN;
                        double dOpen    = (value_row < open_row)    ? bars.Open(value_row)  : double.NaN;

                        trackerDraw.DrawValue(dOpen, nDecimals);
                        trackerDraw.DrawValue(dHigh, nDecimals);
                        trackerDraw.DrawValue(dLow, nDecimals);
                        trackerDraw.DrawValue(dClose, nDecimals);

                        // Percent change needs both close and open; if either is missing, a NaN
                        // placeholder fills the row.
                        if (!double.IsNaN(dClose) && !double.IsNaN(dOpen))
                               trackerDraw.DrawValue(PSMath.PercentChange(dClose, dOpen), nDecimals);
                        else
                             trackerDraw.DrawValue(double.NaN, 0);
                    }
                    finally
                    {
                        trackerDraw.Unindent();
                    }
                }
            }
            finally
            {
                if (bars != null)
                {
                    bars.ExitLock();
                }
            }

            // Top advances by the full line count whichever passes ran, matching the height that
            // GetHeight reports.
            trackerDraw.Top = display_top + lines * trackerDraw.DefaultHeight;
        }

        public override int GetHeight(TrackerDraw trackerDraw)
        {
            // Height is the line count times the default row height, for example 8 lines of 15
            // pixels give 120.
            return LineCount(trackerDraw.DisplayInfo) * trackerDraw.DefaultHeight;
        }

        public override int GetLabelWidth(TrackerDraw trackerDraw)
        {
            IDisplayInfo info = trackerDraw.DisplayInfo;

            int lines = LineCount(info);
            int nLabelWidth = 0, nWidth;

            // The symbol label is measured only when there is an instance with a data index; null
            // bars still give the unknown-symbol text to measure.
            if (m_instance != null)
            {
                int nDataIndex = m_instance.DataIndex;

                if (nDataIndex != -1)
                {
                    IBars bars = info.Bars(nDataIndex);

                    nWidth = trackerDraw.MeasureLabelWidth(GetSymbolLabel(bars));

                    if (nLabelWidth < nWidth)
                    {
                        nLabelWidth = nWidth;
                    }
                }
            }
            
            try
            {
                // Captions are measured while indented, as they are drawn in Draw.
                trackerDraw.Indent();

                if (lines > LINES_BASIC)
                {
                    if (lines == LINES_DATE)
                    {
                        nWidth = trackerDraw.MeasureLabelWidth(PropertyCaption.Time);
                        if (nLabelWidth < nWidth) nLabelWidth = nWidth;
                    }

                    nWidth = trackerDraw.MeasureLabelWidth(PropertyCaption.Volume);
                    if (nLabelWidth < nWidth) nLabelWidth = nWidth;
                }

                nWidth = trackerDraw.MeasureLabelWidth(PropertyCaption.Open);
                if (nLabelWidth < nWidth) nLabelWidth = nWidth;

                nWidth = trackerDraw.MeasureLabelWidth(PropertyCaption.High);
                if (nLabelWidth < nWidth) nLabelWidth = nWidth;

                nWidth = trackerDraw.MeasureLabelWidth(PropertyCaption.Low);
                if (nLabelWidth < nWidth) nLabelWidth = nWidth;

                nWidth = trackerDraw.MeasureLabelWidth(PropertyCaption.Close);
                if (nLabelWidth < nWidth) nLabelWidth = nWidth;
            }
            finally
            {
                trackerDraw.Unindent();
            }

            return nLabelWidth;
        }

        public override int GetValueWidth(TrackerDraw trackerDraw)
        {
            // Width is a fixed resource string's width plus 2 pixels, but never less than
            // DefaultValueWidth.
            int nValueWidth = trackerDraw.MeasureLabelWidth(global::A.ResourceStringTable.GetString(4231)) + 2;

            return Math.Max(trackerDraw.DefaultValueWidth, nValueWidth);
        }

        protected int LineCount(IDisplayInfo displayInfo)
        {
            // No instance, no data index or no bars gives 6; bars give 8, reduced to 7 when the
            // display's link has the same default interval as the bars, which drops the time row.
            int nLines = LINES_BASIC;

            if (displayInfo != null && m_instance != null)
            {
                int nDataIndex = m_instance.DataIndex;

                if (nDataIndex != -1)
                {
                    IBars bars = displayInfo.Bars(nDataIndex);

                    if (bars != null)
                    {
                        nLines = LINES_DATE;
                        Links.IDataLink link = displayInfo.DataLink;

                        if (link != null)
                        {
                            // One line less if the link's default interval
                            // equals the bars' interval.
                            if (link.DefaultInterval.CompareTo( bars.Interval ) == 0)
                                nLines--;
                        }
                    }
                }
            }

            return nLines;
        }

        public string GetSymbolLabel(IBars bars)
        {
            if (bars != null)
            {
                string interval;
                string ticker;

                try
                {
                    // Takes the bars' lock itself, because GetLabelWidth calls this without
                    // holding it, while Draw calls it with its own lock already taken.
                    bars.EnterLock();

                    interval = bars.Interval.ToString();
                    ticker = bars.Ticker;
                }
                finally
                {
                    bars.ExitLock();
                }

                // Ticker and interval text are combined by PSString.JoinSpaceMinus.
                return PSString.JoinSpaceMinus(ticker, interval);
            }

            // Without bars the label falls back to the unknown-symbol resource string.
            return global::A.OM.sUnknownSymbol;
        }

        public override void RemoveFromTracker()
        {
            if (m_instance != null)
            {
                // The owning instance removes the item; an item without an instance just unlinks
                // itself.
                m_instance.RemoveTrackerItem(this);
            }
            else
                Unlink();
        }

        public override void UpdateStyle()
        {
            // Nothing here sets bDynamic, so DynamicLabel always ends up false.
            bool bDynamic = false;
            bool bHidden  = false;

            if (m_instance != null)
            {
                OverlayPlugin   plugin      = m_instance.OverlayPlugin;

                // The item is hidden whenever its overlay plugin is hidden, and shown otherwise.
                if (plugin.Hidden)  bHidden     = true;     // Don't show the tracker item for hidden overlays.
            }

            DynamicLabel    = bDynamic;
            Hidden          = bHidden;
        }
    }
}
