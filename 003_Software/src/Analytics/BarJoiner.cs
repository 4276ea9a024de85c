using System;
using CydaRo.SDK.Plugins;
using pssdak = CydaRo.SDK.Analytics;

namespace CydaRo.SDK.Analytics
{
    /// <summary>
    /// Helpers that copy values of a source series into a result series, grouped by the day of
    /// month of each bar's date.
    /// </summary>
    internal static class BarJoiner
    {
        #region Methods

        /// <summary>
        /// Copies bars of <c>source</c> into <c>result</c>, grouped by the
        /// days of the dates taken from <c>bars</c>.
        /// </summary>
        /// <param name="result">The series this function will
        /// store its result in.</param>
        /// <param name="bars">Bars that supply the dates.</param>
        /// <param name="nStart">Start index in <c>bars</c>.</param>
        /// <param name="source">Series that supplies the values.</param>
        /// <param name="nDays">Number of day changes to skip before copying;
        /// 0 copies each bar of a day on its own.</param>
        /// <param name="select">Selects the bar to copy.</param>
        /// <returns>Returns <c>true</c> if data was written
        /// to <c>result</c>, and <c>false</c> if not.</returns>
        public static bool Join(ref pssdak.ISeries result, IBars bars, int nStart, pssdak.ISeries source, int nDays, BarSelector select)
        {
            //.....................................
            bars.EnterLock();
            // The lock is held only long enough to read the number of dates.
            int nSize = bars.ValueSize(BarValue.DateTime);
            bars.ExitLock();
            //.....................................
            int nAvail = Math.Min(nSize - nStart, source.Filled);
            // Nothing to join when nStart is at or past the last date or the source is empty; an
            // existing result is emptied and nothing is allocated.
            if (nAvail < 1)
            {
                if (result != null) result.Filled = 0;
                return false;
            }
            //.....................................
            pssdak.DateTimeSeries series = null;
            // The dates are copied into a temporary series so the overload below works on plain
            // indices from 0; it is disposed in the finally block.
            try
            {
                //.................................
                _ = pssdak.DateTimeSeries.CheckLength(ref series, nAvail);
                int nOutIndex = 0;
                // For example, nStart 10 and nAvail 5 copy the dates of bars 10 to 14 into
                // positions 0 to 4.
                int nOutEnd = nStart + nAvail;
                try
                {
                    // The lock is held for the whole copy, and the finally block releases it even
                    // if reading a date throws.
                    bars.EnterLock();
                    for (; nStart < nOutEnd; nStart++)
                    {
                        series[nOutIndex++] = bars.DateTime(nStart);
                    }
                }
                finally
                {
                    bars.ExitLock();
                }
                // Filled must equal the number of copied dates, because the overload below takes
                // the smaller of this count and source.Filled.
                series.Filled = nOutIndex;
                return Join(ref result, series, source, nDays, select);
            }
            finally
            {
                // Disposed only after the inner Join returns, since it still reads the dates.
                series?.Dispose();
            }
        }

        /// <summary>
        /// Copies bars of <c>source</c> into <c>result</c>, grouped by the
        /// days of <c>dates</c>.
        /// </summary>
        /// <param name="result">The series this function will
        /// store its result in.</param>
        /// <param name="dates">Dates of the bars.</param>
        /// <param name="source">Series that supplies the values.</param>
        /// <param name="nDays">Number of day changes to skip before copying;
        /// 0 copies each bar of a day on its own.</param>
        /// <param name="select">Selects the bar to copy.</param>
        /// <returns>Returns <c>true</c> if data was written
        /// to <c>result</c>, and <c>false</c> if not.</returns>
        public static bool Join(ref pssdak.ISeries result, pssdak.DateTimeSeries dates, pssdak.ISeries source, int nDays, BarSelector select)
        {
            // Only positions covered by both the dates and the source take part.
            int nAvail = Math.Min(dates.Filled, source.Filled);
            // The result is created or sized with the runtime type of the source; on failure the
            // method returns false and leaves result as it was.
            if (!pssdak.Series.CheckLength(ref result, source.GetType(), nAvail))
                return false;
            //.....................................
            int nOutIndex = 0;
            try
            {
                // Any exception inside this block is swallowed; the finally block still records
                // how many values were written.
                try
                {
                    //.............................
                    int nThisDay = dates[nOutIndex].Day;
                    int nThis = nOutIndex;
                    int nThat;
                    int nThatDay;
                    // With nDays above 0, walk forward until nDays day changes are seen. nThis
                    // then points at the first bar of that day. For days 1,1,2,2,3 and nDays 2,
                    // the changes are at 2 and 4, so nThis becomes 4.
                    if (nDays != 0)
                    {
                        int nChanges = 0;
                        for (nThat = nOutIndex; nThat < nAvail; nThat++)
                        {
                            nThatDay = dates[nThat].Day;
                            if (nThisDay != nThatDay)
                            {
                                nThisDay = nThatDay;
                                nChanges++;
                                if (nChanges == nDays)
                                {
                                    nThis = nThat;
                                    break;
                                }
                            }
                        }
                        // The loop ran off the end without a break, so there were fewer than nDays
                        // day changes. Filled becomes 0.
                        if (nThat == nAvail)
                            return false;
                    }
                    //.............................
                    while (nThis < nAvail)
                    {
                        // nThat stops at the first bar of the next day, or at nAvail. nThisDay
                        // moves to that day so the next pass starts a new run.
                        for (nThat = nThis; nThat < nAvail; nThat++)
                        {
                            nThatDay = dates[nThat].Day;
                            if (nThisDay != nThatDay)
                            {
                                nThisDay = nThatDay;
                                break;
                            }
                        }
                        //.........................
                        int nCount = nThat - nThis;
                        if (nDays == 0)
                        {
                            // Each bar of the day is replaced by a selection over the bars still
                            // left in the day. For a day at 4 to 6, select is called with (3,4),
                            // (2,5) and (1,6). SelectLast gives 4, 5, 6 and SelectFirst gives 6
                            // each time.
                            for (; nCount > 0; nCount--)
                            {
                                int nIndex = select(source, nCount, nThis++);
                                result.Copy(nOutIndex++, source, nIndex, 1);
                            }
                        }
                        else
                        {
                            // One value is selected per day and written to the output positions of
                            // the day being filled. Output therefore trails the input by nDays
                            // days. For days 1,1,2,2,3,3 and nDays 1, the value chosen from 2 to 3
                            // goes to outputs 0 and 1, and the value from 4 to 5 goes to outputs 2
                            // and 3. Filled ends at 4.
                            int nIndex = select(source, nCount, nThis);
                            int nOutDay = dates[nOutIndex].Day;
                            do
                            {
                                result.Copy(nOutIndex++, source, nIndex, 1);
                                // Stops before the loop condition would read a date past nAvail.
                                if (nOutIndex >= nAvail)
                                    break;
                            }
                            while (nOutDay == dates[nOutIndex].Day);
                            nThis = nThat;
                        }
                    }
                }
                catch { }
            }
            finally
            {
                // Records the count actually written, including 0 after a failed skip and a
                // partial count after a swallowed exception.
                result.Filled = nOutIndex;
            }
            //.....................................
            return nOutIndex > 0;
        }

        /// <summary>
        /// Selects the first bar in a sequential collection of new bars.
        /// </summary>
        /// <param name="source">Input collection of new bars.</param>
        /// <param name="nLength">Number of bars to pay attention to.</param>
        /// <param name="nOffset">Base index of input.</param>
        /// <returns>Index of the first bar.</returns>
        public static int SelectFirst(pssdak.ISeries source, int nLength, int nOffset)
        {
            // The highest index of the run. For nOffset 4 and nLength 3 this is 6.
            return nOffset + (nLength - 1);
        }

        /// <summary>
        /// Selects the bar with the highest price value in a sequential collection of
        /// new bars.
        /// </summary>
        /// <param name="source">Input collection of new bars.</param>
        /// <param name="nLength">Number of bars to pay attention to.</param>
        /// <param name="nOffset">Base index of input.</param>
        /// <returns>Index of the highest bar.</returns>
        public static int SelectHighest(pssdak.ISeries source, int nLength, int nOffset)
        {
            double dValue;
            int nIndex;
            if (TA.Highest(out dValue, out nIndex, source, nLength, nOffset))
                return nIndex;
            // int.MinValue when TA.Highest reports failure; Join passes it to Copy unchanged.
            return int.MinValue;
        }

        /// <summary>
        /// Selects the last bar in a sequential collection of new bars.
        /// </summary>
        /// <param name="source">Input collection of new bars.</param>
        /// <param name="nLength">Number of bars to pay attention to.</param>
        /// <param name="nOffset">Base index of input.</param>
        /// <returns>Index of the last bar.</returns>
        public static int SelectLast(pssdak.ISeries source, int nLength, int nOffset)
        {
            // The lowest index of the run, which is its start.
            return nOffset;
        }

        /// <summary>
        /// Selects the bar with the lowest price value in a sequential collection of
        /// new bars.
        /// </summary>
        /// <param name="source">Input collection of new bars.</param>
        /// <param name="nLength">Number of bars to pay attention to.</param>
        /// <param name="nOffset">Base index of input.</param>
        /// <returns>Index of the lowest bar.</returns>
        public static int SelectLowest(pssdak.ISeries source, int nLength, int nOffset)
        {
            double dValue;
            int nIndex;
            if (TA.Lowest(out dValue, out nIndex, source, nLength, nOffset))
                return nIndex;
            // int.MinValue when TA.Lowest reports failure; Join passes it to Copy unchanged.
            return int.MinValue;
        }

        #endregion // Methods

        #region Delegates

        /// <summary>
        /// Given a run of nLength bars starting at nOffset in source, returns the source index
        /// whose value is copied.
        /// </summary>
        public delegate int BarSelector(pssdak.ISeries source, int nLength, int nOffset);

        #endregion Delegates
    }
}
