/*
 * Draws the date row and the time row for the bar under the chart tracker. Draw fills a label
 * column and a value column, each only where the clip rectangle reaches. GetHeight, GetLabelWidth
 * and GetValueWidth report the space those rows need. GetLineCount gives one row, or two when
 * IsTimeVisible is true. IsTimeVisible returns true unconditionally, so each caller sees two rows.
 */
using System;
using System.Drawing;

namespace CydaRo.SDK.Plugins
{
    [Serializable()]
    public class DisplayInfoTrackerItem : TrackerItem
    {
        public DisplayInfoTrackerItem()
        {
        }

        public override void Draw(TrackerDraw trackerDraw)
        {
            IDisplayInfo displayInfo = trackerDraw.DisplayInfo;

            Rectangle clip = trackerDraw.ClipBounds;

            int outerTop = trackerDraw.Top;

            // An item starting at or below the clip bottom draws nothing and leaves Top where it
            // was.
            if (outerTop >= clip.Bottom)
            {
                return;
            }

            int lines = GetLineCount(displayInfo);

            // Labels lie left of ValueLeft and values lie right of it, so each column is drawn
            // only if the clip reaches its side.
            if (clip.Left < trackerDraw.ValueLeft)
            {
                // draw date
                trackerDraw.DrawLabel(PropertyCaption.Date);

                if (lines > 1)
                {
                    // draw time
                    trackerDraw.DrawLabel(PropertyCaption.Time);
                }
            }

            if (clip.Right > trackerDraw.ValueLeft)
            {
                // BarTime is the fallback. When the first bars series exists, it is replaced by
                // the mapped time of the actual bar. Any exception while reading the bars is
                // swallowed, which keeps BarTime.
                DateTime t = trackerDraw.BarTime;

                try
                {
                    IBars bars = displayInfo.Bars(0);
                    if (bars != null)
                    {
                        try
                        {
                            // The lock covers GetActualBar and MappedTime, and the finally block
                            // releases it even if either call throws.
                            bars.EnterLock();

                            int b = trackerDraw.GetActualBar(bars);

                            t = displayInfo.MappedTime(b);
                        }
                        finally
                        {
                            bars.ExitLock();
                        }
                    }
                }
                catch
                {
                }

                // convert time to string
                string strValue = PSDateTime.FormatShortDate(t);

                // draw date
                trackerDraw.Top = outerTop;
                // Top was reset to outerTop just above, so the values start on the same row as
                // their labels, whatever the label drawing left in Top.
                trackerDraw.DrawValue(strValue);

                if (lines > 1)
                {
                    strValue = PSDateTime.FormatShortTime(t);

                    // draw time
                    trackerDraw.DrawValue(strValue);
                }
            }

            // Top ends one row height per line below the start, the same as GetHeight. For
            // example, two lines with DefaultHeight 15 end at outerTop + 30.
            trackerDraw.Top = outerTop + lines * trackerDraw.DefaultHeight;
        }

        public override bool Hidden
        {
            // The value is ignored, so this item can't be hidden through this property.
            set
            {
            }
        }

        public override int GetHeight(TrackerDraw trackerDraw)
        {
            return GetLineCount(trackerDraw.DisplayInfo) * trackerDraw.DefaultHeight;
        }

        public override int GetLabelWidth(TrackerDraw trackerDraw)
        {
            // The label column takes the wider of the Date and Time captions. If they measure 40
            // and 35, the result is 40.
            int date = trackerDraw.MeasureLabelWidth(PropertyCaption.Date);

            if (IsTimeVisible(trackerDraw.DisplayInfo))
            {
                int time = trackerDraw.MeasureLabelWidth(PropertyCaption.Time);

                if (date < time)
                {
                    date = time;
                }
            }

            return date;
        }

        public override int GetValueWidth(TrackerDraw trackerDraw)
        {
            // Room for ten digits plus 2 pixels, but never less than DefaultValueWidth. Digits
            // measuring 60 give 62 against a default of 50.
            int unit = trackerDraw.MeasureLabelWidth("1234567890") + 2;

            return Math.Max(trackerDraw.DefaultValueWidth, unit);
        }

        protected int GetLineCount(IDisplayInfo displayInfo)
        {
            if (!IsTimeVisible(displayInfo))
            {
                return 1;
            }

            return 2;
        }

        protected bool IsTimeVisible(IDisplayInfo displayInfo)
        {
            return true;
        }
    }
}
