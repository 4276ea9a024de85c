/*
 * Holds one price bar: open, high, low, close, volume, open interest and a time stamp. The time
 * stamp can be set whole through Date or DateTime, or built from the separate Year to Second
 * setters. Those component setters only store the part and flag it, so UpdateDateTime must run
 * afterwards to rebuild DateTime and HasTime. MergeBar folds another bar into this one and counts
 * merged bars in BaseBars. CompareTo sorts bars newest first.
 */
using System;
using System.Xml.Serialization;


namespace CydaRo.SDK.Plugins
{
    public class BarData : IComparable<BarData>
    {
        #region Members

        bool m_timeModified = false;

        /// <summary>
        /// Prices and volume start as NaN so an unset value differs from zero. Comparisons with NaN
        /// are false, so MergeBar never replaces a NaN High or Low, and a NaN Volume stays NaN
        /// after merging.
        /// </summary>
        double m_dClose = Double.NaN;
        double m_dHigh = Double.NaN;
        double m_dOpen = Double.NaN;
        double m_dLow = Double.NaN;
        double m_dVolume = Double.NaN;

        /// <summary>
        /// A fresh bar counts as one base bar, and each MergeBar adds one.
        /// </summary>
        int m_nBaseBars = 1;
        int m_nMinute = 0;
        int m_nSecond = 0;
        int m_nOpenInterest = 0;

        /// <summary>
        /// The component defaults make up 1/1/1 00:00:00, which is DateTime.MinValue, so
        /// UpdateDateTime succeeds even if only some parts were set.
        /// </summary>
        int m_nDay = 1;
        int m_nHour = 0;
        int m_nYear = 1;
        int m_nMonth = 1;
        DateTime m_dateTime = DateTime.MinValue;

        bool m_hasTime = false;

        #endregion

        #region Construction

        public BarData()
        {
        }
        #endregion

        #region Methods
        /// <summary>
        /// Compares the time stamps (most recent first)
        /// </summary>
        public int CompareTo(BarData other)
        {
            // Negating the comparison reverses the order. A bar at 10:05 compares less than one at
            // 10:00, so an ascending sort puts the most recent bar first.
            return -m_dateTime.CompareTo(other.m_dateTime);
        }


        /// <summary>
        /// Called by Bartypes which handle merging multiple bars
        /// </summary>
        public virtual void MergeBar(BarData barData)
        {
            m_nBaseBars++;
            // Open is overwritten rather than compared. The merged Open is that of the last bar
            // passed in, while Close keeps this bar's value.
            m_dOpen = barData.Open;

            double dValue = barData.High;
            // For example, with High 10 and an incoming High of 12, the merged High becomes 12.
            if (m_dHigh < dValue)
                m_dHigh = dValue;

            dValue = barData.Low;
            if (m_dLow > dValue)
                m_dLow = dValue;

            m_dVolume += barData.Volume;
            m_nOpenInterest += barData.OpenInterest;
        }

        public void UpdateDateTime()
        {
            // The rebuild runs only if a component setter ran since the last rebuild, so repeated
            // calls do nothing.
            if (m_timeModified)
            {
                try
                {
                    // The DateTime constructor throws on an invalid combination such as Month 13
                    // or 30 February, and the catch resets the time stamp to MinValue without
                    // time.
                    m_dateTime = new DateTime(m_nYear, m_nMonth, m_nDay, m_nHour, m_nMinute, m_nSecond);
                    // A bar at exactly midnight counts as date-only.
                    m_hasTime = (m_nHour != 0 || m_nMinute != 0 || m_nSecond != 0);
                }
                catch
                {
                    m_dateTime = DateTime.MinValue;
                    m_hasTime = false;
                }

                // The flag is cleared on both success and failure, so a bad combination is not
                // retried until a component changes again.
                m_timeModified = false;
            }
        }

        #endregion

        #region Properties

        public int BaseBars
        {
            get { return m_nBaseBars; }
            set { m_nBaseBars = value; }
        }


        public double Close
        {
            get { return m_dClose; }
            set { m_dClose = value; }
        }

        /// <summary>
        /// Sets the date value.
        /// </summary>
        public DateTime Date
        {
            set
            {
                // The time of day is dropped, and any pending component changes are discarded. A
                // later UpdateDateTime then leaves this value alone unless a component setter runs
                // again.
                m_dateTime = value.Date;
                m_timeModified = false;
                m_hasTime = false;
            }
        }

        public DateTime DateTime
        {
            get { return m_dateTime; }
            set
            {
                m_dateTime = value;
                m_timeModified = false;
                // Setting the full value also discards pending component changes. HasTime follows
                // the same midnight rule as UpdateDateTime.
                m_hasTime = (m_dateTime.Hour != 0 || m_dateTime.Minute != 0 || m_dateTime.Second != 0);
            }
        }

        /// <summary>
        /// Date for the bar
        /// </summary>
        public int Day
        {
            // The value is stored without validation and is only checked when UpdateDateTime
            // builds the DateTime.
            set { m_nDay = value; m_timeModified = true; }
        }

        /// <summary>
        /// True if this bar contains time in addition to date. Used for intraday symbols.
        /// </summary>
        public bool HasTime
        {
            get { return m_hasTime; }
        }

        public double High
        {
            get { return m_dHigh; }
            set { m_dHigh = value; }
        }

        public int Hour
        {
            set { m_nHour = value; m_timeModified = true; }
        }

        public double Low
        {
            get { return m_dLow; }
            set { m_dLow = value; }
        }

        public int Minute
        {
            set { m_nMinute = value; m_timeModified = true; }
        }

        public int Month
        {
            set { m_nMonth = value; m_timeModified = true; }
        }

        public double Open
        {
            get { return m_dOpen; }
            set { m_dOpen = value; }
        }

        public int OpenInterest
        {
            get { return m_nOpenInterest; }
            set { m_nOpenInterest = value; }
        }

        public int Second
        {
            set { m_nSecond = value; m_timeModified = true; }
        }
        public double Volume
        {
            get { return m_dVolume; }
            set { m_dVolume = value; }
        }

        public int Year
        {
            set { m_nYear = value; m_timeModified = true; }
        }

        #endregion
    }
}
