/*
 * Evaluates IEvaluator sources against a bar set, either as one value of a requested type or as a
 * whole result series that is refreshed incrementally when bars scroll or change. Each evaluation
 * saves the instance's bar offset, result series and series length, points them at the target or
 * at a temporary series of the source's own type, lets the source evaluate against this instance,
 * then restores them. A temporary series is later copied or converted into the target. EnterLock
 * pairs a monitor on the instance with one of four static slots, so at most four instances hold
 * the lock at once. ExitLock must be called as often as EnterLock before the slot is freed.
 */
namespace CydaRo.SDK.Analytics
{
    using System;
    using System.Drawing;
    using System.Threading;
    using CydaRo.SDK.Objects;
    using CydaRo.SDK.Plugins;

    public class Evaluation : ILockObject
    {
        /// <summary>
        /// Returned by LockName and used as the prefix of the four slot lock names.
        /// </summary>
        private static readonly string c_sLockName = "CydaRo.SDK.Analytics.Evaluation";
        /// <summary>
        /// Starts signalled, is reset once all MaxThreads slots are claimed and is set again when
        /// one is released, so EnterThreadLock blocks only while every slot is taken.
        /// </summary>
        private static EventWaitHandle c_threadsAvailableEvent = new ManualResetEvent(true);
        /// <summary>
        /// Guards changes to c_threadsAvailableValue together with the matching Set or Reset of the
        /// event, so the count and the event state never disagree.
        /// </summary>
        private static NamedLock c_threadsAvailableLock = new NamedLock(Evaluation.c_sLockName);
        /// <summary>
        /// Number of slots currently claimed, from 0 to MaxThreads.
        /// </summary>
        private static int c_threadsAvailableValue = 0;
        /// <summary>
        /// One lock per slot: it is entered with Monitor.TryEnter when the slot is claimed and left
        /// through its ExitLock when the slot is freed.
        /// </summary>
        private static NamedLock[] c_threadLocks = new NamedLock[] { new NamedLock(c_sLockName + ".ThreadIndex0"), new NamedLock(c_sLockName + ".ThreadIndex1"), new NamedLock(c_sLockName + ".ThreadIndex2"), new NamedLock(c_sLockName + ".ThreadIndex3") };
        /// <summary>
        /// Managed thread id of each slot's owner, or BadThread when the slot is free; it must keep
        /// the same length as c_threadLocks and match MaxThreads.
        /// </summary>
        private static int[] c_threadWorkers = new int[] { -1, -1, -1, -1 };

        /// <summary>
        /// BadThread, BadThreadIndex and MaxThreads drive the slot bookkeeping below; MaxThreads
        /// must equal the four entries of c_threadLocks and c_threadWorkers.
        /// </summary>
        public const int
            BadBarOffset = int.MinValue,
            BadThread = -1,
            BadThreadIndex = -1,
            FillAll = 0,
            MaxBarOffset = 9999,
            MaxLength = 10000,
            MaxThreads = 4,
            MinBarOffset = 0,
            MinLength = 1;
        /// <summary>
        /// Bar offset the source reads through Bar; each evaluation shifts or resets it for one
        /// call and restores the saved value afterwards.
        /// </summary>
        private int m_bar = 0;
        private IBars m_bars;
        /// <summary>
        /// Decimal places passed to ConvertFrom whenever the source's series type differs from the
        /// result type; exposed as DecimalPlaces, default 2.
        /// </summary>
        private int m_conversions = 2;
        private bool m_realTimeSession;
        /// <summary>
        /// Re-entry depth of EnterThreadLock on this instance; the slot is released only when it
        /// drops back to zero.
        /// </summary>
        private int m_threadCount;
        private ISeries m_defaultValue;
        private ISeries m_evaluationValues;
        /// <summary>
        /// Length-1 buffers, one per result type, that the scalar Evaluate methods fill and then
        /// read at index 0.
        /// </summary>
        private BoolSeries m_evaluationBool = new BoolSeries(1);
        private ColorSeries m_evaluationColor = new ColorSeries(1);
        private DoubleSeries m_evaluationDouble = new DoubleSeries(1);
        private IntSeries m_evaluationInt = new IntSeries(1);
        private StringSeries m_evaluationString = new StringSeries(1);
        private DateTimeSeries m_evaluationTime = new DateTimeSeries(1);
        private UIntSeries m_evaluationUInt = new UIntSeries(1);
        /// <summary>
        /// Number of values the source is asked to produce, exposed as SeriesLength.
        /// </summary>
        private int m_lengthSeries;
        /// <summary>
        /// Series the source writes into during Evaluate, exposed as Results and swapped for the
        /// target or a temporary series during each evaluation.
        /// </summary>
        private ISeries m_results;
        /// <summary>
        /// Index of the claimed slot while the lock is held, BadThreadIndex otherwise.
        /// </summary>
        private int m_threadIndex = BadThreadIndex;
        private ISymbol m_symbol;

        public Evaluation(bool bRealTimeSession)
        {
            m_realTimeSession = bRealTimeSession;
        }

        /// <summary>
        /// Asks the source for one value at the current bar plus nOffset. On failure bResult is
        /// false and the method returns false. The other scalar methods follow the same pattern,
        /// each with its own failure value.
        /// </summary>
        public bool EvaluateBool(out bool bResult, IEvaluator source, int nOffset)
        {
            bool bEval = false;
            int nCount = 1;
            
            if (EvaluateValues(m_evaluationBool, ref nCount, source, nOffset))
            {
                bResult = m_evaluationBool[0];
                bEval = true;
            }
            else
            {
                bResult = false;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// A failed evaluation yields Color.Empty.
        /// </summary>
        public bool EvaluateColor(out Color clrResult, IEvaluator source, int nOffset)
        {
            bool bEval = false;
            int nCount = 1;

            if (EvaluateValues(m_evaluationColor, ref nCount, source, nOffset))
            {
                clrResult = m_evaluationColor[0];
                bEval = true;
            }
            else
            {
                clrResult = Color.Empty;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// A failed evaluation yields DateTime.MinValue.
        /// </summary>
        public bool EvaluateDateTime(out DateTime timResult, IEvaluator source, int nOffset)
        {
            bool bEval = false;
            int nCount = 1;

            if (EvaluateValues(m_evaluationTime, ref nCount, source, nOffset))
            {
                timResult = m_evaluationTime[0];
                bEval = true;
            }
            else
            {
                timResult = DateTime.MinValue;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// A failed evaluation yields NaN.
        /// </summary>
        public bool EvaluateDouble(out double dResult, IEvaluator source, int nOffset)
        {
            bool bEval = false;
            int nCount = 1;

            if (EvaluateValues(m_evaluationDouble, ref nCount, source, nOffset))
            {
                dResult = m_evaluationDouble[0];
                bEval = true;
            }
            else
            {
                dResult = double.NaN;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// Inclusive range check: an out-of-range value is still written to dResult but the method
        /// returns false. With dMin 0 and dMax 100, a value of 150 sets dResult to 150 and returns
        /// false; a NaN value fails both comparisons.
        /// </summary>
        public bool EvaluateDouble(out double dResult, IEvaluator source, int nOffset, double dMin, double dMax)
        {
            bool bEval = false;
            int nCount = 1;

            if (EvaluateValues(m_evaluationDouble, ref nCount, source, nOffset))
            {
                dResult = m_evaluationDouble[0];
                bEval = dResult >= dMin && dResult <= dMax;
            }
            else
            {
                dResult = double.NaN;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// A failed evaluation yields 0.
        /// </summary>
        public bool EvaluateInt(out int nResult, IEvaluator source, int nOffset)
        {
            bool bEval = false;
            int nCount = 1;

            if (EvaluateValues(m_evaluationInt, ref nCount, source, nOffset))
            {
                nResult = m_evaluationInt[0];
                bEval = true;
            }
            else
            {
                nResult = 0;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// Same inclusive range check as the double overload; an out-of-range value is still
        /// written to nResult.
        /// </summary>
        public bool EvaluateInt(out int nResult, IEvaluator source, int nOffset, int nMin, int nMax)
        {
            bool bEval = false;
            int nCount = 1;

            if (EvaluateValues(m_evaluationInt, ref nCount, source, nOffset))
            {
                nResult = m_evaluationInt[0];
                bEval = nResult >= nMin && nResult <= nMax;
            }
            else
            {
                nResult = 0;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// A failed evaluation yields string.Empty.
        /// </summary>
        public bool EvaluateString(out string sResult, IEvaluator source, int nOffset)
        {
            bool bEval = false;
            int nCount = 1;

            if (EvaluateValues(m_evaluationString, ref nCount, source, nOffset))
            {
                sResult = m_evaluationString[0];
                bEval = true;
            }
            else
            {
                sResult = string.Empty;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// A failed evaluation yields 0, which is uint.MinValue.
        /// </summary>
        public bool EvaluateUInt(out uint uResult, IEvaluator source, int nOffset)
        {
            bool bEval = false;
            int nCount = 1;

            if (EvaluateValues(m_evaluationUInt, ref nCount, source, nOffset))
            {
                uResult = m_evaluationUInt[0];
                bEval = true;
            }
            else
            {
                uResult = uint.MinValue;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// Inclusive range check; an out-of-range value is still written to uResult while the
        /// method returns false.
        /// </summary>
        public bool EvaluateUInt(out uint uResult, IEvaluator source, int nOffset, uint uMin, uint uMax)
        {
            bool bEval = false;
            int nCount = 1;

            if (EvaluateValues(m_evaluationUInt, ref nCount, source, nOffset))
            {
                uResult = m_evaluationUInt[0];
                bEval = uResult >= uMin && uResult <= uMax;
            }
            else
            {
                uResult = uint.MinValue;
                bEval = false;
            }

            return bEval;
        }

        /// <summary>
        /// Fills iRef with up to nCount values from source, starting at the current bar shifted by
        /// nOffset, and lowers nCount to the number actually filled. It returns true when at least
        /// one value was filled. Exceptions are swallowed and show up only as a reduced or zero
        /// nCount.
        /// </summary>
        internal bool EvaluateValues(ISeries iRef, ref int nCount, IEvaluator source, int nOffset)
        {
            ISeries evals = null;
            // Saved first so that Bar, SeriesLength and Results are back to their previous values
            // for the caller, even after an exception.
            int nBarCopy = m_bar, nLengthCopy = m_lengthSeries;
            ISeries results = m_results;

            try
            {
                Type typeReference = iRef.GetType(), typeSource = source.SeriesType;

                m_lengthSeries = nCount;

                // Same runtime type: the source writes straight into iRef, with no temporary
                // series.
                if (typeSource == typeReference)
                {
                    m_results = iRef;
                    // With Bar at 5 and nOffset 2 the source evaluates at bar 7; the finally block
                    // sets Bar back to 5.
                    m_bar = nBarCopy + nOffset;

                    // A failed evaluation empties iRef, so the clamp below reports zero.
                    if (!source.Evaluate(this))
                        iRef.Filled = 0;
                }
                else
                {
                    // Different types: evaluate into a temporary series of the source's type, then
                    // convert its filled part into iRef from index 0 using DecimalPlaces.
                    evals = (ISeries)Series.CreateSeries(typeSource, nCount);
                    m_results = evals;
                    m_bar = nBarCopy + nOffset;

                    if (source.Evaluate(this))
                        iRef.ConvertFrom(0, m_results, 0, m_results.Filled, DecimalPlaces);
                    else
                        iRef.Filled = 0;
                }
            }
            catch
            {
            }
            finally
            {
                // Clamps the count to what iRef really holds, also after an exception: nCount 10
                // with 6 values filled becomes 6, and the method returns true.
                int nFilled = iRef.Filled;

                if (nCount > nFilled)
                    nCount = nFilled;

                m_bar = nBarCopy;
                m_results = results;
                m_lengthSeries = nLengthCopy;

                // The temporary series is created and disposed here, while iRef belongs to the
                // caller.
                if (evals != null)
                    evals.Dispose();
            }

            return nCount > 0;
        }

        /// <summary>
        /// Variant that first has Series.CheckLength prepare refResults for typeResult and nCount;
        /// refResults is passed by ref, so the call may replace it.
        /// </summary>
        internal bool EvaluateValues(ref ISeries refResults, Type typeResult, ref int nCount, IEvaluator source, int nOffset)
        {
            // A count below 1 empties any existing series and reports failure without evaluating.
            if (nCount < 1)
            {
                if (refResults != null)
                    refResults.Filled = 0;

                return false;
            }

            try
            {
                Series.CheckLength(ref refResults, typeResult, nCount);

                EvaluateValues(refResults, ref nCount, source, nOffset);
            }
            catch
            {
            }
            finally
            {
                // A null series after an exception counts as zero filled, so nCount ends at 0.
                int nFilled = refResults == null ? 0 : refResults.Filled;

                if (nCount > nFilled)
                    nCount = nFilled;
            }

            return nCount > 0;
        }

        #region ILockObject

        public bool AllowLockTrace
        {
            get { return false; }
        }
        /// <summary>
        /// Takes the instance monitor first and then a slot; ExitLock releases them in the reverse
        /// order.
        /// </summary>
        public void EnterLock()
        {
            Monitor.Enter(this);

            EnterThreadLock();
        }

        public void ExitLock()
        {
            ExitThreadLock();

            Monitor.Exit(this);
        }

        public string LockName
        {
            get { return c_sLockName; }
        }

        #endregion

        /// <summary>
        /// Undoes one EnterThreadLock. Only the outermost exit frees the slot, lowers the claimed
        /// count and, if all slots had been claimed, signals the event so that a waiting thread can
        /// scan again.
        /// </summary>
        private void ExitThreadLock()
        {
            if (m_threadIndex != BadThreadIndex)
            {
                m_threadCount--;

                if (m_threadCount == 0)
                {
                    // The slot is marked free while its lock is still held, so the next thread
                    // that enters that lock sees it as free.
                    c_threadWorkers[m_threadIndex] = BadThread;

                    c_threadLocks[m_threadIndex].ExitLock();

                    m_threadIndex = BadThreadIndex;

                    try
                    {
                        c_threadsAvailableLock.EnterLock();

                        // Checked before the decrement: only the step from MaxThreads down to
                        // MaxThreads - 1 has to wake waiters, because below that the event is
                        // already set.
                        bool bSignal = (c_threadsAvailableValue == MaxThreads);

                        c_threadsAvailableValue--;

                        if (bSignal)
                            c_threadsAvailableEvent.Set();
                    }
                    finally
                    {
                        c_threadsAvailableLock.ExitLock();
                    }
                }
            }
        }

        /// <summary>
        /// Waits while all slots are claimed, then tries each slot lock without blocking and claims
        /// the first one whose worker entry is free; if none is won, it waits and scans again. A
        /// thread that already holds a slot on this instance skips the loop and only raises
        /// m_threadCount.
        /// </summary>
        private void EnterThreadLock()
        {
            while (m_threadIndex == BadThreadIndex)
            {
                if (c_threadsAvailableEvent.WaitOne(Timeout.Infinite, false))
                {
                    for (int i = 0; i < MaxThreads; i++)
                    {
                        if (Monitor.TryEnter(c_threadLocks[i]))
                        {
                            // This lock could be entered but its slot is still recorded as owned,
                            // so it is left again and the scan moves on.
                            if (c_threadWorkers[i] != BadThread)
                            {
                                c_threadLocks[i].ExitLock();
                            }
                            else
                            {
                                c_threadWorkers[i] = Thread.CurrentThread.ManagedThreadId;

                                m_threadIndex = i;

                                try
                                {
                                    c_threadsAvailableLock.EnterLock();

                                    c_threadsAvailableValue++;

                                    // Claiming the last free slot resets the event, so later
                                    // callers block in WaitOne until one is released.
                                    if (c_threadsAvailableValue == MaxThreads)
                                        c_threadsAvailableEvent.Reset();
                                }
                                finally
                                {
                                    c_threadsAvailableLock.ExitLock();
                                }

                                break;
                            }
                        }
                    }
                }
            }

            m_threadCount++;
        }

        /// <summary>
        /// Refreshes results after bars were added at the newest end, recomputing only the new bars
        /// when the earlier values can be shifted back rather than recalculated. Index 0 is the
        /// newest bar, because LastTime is taken from m_bars.DateTime(0). Any exception leaves
        /// results empty with LastTime cleared.
        /// </summary>
        public void ScrollResults(ref ISeries results, Type resultType, IEvaluator source, int nTotalBars, BarScroll barScroll, int nNewBars)
        {
            int nCountSource = 0;

            // With bars attached, nTotalBars is capped at the number of bar times, and a value of
            // 0 or less means all of them.
            if (m_bars != null)
            {
                try
                {
                    m_bars.EnterLock();

                    nCountSource = m_bars.ValueSize(BarValue.DateTime);
                }
                finally
                {
                    m_bars.ExitLock();
                }

                if (nTotalBars <= 0 || nTotalBars > nCountSource)
                    nTotalBars = nCountSource;
            }
            else if (nTotalBars <= 0)
                nTotalBars = nNewBars;

            // Nothing to evaluate: the results are emptied and LastTime is cleared, which forces a
            // full recompute on the next call.
            if (nTotalBars <= 0)
            {
                if (results != null)
                {
                    results.LastTime = DateTime.MinValue;
                    results.Filled = 0;
                }

                return;
            }

            // A full recompute is needed when nNewBars is 0 or less or covers every bar. With 500
            // bars, nNewBars 0 or 600 recomputes all 500, while nNewBars 3 tries an incremental
            // update.
            bool bFilled = nNewBars <= 0 || nNewBars >= nTotalBars;

            if (bFilled)
                nNewBars = nTotalBars;

            ISeries evals = null;
            int nBarCopy = m_bar;
            ISeries results2 = m_results;

            try
            {
                // The bar lock is held for the whole evaluation and released in finally.
                if (m_bars != null)
                {
                    m_bars.EnterLock();
                }

                if (results == null)
                    results = (ISeries)Series.CreateSeries(resultType, nTotalBars);

                int iBegin = 0, iEnd;
                int nResultsFilled = results.Filled;
                int nResultsLength = results.Length;
                Type typeResults = results.GetType();

                // A type or length mismatch makes the old values unusable, so the whole range is
                // recomputed.
                if (typeResults != resultType)
                {
                    results = (ISeries)Series.CreateSeries(resultType, nTotalBars);
                    iEnd = nTotalBars;
                    typeResults = resultType;
                }
                else if (nResultsLength != nTotalBars)
                {
                    results.Length = nTotalBars;
                    iEnd = nTotalBars;
                }
                else
                {
                    // The incremental path needs the LastTime of the previous run to locate where
                    // the old newest bar now sits.
                    if (nNewBars < nTotalBars && results.LastTime != DateTime.MinValue)
                    {
                        if (barScroll == BarScroll.Newest || barScroll == BarScroll.Forward)
                        {
                            if (nCountSource > 0)
                            {
                                bool bFound = false;
                                DateTime timeResultsLast = results.LastTime, time = DateTime.MinValue;

                                // Fast case, where the old newest bar is now at index nNewBars.
                                // With 3 new bars it sits at index 3, so indices 0 to 2 are
                                // recomputed and the old values scroll back by 3.
                                if (nNewBars < nTotalBars && timeResultsLast == m_bars.DateTime(nNewBars))
                                {
                                    time = timeResultsLast;
                                    iEnd = nNewBars;
                                }
                                else
                                {
                                    // Otherwise scans the previously filled range for the old
                                    // newest time; iEnd ends one past the matching index.
                                    iEnd = iBegin;

                                    while (iEnd < nResultsFilled)
                                    {
                                        time = m_bars.DateTime(iEnd);

                                        if (timeResultsLast == time)
                                        {
 	                                        // A match at index 0 means no bar was added: only bar
 	                                        // 0 is recomputed and nothing scrolls.
 	                                        bFound = iEnd == iBegin;
                                            iEnd++;
                                            break;
                                        }

                                        iEnd++;
                                    }

                                    // The old newest bar was not found, so every bar is
                                    // recomputed.
                                    if (timeResultsLast != time)
                                        iEnd = nTotalBars;
                                }

                                if (timeResultsLast == time && !bFound)
                                {
                                    int nScroll = iEnd - iBegin;

                                    // Shifts the existing values toward older indices to make room
                                    // at the front; the filled count grows by the shift, capped at
                                    // nTotalBars.
                                    results.ScrollToBack(nScroll);

                                    nResultsFilled = Math.Min(nTotalBars, nResultsFilled + nScroll);
                                }
                            }
                            else
                                iEnd = nTotalBars;
                        }
                        else
                            iEnd = nTotalBars;
                    }
                    else
                        iEnd = nTotalBars;
                }

                // Stores the current newest bar time for the next call's match. Without bars it
                // stays DateTime.MinValue, so the next call recomputes everything.
                if (nCountSource > 0)
                {
                    results.LastTime = m_bars.DateTime(0);
                }
                else
                {
                    results.LastTime = DateTime.MinValue;
                }

                int iConvert;
                Type typeSource = source.SeriesType;

                // Number of bars to compute, counted from the newest.
                m_lengthSeries = iEnd - iBegin;

                if (typeSource == typeResults)
                {
                    // When at least as many bars are computed as were filled before, the source
                    // writes straight into results.
                    if (m_lengthSeries >= nResultsFilled)
                    {
                        m_results = results;
                        m_bar = iBegin;

                        if (!source.Evaluate(this))
                            results.Filled = 0;
                    }
                    else
                    {
                        // Otherwise the source fills a temporary series and only its first
                        // m_lengthSeries values are copied over, keeping the older values behind
                        // them.
                        evals = (ISeries)Series.CreateSeries(typeSource, m_lengthSeries);
                        m_results = evals;
                        m_bar = 0;

                        if (source.Evaluate(this))
                            results.Copy(iBegin, m_results, 0, m_lengthSeries);
                        else
                            results.Filled = 0;
                    }
                }
                else
                {
                    // Types differ: evaluate in the source's type and convert into results with
                    // DecimalPlaces.
                    evals = (ISeries)Series.CreateSeries(typeSource, m_lengthSeries);
                    m_results = evals;
                    m_bar = 0;

                    if (source.Evaluate(this))
                    {
                        iConvert = m_results.Filled;

                        results.ConvertFrom(iBegin, m_results, 0, iConvert, DecimalPlaces);

                        // When the source filled fewer values than requested while older values
                        // lie beyond them, the range in between is cleared.
                        if (m_lengthSeries < nResultsFilled && iConvert < m_lengthSeries)
                            results.ClearRange(iConvert, m_lengthSeries - iConvert);
                    }
                    else
                        results.Filled = 0;
                }

                // On an incremental update, the older values stay counted as filled when the
                // evaluation left a smaller Filled.
                if (!bFilled && results.Filled < nResultsFilled)
                    results.Filled = nResultsFilled;
            }
            catch
            {
                if (results != null)
                {
                    results.LastTime = DateTime.MinValue;
                    results.Filled = 0;
                }
            }
            finally
            {
                // Restores Bar and Results and releases the temporary series and the bar lock,
                // whatever happened above.
                m_bar = nBarCopy;
                m_results = results2;

                if (evals != null)
                    evals.Dispose();

                if (m_bars != null)
                {
                    m_bars.ExitLock();
                }
            }
        }

        /// <summary>
        /// Recomputes the newest nChangedBars values of results in place, with no time matching or
        /// scrolling. It otherwise follows ScrollResults in sizing, write, copy or convert choice,
        /// and error handling.
        /// </summary>
        public void UpdateResults(ref ISeries results, Type resultType, IEvaluator source, int nTotalBars, int nChangedBars)
        {
            int nCountSource = 0;

            if (m_bars != null)
            {
                try
                {
                    m_bars.EnterLock();

                    nCountSource = m_bars.ValueSize(BarValue.DateTime);
                }
                finally
                {
                    m_bars.ExitLock();
                }

                if (nTotalBars <= 0 || nTotalBars > nCountSource)
                    nTotalBars = nCountSource;
            }
            else if (nTotalBars <= 0)
                nTotalBars = nChangedBars;

            if (nTotalBars <= 0)
            {
                if (results != null)
                {
                    results.LastTime = DateTime.MinValue;
                    results.Filled = 0;
                }

                return;
            }

            // With 200 bars, nChangedBars 1 recomputes only bar 0, while 0 or 200 recomputes all
            // of them.
            bool bFilled = nChangedBars <= 0 || nChangedBars >= nTotalBars;

            if (bFilled)
                nChangedBars = nTotalBars;

            ISeries evals = null;
            int nBarCopy = m_bar;
            ISeries results2 = m_results;

            try
            {
                if (m_bars != null)
                {
                    m_bars.EnterLock();
                }

                int iBegin = 0, iEnd;
                int nResultsFilled, nResultsLength;
                Type typeResults;

                // A new series has nothing to keep, so the whole range is computed and the earlier
                // filled count is taken as 0.
                if (results == null)
                {
                    results = (ISeries)Series.CreateSeries(resultType, nTotalBars);

                    iEnd = nTotalBars;
                    nResultsFilled = 0;
                    nResultsLength = 0;
                    typeResults = resultType;
                }
                else
                {
                    nResultsFilled = results.Filled;
                    nResultsLength = results.Length;
                    typeResults = results.GetType();

                    if (typeResults != resultType)
                    {
                        results = (ISeries)Series.CreateSeries(resultType, nTotalBars);

                        iEnd = nTotalBars;
                        typeResults = resultType;
                    }
                    else if (nResultsLength != nTotalBars)
                    {
                        results.Length = nTotalBars;

                        iEnd = nTotalBars;
                    }
                    else
                    {
                        // A partial update is used only when the series already has the right type
                        // and length and carries a LastTime from an earlier run.
                        if (nChangedBars < nTotalBars && results.LastTime != DateTime.MinValue)
                        {
                            iEnd = nChangedBars;
                        }
                        else
                            iEnd = nTotalBars;
                    }
                }

                if (nCountSource > 0)
                {
                    results.LastTime = m_bars.DateTime(0);
                }
                else
                {
                    results.LastTime = DateTime.MinValue;
                }

                int iConvert;
                Type typeSource = source.SeriesType;

                m_lengthSeries = iEnd - iBegin;

                if (typeSource == typeResults)
                {
                    if (m_lengthSeries >= nResultsFilled)
                    {
                        m_results = results;
                        m_bar = iBegin;

                        if (!source.Evaluate(this))
                            results.Filled = 0;
                    }
                    else
                    {
                        evals = (ISeries)Series.CreateSeries(typeSource, m_lengthSeries);
                        m_results = evals;
                        m_bar = 0;

                        if (source.Evaluate(this))
                            results.Copy(iBegin, m_results, 0, m_lengthSeries);
                        else
                            results.Filled = 0;
                    }
                }
                else
                {
                    evals = (ISeries)Series.CreateSeries(typeSource, m_lengthSeries);
                    m_results = evals;
                    m_bar = 0;

                    if (source.Evaluate(this))
                    {
                        iConvert = m_results.Filled;

                        results.ConvertFrom(iBegin, m_results, 0, iConvert, DecimalPlaces);

                        if (m_lengthSeries < nResultsFilled && iConvert < m_lengthSeries)
                            results.ClearRange(iConvert, m_lengthSeries - iConvert);
                    }
                    else
                        results.Filled = 0;
                }

                if (!bFilled && results.Filled < nResultsFilled)
                    results.Filled = nResultsFilled;
            }
            catch
            {
                if (results != null)
                {
                    results.LastTime = DateTime.MinValue;
                    results.Filled = 0;
                }
            }
            finally
            {
                m_bar = nBarCopy;
                m_results = results2;

                if (evals != null)
                    evals.Dispose();

                if (m_bars != null)
                {
                    m_bars.ExitLock();
                }
            }
        }

        /// <summary>
        /// Bar offset the source evaluates at; the evaluation methods set it for the duration of a
        /// call and restore it.
        /// </summary>
        public int Bar
        {
            get { return m_bar; }
            set { m_bar = value; }
        }

        public IBars Bars
        {
            get { return m_bars; }
            set { m_bars = value; }
        }

        public int DecimalPlaces
        {
            get { return m_conversions; }
            set { m_conversions = value; }
        }

        public ISeries DefaultValue
        {
            get { return m_defaultValue; }
            set { m_defaultValue = value; }
        }

        public ISeries EvaluationValues
        {
            get { return m_evaluationValues; }
            set { m_evaluationValues = value; }
        }

        /// <summary>
        /// Null when no bars are attached.
        /// </summary>
        public IFundamentals Fundamentals
        {
            get { return m_bars == null ? null : m_bars.Fundamentals; }
        }

        /// <summary>
        /// Null when no symbol is set.
        /// </summary>
        public IMarketObject MarketObject
        {
            get { return m_symbol == null ? null : m_symbol.MarketObject; }
        }

        /// <summary>
        /// Null when no bars are attached.
        /// </summary>
        public IQuotes Quotes
        {
            get { return m_bars == null ? null : m_bars.Quotes; }
        }

        public bool RealTimeSession
        {
            get { return m_realTimeSession; }
        }

        /// <summary>
        /// The series the source is expected to fill during Evaluate.
        /// </summary>
        public ISeries Results
        {
            get { return m_results; }
            set { m_results = value; }
        }

        /// <summary>
        /// Count of values the source should produce during Evaluate.
        /// </summary>
        public int SeriesLength
        {
            get { return m_lengthSeries; }
            set { m_lengthSeries = value; }
        }

        public ISymbol Symbol
        {
            get { return m_symbol; }
            set { m_symbol = value; }
        }

        /// <summary>
        /// Index of the claimed slot while the lock is held, or -1.
        /// </summary>
        public int ThreadIndex
        {
            get { return m_threadIndex; }
        }
    }
}
