/*
 * Holds a symbol's bar history as parallel series of time, open, high, low, close, volume and open
 * interest, with the newest bar at index 0, and keeps them current from two inputs. MergeBars
 * takes a provider's bar list, moves its times onto market sessions, can roll smaller bars up into
 * this object's interval, and then replaces, appends, prepends or interleaves it with the stored
 * bars. UpdateQuotes folds the last trade tick into the newest bar or opens a new one, and
 * notifies clients after releasing the lock. Both run under this object's lock. UsageStyle decides
 * which series exist once _InitBars runs, so every routine skips null series.
 */
using System;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
    // The definition of the Bars object implementing the IBars analytics model

    /// <summary>
    /// Implements the IBars analytics model
    /// </summary>
    public abstract class Bars : ProviderChild, IBars
    {
        #region Constants

        /// <summary>
        /// The minimum number of bars to request from data providers
        /// </summary>
        public const int MinBars = 20;

        #endregion

        #region Fields

        // Bars object data
        private bool _bHistorical;
        /// <summary>
        /// Fundamentals child for this symbol; Description reads the company name from it, and
        /// RemoveClient clears it when the provider plugin removes it for a departing client.
        /// </summary>
        private Fundamentals _fund;

        /// <summary>
        /// Fill count recorded when the bars were last known to reach the newest data; zero means
        /// not newest. IsNewest compares it with TotalBars, so it reads true only when the recorded
        /// count equals the full capacity.
        /// </summary>
        private int _nNewest;
        /// <summary>
        /// Capacity of every series, passed to CheckLength in _InitBars; the TotalBars setter only
        /// lets it grow, and never below MinBars.
        /// </summary>
        private int _nTotalBars;

        /// <summary>
        /// Quote source whose daily values UpdateQuotes copies into the newest bar; RemoveClient
        /// clears it the same way as _fund.
        /// </summary>
        private Quotes _quotes;
        /// <summary>
        /// Scroll state; UpdateQuotes only changes bars while this is Newest, and IsNewest can only
        /// be set true in that state.
        /// </summary>
        private BarScroll _barScroll = BarScroll.Newest;

        /// <summary>
        /// Bar interval; it selects intraday or daily handling in MergeBars and UpdateQuotes and
        /// sets the step size in _GetLastDateTime.
        /// </summary>
        private Interval _interval = Interval.Empty;
        /// <summary>
        /// Session range passed to every market object query, so session start times and in-market
        /// checks all refer to the same session.
        /// </summary>
        private MarketSessionRange _marketSessRange;
        /// <summary>
        /// Flags that choose which series _InitBars keeps; changing them has no effect until
        /// _InitBars runs again.
        /// </summary>
        private UsageStyle _usageStyle;

        // Series for bar data
        private DoubleSeries _closeSeries;
        /// <summary>
        /// Time of each bar, newest at index 0. Many routines take its Filled count as the bar
        /// count and index 0 as the newest bar, and _VerifyBarData checks its order.
        /// </summary>
        private DateTimeSeries _dateTimeSeries;
        /// <summary>
        /// The value series stay index-aligned with _dateTimeSeries: every fill, scroll and copy
        /// routine updates all non-null series together.
        /// </summary>
        private DoubleSeries _highSeries;
        private DoubleSeries _lowSeries;
        private DoubleSeries _openSeries;
        private IntSeries _openInterestSeries;
        private DoubleSeries _volumeSeries;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="Bars"/>
        /// </summary>
        /// <param name="bHistorical">Determines if scrolling 
        /// is supported on the resulting bars</param>
        public Bars(bool bHistorical)
        {
            // Fixed for the object's life and returned by Historical. When it is false,
            // UpdateQuotes throws if the bars were scrolled away from Newest, and MergeBars does
            // not store the request's scroll state.
            _bHistorical = bHistorical;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Allocates the bar series required by the current <see cref="UsageStyle"/>
        /// and releases the series that are not required
        /// </summary>
        protected virtual void _InitBars()
        {
            // Initialize the series, all at once,
            // in case one or more refers to another series

            // Close
            if ((_usageStyle & UsageStyle.Close) != 0)
                DoubleSeries.CheckLength(ref _closeSeries, _nTotalBars);
            else if (_closeSeries != null)
            {
                // The series is disposed before it is cleared, because _TermBars only reaches
                // non-null fields and would never dispose a series dropped here.
                _closeSeries.Dispose();
                _closeSeries = null;
            }
            // DateTime
            if ((_usageStyle & UsageStyle.DateTime) != 0)
                DateTimeSeries.CheckLength(ref _dateTimeSeries, _nTotalBars);
            else if (_dateTimeSeries != null)
            {
                _dateTimeSeries.Dispose();
                _dateTimeSeries = null;
            }
            // High
            if ((_usageStyle & UsageStyle.High) != 0)
                DoubleSeries.CheckLength(ref _highSeries, _nTotalBars);
            else if (_highSeries != null)
            {
                _highSeries.Dispose();
                _highSeries = null;
            }
            // Low
            if ((_usageStyle & UsageStyle.Low) != 0)
                DoubleSeries.CheckLength(ref _lowSeries, _nTotalBars);
            else if (_lowSeries != null)
            {
                _lowSeries.Dispose();
                _lowSeries = null;
            }
            // Open
            if ((_usageStyle & UsageStyle.Open) != 0)
                DoubleSeries.CheckLength(ref _openSeries, _nTotalBars);
            else if (_openSeries != null)
            {
                _openSeries.Dispose();
                _openSeries = null;
            }
            // OpenInterest
            if ((_usageStyle & UsageStyle.OpenInterest) != 0)
                IntSeries.CheckLength(ref _openInterestSeries, _nTotalBars);
            else if (_openInterestSeries != null)
            {
                _openInterestSeries.Dispose();
                _openInterestSeries = null;
            }
            // Volume
            if ((_usageStyle & UsageStyle.Volume) != 0)
                DoubleSeries.CheckLength(ref _volumeSeries, _nTotalBars);
            else if (_volumeSeries != null)
            {
                _volumeSeries.Dispose();
                _volumeSeries = null;
            }
        }

        /// <summary>
        /// Verifies the bar data returned from a request
        /// </summary>
        protected virtual void _VerifyBarData()
        {
            // Times must not increase as the index rises, since index 0 holds the newest bar. The
            // loop walks from the oldest filled index down to 1, comparing each bar with the next
            // newer one. Example: times 10:20, 10:10, 10:10 at indexes 0 to 2 pass, because equal
            // neighbours are allowed; 10:10 at index 0 and 10:20 at index 1 throw. With no time
            // series or fewer than two bars there is nothing to check.
            DateTimeSeries dateTimes = _dateTimeSeries;

            int n = dateTimes != null ? dateTimes.Filled : 0;

            while (n > 1)
            {
                --n;

                if (dateTimes[n] > dateTimes[n - 1])
                {
                    throw new PSAnalyticsException(PSAnalyticsExceptionCode.BarDataOutOfOrder);
                }
            }
        }

        /// <summary>
        /// Copies bar data
        /// </summary>
        /// <param name="nDestBar"></param>
        /// <param name="sourceBars"></param>
        /// <param name="nSourceBar"></param>
        public virtual void CopyBar(int nDestBar, Bars sourceBars, int nSourceBar)
        {
            // Copies one bar, field by field, for every series allocated here. The source's fields
            // are read without a null check, so it must have the same series allocated.
            // _MergeSameTimeBaseBars passes this object as the source to move bars within its own
            // series.
            if (_closeSeries != null)
                _closeSeries[nDestBar] = sourceBars._closeSeries[nSourceBar];
            if (_dateTimeSeries != null)
                _dateTimeSeries[nDestBar] = sourceBars._dateTimeSeries[nSourceBar];
            if (_highSeries != null)
                _highSeries[nDestBar] = sourceBars._highSeries[nSourceBar];
            if (_lowSeries != null)
                _lowSeries[nDestBar] = sourceBars._lowSeries[nSourceBar];
            if (_openSeries != null)
                _openSeries[nDestBar] = sourceBars._openSeries[nSourceBar];
            if (_openInterestSeries != null)
                _openInterestSeries[nDestBar] = sourceBars._openInterestSeries[nSourceBar];
            if (_volumeSeries != null)
                _volumeSeries[nDestBar] = sourceBars._volumeSeries[nSourceBar];
        }

        /// <summary>
        /// Writes a dump of the parameters to trace output
        /// </summary>
        /// <param name="sCaption"></param>
        /// <param name="nStart"></param>
        /// <param name="nCount"></param>
        [System.Diagnostics.Conditional("TRACE")]
        public void Dump(string sCaption, int nStart, int nCount)
        {
        }

        /// <summary>
        /// Attempts to find a bar index of an <see cref="IBarReference"/>
        /// </summary>
        /// <param name="barReference">The bar reference 
        /// instance to resolve</param>
        /// <returns>Non-negative index of found bar when found, otherwise negative</returns>
        protected virtual int _ResolveBarReference(
            IBarReference barReference)
        {
            // A reference holds both an index and the time that bar had when the reference was
            // made. A MinValue time marks an empty reference and yields Int32.MinValue, which
            // callers read as not found.
            var dateTime = barReference.DateTime;

            if (dateTime != System.DateTime.MinValue)
            {
                int nBar = barReference.Bar;
                var dateTimes = _dateTimeSeries;
                int nFilled = dateTimes != null ? dateTimes.Filled : 0;

                // The stored index is kept when it is still within the filled bars and still holds
                // the same time. Otherwise, for example after a scroll has shifted the bars, the
                // time is looked up again with FindNearest, so the result can be a nearby bar
                // rather than an exact match.
                if (nFilled <= nBar || dateTime != dateTimes[nBar])
                    nBar = dateTimes.FindNearest(dateTime);

                return nBar;
            }

            return Int32.MinValue;
        }

        /// <summary>
        /// Destroys bar objects
        /// </summary>
        protected virtual void _TermBars()
        {
            // Disposes each allocated series; PerformDisposeOperation calls this only after the
            // base class reports that it released its references.
            if (_closeSeries != null)
                _closeSeries.Dispose();
            if (_dateTimeSeries != null)
                _dateTimeSeries.Dispose();
            if (_highSeries != null)
                _highSeries.Dispose();
            if (_lowSeries != null)
                _lowSeries.Dispose();
            if (_openSeries != null)
                _openSeries.Dispose();
            if (_openInterestSeries != null)
                _openInterestSeries.Dispose();
            if (_volumeSeries != null)
                _volumeSeries.Dispose();
        }

        /// <summary>
        /// Initializes the bars
        /// </summary>
        public virtual void InitializeBars()
        {
            // TotalBars is zero only before it is first set, since its setter raises any value to
            // at least MinBars; until then no series is allocated.
            if (TotalBars > 0)
            {
                _InitBars();
            }
        }

        /// <summary>
        /// Called when an attribute of the bars not related to the bar data has changed
        /// </summary>
        /// <returns>True, if this object does not know the attribute and must be reinitialized</returns>
        protected virtual bool UpdateAttributes()
        {
            // Clearing IsNewest sets _nNewest to zero. Returning true tells the caller that this
            // class has no handling for the attribute and the bars must be reinitialized.
            IsNewest = false;
            return true;
        }

        /// <summary>
        /// Scrolls series
        /// </summary>
        /// <param name="bBack"></param>
        /// <param name="nBars"></param>
        protected virtual void _ScrollInternalSeries(bool bBack, int nBars)
        {
            // A count of zero or less leaves the series untouched. Otherwise every allocated
            // series scrolls by the same count, so a given index still refers to the same bar in
            // all of them.
            if (nBars > 0)
            {
                if (bBack)
                {
                    if (_closeSeries != null)
                        _closeSeries.ScrollToBack(nBars);

                    if (_dateTimeSeries != null)
                        _dateTimeSeries.ScrollToBack(nBars);

                    if (_highSeries != null)
                        _highSeries.ScrollToBack(nBars);

                    if (_lowSeries != null)
                        _lowSeries.ScrollToBack(nBars);

                    if (_openSeries != null)
                        _openSeries.ScrollToBack(nBars);

                    if (_openInterestSeries != null)
                        _openInterestSeries.ScrollToBack(nBars);

                    if (_volumeSeries != null)
                        _volumeSeries.ScrollToBack(nBars);
                }
                else
                {
                    if (_closeSeries != null)
                        _closeSeries.ScrollToFront(nBars);

                    if (_dateTimeSeries != null)
                        _dateTimeSeries.ScrollToFront(nBars);

                    if (_highSeries != null)
                        _highSeries.ScrollToFront(nBars);

                    if (_lowSeries != null)
                        _lowSeries.ScrollToFront(nBars);

                    if (_openSeries != null)
                        _openSeries.ScrollToFront(nBars);

                    if (_openInterestSeries != null)
                        _openInterestSeries.ScrollToFront(nBars);

                    if (_volumeSeries != null)
                        _volumeSeries.ScrollToFront(nBars);
                }
            }
        }

        /// <summary>
        /// Sets bar data in the internal bar series at specified position
        /// </summary>
        /// <param name="nBar"></param>
        /// <param name="barData"></param>
        protected virtual void _SetInternalSeriesBarData(
            int nBar,
            BarData barData)
        {
            if (_closeSeries != null)
                _closeSeries[nBar] = barData.Close;
            if (_dateTimeSeries != null)
            {
                // Bars that carry a time are stored as given. For bars without one, the start time
                // comes from the symbol's market object for this session range, so Symbol and its
                // MarketObject must be available.
                if (barData.HasTime)
                    _dateTimeSeries[nBar] = barData.DateTime;
                else
                {
                    ISymbol symbol = Symbol;
                    IMarketObject marketObject = symbol.MarketObject;

                    _dateTimeSeries[nBar] = marketObject.BarStartTime(barData, _marketSessRange);
                }
            }
            if (_highSeries != null)
                _highSeries[nBar] = barData.High;
            if (_lowSeries != null)
                _lowSeries[nBar] = barData.Low;
            if (_openSeries != null)
                _openSeries[nBar] = barData.Open;
            if (_openInterestSeries != null)
                _openInterestSeries[nBar] = barData.OpenInterest;
            if (_volumeSeries != null)
                _volumeSeries[nBar] = barData.Volume;
        }

        /// <summary>
        /// Indicates if the current quote should update
        /// the newest bar values
        /// </summary>
        /// <param name="quotes"></param>
        /// <returns>If true, then this object should call
        /// <see cref="NotifyBarsChanged"/> with the 
        /// correct parameters
        /// </returns>
        public virtual bool UpdateQuotes(Quotes quotes, bool bNewQuote)
        {
            // Folds the quote's last trade tick into the newest bar at index 0, or opens a new bar
            // for it. The work is done under this object's lock, and NotifyBarsChanged runs only
            // after that lock is released. The result is true only when bNewQuote is set and a bar
            // changed, which is also exactly when clients are notified.
            BarScroll barScroll;
            bool bNotifyChanges = false;
            int nBars = 0;

            try
            {
                EnterLock();

                // Local copy of the scroll state; this copy is passed to NotifyBarsChanged, and
                // the trade path within the current bar changes it to None.
                barScroll = _barScroll;

                // Bars scrolled away from the newest data are not touched by live quotes. An
                // object without historical support is not expected to leave Newest, so in that
                // case this throws ObjectInit.
                if (barScroll != BarScroll.Newest)
                {
                    if (!_bHistorical)
                        throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
                }
                else
                {
                    // With no stored bars there is no newest bar to extend, so the tick is ignored
                    // until MergeBars has filled the series.
                    int nFilled = _dateTimeSeries != null ? _dateTimeSeries.Filled : 0;
                    if (nFilled > 0)
                    {
                        quotes.EnterLock();

                        // Only the reference to the last tick is read under the quote lock; the
                        // lock is released before the tick's fields are used.
                        ITick tick = quotes.LastTick;

                        quotes.ExitLock();

                        if (tick != null)
                        {
                            // Ticks without a positive trade price and a positive trade size are
                            // ignored.
                            double dLast = tick.Trade;

                            if (dLast > 0.0)
                            {
                                double dLastSize = tick.TradeSize;

                                if (dLastSize > 0.0)
                                {
                                    bool bIntraday = Intraday;
                                    // Index 0 is the newest stored bar; a tick stamped before that
                                    // bar's start is ignored as stale.
                                    System.DateTime dLastDateTimeTesting = _dateTimeSeries[0];
                                    System.DateTime dLastUpdateTime = tick.TradeTime;

                                    if (dLastUpdateTime >= dLastDateTimeTesting)
                                    {
                                        TickType tickType = tick.TickType;
                                        bool bTrade = (tickType & TickType.Trade) != 0;
                                        System.DateTime dLastDateTime;

                                        // _GetLastDateTime computes the start time of the bar the
                                        // tick belongs to. A false result means the tick is
                                        // outside the market session or falls on a day with no
                                        // session.
                                        if (!_GetLastDateTime(
                                            out dLastDateTime,
                                            dLastDateTimeTesting,
                                            dLastUpdateTime))
                                        {
                                            // Outside the session, a daily series that is not
                                            // handling a new quote still opens a new bar when the
                                            // tick's day has a session start later than the newest
                                            // bar. The bar is filled from the quote's daily open,
                                            // high, low, close and volume and its open interest.
                                            // This branch leaves nBars at zero, so nothing is
                                            // notified and the method returns false.
                                            if (!bNewQuote && !bIntraday &&
                                                dLastDateTime != System.DateTime.MinValue &&
                                                dLastDateTime > dLastDateTimeTesting)
                                            {
                                                // Scrolls back by one so that index 0 can be
                                                // overwritten with the new bar.
                                                _ScrollInternalSeries(true, 1);

                                                try
                                                {
                                                    quotes.EnterLock();

                                                    if (_closeSeries != null)
                                                        _closeSeries[0] = quotes.DailyClose;
                                                    if (_dateTimeSeries != null)
                                                        _dateTimeSeries[0] = dLastDateTime;
                                                    if (_highSeries != null)
                                                        _highSeries[0] = quotes.DailyHigh;
                                                    if (_lowSeries != null)
                                                        _lowSeries[0] = quotes.DailyLow;
                                                    if (_openSeries != null)
                                                        _openSeries[0] = quotes.DailyOpen;
                                                    if (_openInterestSeries != null)
                                                        _openInterestSeries[0] = quotes.OpenInterest;
                                                    if (_volumeSeries != null)
                                                        _volumeSeries[0] = quotes.DailyVolume;
                                                }
                                                finally
                                                {
                                                    quotes.ExitLock();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The tick falls into a bar later than the newest one.
                                            // The series scroll back by one, and index 0 becomes a
                                            // new bar timed at the computed bar start, with the
                                            // trade price as its close.
                                            if (dLastDateTime > dLastDateTimeTesting)
                                            {
                                                _ScrollInternalSeries(true, 1);

                                                if (_closeSeries != null)
                                                    _closeSeries[0] = dLast;
                                                if (_dateTimeSeries != null)
                                                    _dateTimeSeries[0] = dLastDateTime;

                                                // For intraday bars the new bar starts from this one
                                                // trade: open, high and low equal the trade price
                                                // and volume equals the trade size. Daily bars
                                                // instead take the quote's running daily values,
                                                // read under the quote lock.
                                                if (bIntraday)
                                                {
                                                    if (_highSeries != null)
                                                        _highSeries[0] = dLast;
                                                    if (_lowSeries != null)
                                                        _lowSeries[0] = dLast;
                                                    if (_openSeries != null)
                                                        _openSeries[0] = dLast;
                                                    if (_volumeSeries != null)
                                                        _volumeSeries[0] = dLastSize;
                                                }
                                                else
                                                {
                                                    try
                                                    {
                                                        quotes.EnterLock();

                                                        if (_highSeries != null)
                                                            _highSeries[0] = quotes.DailyHigh;
                                                        if (_lowSeries != null)
                                                            _lowSeries[0] = quotes.DailyLow;
                                                        if (_openSeries != null)
                                                            _openSeries[0] = quotes.DailyOpen;
                                                        if (_volumeSeries != null)
                                                            _volumeSeries[0] = quotes.DailyVolume;
                                                    }
                                                    finally
                                                    {
                                                        quotes.ExitLock();
                                                    }
                                                }

                                                // Open interest comes from the quote for both
                                                // intraday and daily bars.
                                                if (_openInterestSeries != null)
                                                {
                                                    try
                                                    {
                                                        quotes.EnterLock();

                                                        _openInterestSeries[0] = quotes.OpenInterest;
                                                    }
                                                    finally
                                                    {
                                                        quotes.ExitLock();
                                                    }
                                                }

                                                // Clients receive the unchanged Newest scroll state
                                                // and a count of one.
                                                if (bNewQuote)
                                                {
                                                    bNotifyChanges = true;
                                                    nBars = 1;
                                                }
                                            }
                                            else if (bTrade)
                                            {
                                                // The tick lies within the newest bar and is a
                                                // trade. The close becomes the trade price, high and
                                                // low move only when the price is outside them, and
                                                // the trade size is added to the volume. Example: a
                                                // bar with high 10.5, low 10.0 and volume 300, hit
                                                // by a trade of 10.7 for 50, becomes high 10.7, low
                                                // 10.0, volume 350 and close 10.7. Non-trade ticks
                                                // inside the bar change nothing.
                                                if (_closeSeries != null)
                                                    _closeSeries[0] = dLast;

                                                if (_highSeries != null &&
                                                    _highSeries[0] < dLast)
                                                {
                                                    _highSeries[0] = dLast;
                                                }

                                                if (_lowSeries != null &&
                                                    _lowSeries[0] > dLast)
                                                {
                                                    _lowSeries[0] = dLast;
                                                }

                                                if (_volumeSeries != null)
                                                    _volumeSeries[0] += dLastSize;

                                                if (bNewQuote)
                                                {
                                                    // Unlike the new-bar path, which passes Newest, an
                                                    // update of the existing bar 0 is reported with
                                                    // BarScroll.None and a count of one.
                                                    barScroll = BarScroll.None;
                                                    bNotifyChanges = true;
                                                    nBars = 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // The lock is released before any notification, so sink callbacks run outside this
                // object's lock.
                ExitLock();
            }

            if (bNotifyChanges)
            {
                NotifyBarsChanged(barScroll, nBars);
            }

            return nBars > 0;
        }

        /// <summary>
        /// When overridden in a derived class, returns an indication if the derived class implements
        /// the requests for bars
        /// </summary>
        /// <param name="request">The parameters of the request</param>
        /// <returns>True, if successful, otherwise, false</returns>
        public abstract bool ProcessRequest(BarRequest request);

        /// <summary>
        /// Removes the specified client object, if found
        /// </summary>
        /// <param name="oldClient"></param>
        /// <returns></returns>
        public override bool RemoveClient(IProviderChildClient oldClient)
        {
            // The base class removes the client from this object first. The provider plugin is
            // then asked to drop the same client from the fundamentals and quotes children, and a
            // child reference is cleared only when the plugin reports it removed. The result
            // reflects only the base removal.
            bool bRemoved = base.RemoveClient(oldClient);

            IDataSourcePlugin pPlugin = Provider as IDataSourcePlugin;

            if (pPlugin != null)
            {
                if (_fund != null && pPlugin.RemoveChild(oldClient, _fund))
                    _fund = null;
                if (_quotes != null && pPlugin.RemoveChild(oldClient, _quotes))
                    _quotes = null;
            }

            return bRemoved;
        }

        /// <summary>
        /// Notifies all clients that the bars have changed
        /// </summary>
        /// <param name="barScroll">The scrolling applied to the bars</param>
        /// <param name="nBars">The number of changed bars</param>
        public void NotifyBarsChanged(BarScroll barScroll, int nBars)
        {
            // Sinks are called one after another, in the order of Clients, on the calling thread;
            // UpdateQuotes calls this only after releasing its lock.
            var clients = Clients;

            if (clients != null)
            {
                foreach (IProviderChildClient client in clients)
                {
                    _NotifyClientBarsChanged(client, barScroll, nBars);
                }
            }
        }

        /// <summary>
        /// Notifies the data source sink of a single client that the bars have changed
        /// </summary>
        /// <param name="client"></param>
        /// <param name="barScroll"></param>
        /// <param name="nBars"></param>
        private void _NotifyClientBarsChanged(IProviderChildClient client, BarScroll barScroll, int nBars)
        {
            // Clients without a sink are skipped. The provider is passed as an IDataSourcePlugin,
            // which is null when the provider does not implement that interface.
            IDataSourceSink sink = client.DataSourceSink;

            if (sink != null)
            {
                IDataSourcePlugin pPlugin = Provider as IDataSourcePlugin;

                try
                {
                    sink.OnBarsChanged(pPlugin, client.ClientObject, this, barScroll, nBars);
                }
                catch
                {
                    // A failing sink must not stop the notification of the other clients
                }
            }
        }

        #endregion

        #region Interface IBars

        /// <summary>
        /// Searches for the nearest bar index, based on a specified <see cref="DateTime"/>
        /// </summary>
        /// <param name="tim">The time to look for</param>
        /// <returns>
        /// If time is before the earliest bar, then zero is returned.
        /// If time is after the latest bar, then the index of the latest bar is returned.
        /// Otherwise, the index of the nearest bar is returned.
        /// If the date series is null or empty, <see cref="Int32.MinValue"/> is returned.
        /// </returns>
        public virtual int BarIndexForTime(System.DateTime tim)
        {
            // Only a missing time series yields Int32.MinValue here; every other case, including
            // an empty series, is left to FindNearest.
            if (_dateTimeSeries != null)
            {
                return _dateTimeSeries.FindNearest(tim);
            }

            return Int32.MinValue;
        }

        /// <summary>
        /// Returns a reference to a bar defined for this object
        /// </summary>
        /// <param name="nBar"></param>
        /// <returns></returns>
        public virtual IBarReference BarReference(int nBar)
        {
            // Without a time series no reference can be made, so null is returned. Otherwise the
            // reference pairs the index with that bar's time, which lets _ResolveBarReference find
            // the same bar again after the series scroll.
            DateTimeSeries dateTimeSeries = _dateTimeSeries;

            if (dateTimeSeries != null)
            {
                return new BarReference(nBar, DateTime(nBar));
            }

            return null;
        }

        /// <summary>
        /// Gets or sets the number of bar data items filled/available for analysis
        /// </summary>
        public virtual int BarsFilled
        {
            get
            {
                // All series share one fill count, which the setter keeps in step, so the first
                // allocated series in this fixed order answers; with no series allocated the count
                // is 0.
                if (_closeSeries != null) return _closeSeries.Filled;
                if (_dateTimeSeries != null) return _dateTimeSeries.Filled;
                if (_highSeries != null) return _highSeries.Filled;
                if (_lowSeries != null) return _lowSeries.Filled;
                if (_openSeries != null) return _openSeries.Filled;
                if (_openInterestSeries != null) return _openInterestSeries.Filled;
                if (_volumeSeries != null) return _volumeSeries.Filled;
                return 0;
            }
            set
            {
                // Every allocated series gets the same count. IsNewest is then set, which records
                // this count in _nNewest only while the scroll state is Newest.
                if (_closeSeries != null) _closeSeries.Filled = value;
                if (_dateTimeSeries != null) _dateTimeSeries.Filled = value;
                if (_highSeries != null) _highSeries.Filled = value;
                if (_lowSeries != null) _lowSeries.Filled = value;
                if (_openSeries != null) _openSeries.Filled = value;
                if (_openInterestSeries != null) _openInterestSeries.Filled = value;
                if (_volumeSeries != null) _volumeSeries.Filled = value;
                IsNewest = true;
            }
        }

        /// <summary>
        /// Returns the close bar value
        /// </summary>
        /// <param name="nBar"></param>
        /// <returns></returns>
        public virtual double Close(int nBar)
        {
            // The series is indexed directly, so reading a field whose series the usage style did
            // not allocate throws; the same holds for the other per-bar accessors. Index 0 is the
            // newest bar.
            return _closeSeries[nBar];
        }

        /// <summary>
        /// Returns the date/time bar value
        /// </summary>
        /// <param name="nBar"></param>
        /// <returns></returns>
        public virtual System.DateTime DateTime(int nBar)
        {
            return _dateTimeSeries[nBar];
        }

        /// <summary>
        /// Gets the human readable description
        /// </summary>
        public virtual string Description
        {
            get
            {
                string sName;

                // The company name is read while holding a lock on the fundamentals object. When
                // the name is present the result is the name followed by the ticker in
                // parentheses; otherwise it is the plain ticker.
                var fundamentals = Fundamentals;

                if (fundamentals != null)
                {
                    lock (fundamentals)
                    {
                        sName = fundamentals.CompanyName;
                    }

                    if (!string.IsNullOrEmpty(sName))
                        return sName + " (" + Ticker + ")";
                }

                return Ticker;
            }
        }

        /// <summary>
        /// Gets an <see cref="IFundamentals"/> interface reference
        /// </summary>
        public virtual IFundamentals Fundamentals
        {
            get { return _fund; }
            // Only the concrete Fundamentals type is kept; because of the as cast, any other
            // IFundamentals implementation is stored as null.
            set { _fund = value as Fundamentals; }
        }

        /// <summary>
        /// Returns the high bar value
        /// </summary>
        /// <param name="nBar"></param>
        /// <returns></returns>
        public virtual double High(int nBar)
        {
            return _highSeries[nBar];
        }

        /// <summary>
        /// Gets or sets the <see cref="Interval"/> of the bars stored in this object
        /// </summary>
        public virtual Interval Interval
        {
            get { return _interval; }
            set { _interval = value; }
        }

        /// <summary>
        /// Gets or sets an indication if this object is using
        /// the latest bars in this object
        /// </summary>
        public virtual bool IsNewest
        {
            // True only when a fill count was recorded and it equals the full capacity. Example:
            // with TotalBars at 100, a recorded 100 gives true and a recorded 60 gives false.
            // Setting it true records BarsFilled only while the scroll state is Newest; every
            // other case stores 0.
            get { return _nNewest > 0 && _nNewest == TotalBars; }
            set
            {
                if (value && _barScroll == BarScroll.Newest)
                    _nNewest = BarsFilled;
                else
                    _nNewest = 0;
            }
        }

        /// <summary>
        /// Returns the low bar value
        /// </summary>
        /// <param name="nBar"></param>
        /// <returns></returns>
        public virtual double Low(int nBar)
        {
            return _lowSeries[nBar];
        }

        /// <summary>
        /// Returns the open bar value
        /// </summary>
        /// <param name="nBar"></param>
        /// <returns></returns>
        public virtual double Open(int nBar)
        {
            return _openSeries[nBar];
        }

        /// <summary>
        /// Returns the open interest bar value
        /// </summary>
        /// <param name="nBar"></param>
        /// <returns></returns>
        public virtual int OpenInterest(int nBar)
        {
            return _openInterestSeries[nBar];
        }

        /// <summary>
        /// Gets or sets the <see cref="Analytics.Quotes"/> for this analytics object
        /// </summary>
        public virtual IQuotes Quotes
        {
            get { return _quotes; }
            // As with Fundamentals, only the concrete Quotes type is kept, and any other IQuotes
            // implementation becomes null.
            set { _quotes = value as Quotes; }
        }

        /// <summary>
        /// Gets the market session range
        /// </summary>
        public virtual MarketSessionRange SessionRange
        {
            get { return _marketSessRange; }
            internal set { _marketSessRange = value; }
        }

        /// <summary>
        /// Gets or sets the number of total bars available for analysis
        /// </summary>
        public virtual int TotalBars
        {
            get { return _nTotalBars; }
            set
            {
                // Capacity only grows and has a floor of MinBars. Example: with 0 stored, setting
                // 10 stores 20; with 50 stored, setting 30 leaves 50, while setting 80 stores 80.
                // Growing clears IsNewest, because the recorded fill can no longer equal the
                // larger capacity. The series themselves are resized only when _InitBars runs.
                int nTotalBars = value;

                if (nTotalBars < MinBars)
                    nTotalBars = MinBars;

                if (_nTotalBars < nTotalBars)
                {
                    _nTotalBars = nTotalBars;
                    IsNewest = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="UsageStyle"/> needed for this instance
        /// </summary>
        public virtual UsageStyle UsageStyle
        {
            get { return _usageStyle; }
            set { _usageStyle = value; }
        }

        /// <summary>
        /// Returns the number of valid items in a specified bar value series
        /// </summary>
        /// <param name="barValue"></param>
        /// <returns></returns>
        public virtual int ValueSize(BarValue barValue)
        {
            // Offset has no series and always reports 0. An unallocated series also reports 0, and
            // a value outside the listed cases throws InvalidType.
            switch (barValue)
            {
                case BarValue.Close: return _closeSeries == null ? 0 : _closeSeries.Filled;
                case BarValue.DateTime: return _dateTimeSeries == null ? 0 : _dateTimeSeries.Filled;
                case BarValue.High: return _highSeries == null ? 0 : _highSeries.Filled;
                case BarValue.Low: return _lowSeries == null ? 0 : _lowSeries.Filled;
                case BarValue.Offset: return 0;
                case BarValue.Open: return _openSeries == null ? 0 : _openSeries.Filled;
                case BarValue.OpenInterest: return _openInterestSeries == null ? 0 : _openInterestSeries.Filled;
                case BarValue.Volume: return _volumeSeries == null ? 0 : _volumeSeries.Filled;
            }

            throw new PSSDKException(PSSDKExceptionCode.InvalidType);
        }

        /// <summary>
        /// Returns the volume bar value
        /// </summary>
        /// <param name="nBar"></param>
        /// <returns></returns>
        public virtual double Volume(int nBar)
        {
            return _volumeSeries[nBar];
        }

        #endregion

        #region Implementation ProviderChild

        /// <summary>
        /// Called when this object should release all references to resources
        /// </summary>
        /// <returns>True, if able to release all references, otherwise, false</returns>
        protected override bool PerformDisposeOperation()
        {
            // The series are disposed only when the base class reports that it released its
            // references, and that same result is returned.
            bool bReleased = base.PerformDisposeOperation();

            if (bReleased)
            {
                _TermBars();
            }

            return bReleased;
        }

        /// <summary>
        /// True, if this object supports historical data retrieval 
        /// and bar scrolling
        /// </summary>
        public override bool Historical
        {
            get { return _bHistorical; }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the scrolling state of the bars
        /// </summary>
        public BarScroll BarScroll
        {
            get { return _barScroll; }
            set { _barScroll = value; }
        }

        /// <summary>
        /// Gets the date/time series of the bars
        /// </summary>
        protected DateTimeSeries DateTimes
        {
            // Gives derived classes the time series; it is null when the usage style leaves out
            // DateTime.
            get { return _dateTimeSeries; }
        }

        /// <summary>
        /// True, if the interval of the bars is end of day
        /// </summary>
        public bool EndOfDay
        {
            get { return _interval.EndOfDay; }
        }

        /// <summary>
        /// True, if the interval of the bars is intraday
        /// </summary>
        public bool Intraday
        {
            get { return _interval.Intraday; }
        }

        /// <summary>
        /// Gets the default <see cref="UsageStyle"/> for the interval of the bars
        /// </summary>
        public UsageStyle DefaultUsageStyle
        {
            get
            {
                // Intraday intervals default to IntradayBar; every other interval, end of day
                // included, defaults to DailyBar.
                if (_interval.Intraday)
                    return UsageStyle.IntradayBar;

                return UsageStyle.DailyBar;
            }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Gets the next start time of the market
        /// </summary>
        /// <param name="marketIn"></param>
        /// <param name="dateTimeFrom"></param>
        /// <returns></returns>
        protected DateTime _FindNextMarketStartTime(
            IMarketObject marketIn,
            DateTime dateTimeFrom)
        {
            // If the weekday of dateTimeFrom has a session, the result is that same date at the
            // session start, even when this is earlier than dateTimeFrom's own time. Otherwise
            // each of the next seven days is tried in turn, and a week with no session throws
            // ObjectInit. Example: starting from a Saturday with sessions only Monday to Friday,
            // Sunday fails and Monday at its session start is returned.
            TimeSpan startTimeSpan = marketIn.SessionRangeStartTime(
                dateTimeFrom.DayOfWeek, _marketSessRange);

            if (startTimeSpan != TimeSpan.MinValue)
            {
                return new DateTime(
                    dateTimeFrom.Year, dateTimeFrom.Month, dateTimeFrom.Day,
                    startTimeSpan.Hours, startTimeSpan.Minutes, startTimeSpan.Seconds);
            }

            TimeSpan oneDaySpan = PSDateTime.OneDaySpan;

            for (int nDay = 0; nDay < 7; nDay++)
            {
                dateTimeFrom += oneDaySpan;

                startTimeSpan = marketIn.SessionRangeStartTime(
                    dateTimeFrom.DayOfWeek, _marketSessRange);

                if (startTimeSpan != TimeSpan.MinValue)
                {
                    return new DateTime(
                        dateTimeFrom.Year, dateTimeFrom.Month, dateTimeFrom.Day,
                        startTimeSpan.Hours, startTimeSpan.Minutes, startTimeSpan.Seconds);
                }
            }

            throw new PSSDKException(PSSDKExceptionCode.ObjectInit);
        }

        /// <summary>
        /// Attempts to determines an appropriate last date for a sub-daily interval
        /// </summary>
        /// <param name="lastDateTime">The result date and time of the adjusted last bar</param>
        /// <param name="lastDateTimeTesting">The last saved date and time</param>
        /// <param name="dateTimeIn">The input date and time of the next update</param>
        /// <returns>True if able to adjust the result, otherwise - false</returns>
        protected bool _GetLastDateTime(
            out DateTime lastDateTime,
            DateTime lastDateTimeTesting,
            DateTime dateTimeIn)
        {
            // Finds the start of the bar that dateTimeIn falls into by stepping forward from the
            // newest stored bar start. A weekday without a session gives MinValue and false; a
            // time outside the market session gives that day's session start and false; otherwise
            // the result is true.
            var symbol = Symbol;
            var marketSym = symbol.MarketObject;
            var startTimeSpan = marketSym.SessionRangeStartTime(
                dateTimeIn.DayOfWeek,
                _marketSessRange);

            if (startTimeSpan == TimeSpan.MinValue)
            {
                lastDateTime = System.DateTime.MinValue;
                return false;
            }

            // That day's session start, returned as the result when dateTimeIn is outside the
            // market.
            DateTime boundaryDateTimeTesting = new DateTime(
                        dateTimeIn.Year,
                        dateTimeIn.Month,
                        dateTimeIn.Day,
                        startTimeSpan.Hours, startTimeSpan.Minutes, startTimeSpan.Seconds);

            MarketSessionState marketState = marketSym.SessionState(
                dateTimeIn, _marketSessRange, 0);

            if (marketState != MarketSessionState.InMarket)
            {
                lastDateTime = boundaryDateTimeTesting;
                return false;
            }

            // A TimeSpan of MinValue marks calendar intervals. These step in months by the scale,
            // times three for quarters and times twelve for years. Any other unit without a fixed
            // span throws InvalidType.
            TimeSpan intervalTimeSpan = _interval.TimeSpan;
            int nScale = (int)_interval.Scale;

            while (true)
            {
                DateTime dateTimeNextBoundary;

                if (intervalTimeSpan != TimeSpan.MinValue)
                    dateTimeNextBoundary = lastDateTimeTesting + intervalTimeSpan;
                else
                {
                    switch (_interval.Units)
                    {
                        case IntervalUnits.Months:
                            dateTimeNextBoundary = PSDateTime.GetMonthlySpanDate(lastDateTimeTesting, nScale);
                            break;
                        case IntervalUnits.Quarters:
                            dateTimeNextBoundary = PSDateTime.GetMonthlySpanDate(lastDateTimeTesting, nScale * 3);
                            break;
                        case IntervalUnits.Years:
                            dateTimeNextBoundary = PSDateTime.GetMonthlySpanDate(lastDateTimeTesting, nScale * 12);
                            break;
                        default:
                            throw new PSSDKException(PSSDKExceptionCode.InvalidType);
                    }
                }

                // The loop stops at the first step whose next boundary lies after dateTimeIn, so a
                // time before the first boundary returns the newest bar start unchanged. When a
                // step crosses into a later date, the next bar starts at that date's market start
                // rather than at the plain boundary. Example: 5-minute bars, newest at 10:00, tick
                // at 10:12: the 10:05 and 10:10 boundaries are passed, 10:15 lies after the tick,
                // so 10:10 is returned.
                if (dateTimeIn < dateTimeNextBoundary)
                {
                    lastDateTime = lastDateTimeTesting;
                    return true;
                }
                else if (lastDateTimeTesting.Date < dateTimeNextBoundary.Date)
                    lastDateTimeTesting = _FindNextMarketStartTime(marketSym, dateTimeNextBoundary);
                else
                    lastDateTimeTesting = dateTimeNextBoundary;
            }
        }

        /// <summary>
        /// Adjusts the date and time of the incoming bars, in case the bars 
        /// had come from a data source that does not support 
        /// returning the start of the bars
        /// </summary>
        /// <param name="barDataList">A list of <see cref="BarData"/> objects to adjust</param>
        /// <exception cref="CydaRo.SDK.Analytics.PSAnalyticsException"/>
        protected void _AdjustBarDateTime(
            PSList<BarData> barDataList)
        {
            // Session start times are looked up once per weekday, indexed by the DayOfWeek value
            // with Sunday as 0; -1 marks days without a session. Each bar in the list is then
            // changed in place.
            int nBarData = barDataList.Count;

            var symbol = Symbol;
            var marketSym = symbol.MarketObject;
            int nDay = 0;
            int[] nHours = new int[7];
            int[] nMinutes = new int[7];
            int[] nSeconds = new int[7];

            for (; nDay < 7; nDay++)
            {
                TimeSpan startTimeSpan = marketSym.SessionRangeStartTime(
                    (DayOfWeek)nDay,
                    _marketSessRange);

                if (startTimeSpan != TimeSpan.MinValue)
                {
                    nHours[nDay] = startTimeSpan.Hours;
                    nMinutes[nDay] = startTimeSpan.Minutes;
                    nSeconds[nDay] = startTimeSpan.Seconds;
                }
                else
                {
                    nHours[nDay] = -1;
                    nMinutes[nDay] = -1;
                    nSeconds[nDay] = -1;
                }
            }

            for (int n = 0; n < nBarData; n++)
            {
                BarData barData = barDataList[n];
                DateTime dateTime = barData.DateTime;

                nDay = (int)dateTime.DayOfWeek;
                // A bar's time becomes its own date at that weekday's session start, so every
                // daily bar carries the session start rather than the time sent by the provider. A
                // bar on a day without a session throws InvalidBarDate, naming the ticker, the
                // date, and the market's short name, or its full name when the short name is
                // empty.
                if (nHours[nDay] != -1)
                {
                    barData.DateTime = new DateTime(
                        dateTime.Year, dateTime.Month, dateTime.Day,
                        nHours[nDay], nMinutes[nDay], nSeconds[nDay]);
                }
                else
                {
                    string sName = marketSym.ShortName;
                    if (string.IsNullOrEmpty(sName))
                        sName = marketSym.Name;

                    throw new PSAnalyticsException(
                        PSAnalyticsExceptionCode.InvalidBarDate,
                        symbol.Ticker,
                        PSDateTime.FormatShortDate(dateTime),
                        sName);
                }
            }
        }

        /// <summary>
        /// Processes data from an <see cref="IBarProvider"/>
        /// </summary>
        /// <param name="barRequest"></param>
        /// <returns></returns>
        public virtual int MergeBars(BarRequest barRequest)
        {
            // Stores a provider's bar list into the series and returns the resulting bar count, or
            // 0 when nothing was usable. Everything up to the store runs under this object's lock,
            // and both early returns still release it in the finally block. Afterwards, outside
            // the lock, the order is checked again and _nNewest records the fill.
            PSList<BarData> barDataList = barRequest.BarDataList;
            int nBarData = barDataList.Count;

            // If no data, return
            if (nBarData != 0)
            {
                BarScroll barScroll = barRequest.BarScroll;

                // A request with no scroll state counts as a request for the newest bars.
                if (barScroll == BarScroll.None)
                    barScroll = BarScroll.Newest;

                bool bScrollable;
                bool bLockOK = true;

                try
                {
                    EnterLock();

                    bScrollable = Historical;

                    // The copies below write list position n to series index n. After sorting, the
                    // list must therefore be in the newest-first order that _VerifyBarData checks;
                    // otherwise the check after the merge throws.
                    barDataList.Sort();

                    // Intraday lists lose the bars outside the market session. Daily lists keep
                    // every bar but have their times moved to the session start of their day,
                    // which throws for a bar on a day without a session.
                    if (Intraday)
                    {
                        nBarData = _DeleteExcludedMarketDates(barDataList);

                        // All bars were outside the session. This return still releases the lock
                        // but skips the final order check and the _nNewest update.
                        if (nBarData == 0)
                            return nBarData;
                    }
                    else
                    {
                        _AdjustBarDateTime(barDataList);
                    }

                    int nBaseInterval;
                    Interval baseInterval = barRequest.BaseInterval;

                    // When this object's interval spans more than one of the request's base
                    // intervals, the smaller bars are first rolled up into bars of this interval.
                    // nBaseInterval keeps that ratio for the overlapping-range merge below. A list
                    // left empty returns 0.
                    if ((nBaseInterval = _interval.BarsPerBase(baseInterval)) > 1)
                    {
                        nBarData = _MergeBaseBars(barRequest, barDataList, nBaseInterval);

                        if (nBarData == 0)
                            return nBarData;
                    }

                    int nFilled;
                    int nBars;
                    int nBarsFilled;
                    int nBarsTotal;

                    // A list longer than TotalBars is cut to that length. A list that fills the
                    // whole capacity, or that arrives when nothing is stored, replaces the stored
                    // bars outright.
                    nBarsFilled = _dateTimeSeries != null ? _dateTimeSeries.Filled : 0;
                    nBarsTotal = TotalBars;

                    // Checks the order of the bars already stored before they are combined with
                    // the new ones.
                    _VerifyBarData();

                    if (nBarData > nBarsTotal)
                        nBarData = nBarsTotal;

                    if (nBarData == nBarsTotal || nBarsFilled == 0)
                    {
                        // Copy new data, discard old

                        for (nBars = 0; nBars < nBarData; nBars++)
                        {
                            _SetInternalSeriesBarData(nBars, barDataList[nBars]);
                        }

                        BarsFilled = nBarData;
                    }
                    else
                    {
                        // Otherwise the ends of the new list are compared with the ends of the
                        // stored bars. The count is the sum of both, capped at the capacity.
                        // Example: 30 stored, 15 new and a capacity of 40 give 40.
                        System.DateTime nNewLastTime = barDataList[nBarData - 1].DateTime;
                        System.DateTime nNewFirstTime = barDataList[0].DateTime;

                        System.DateTime oldLastTime = _dateTimeSeries[nBarsFilled - 1];
                        System.DateTime oldFirstTime = _dateTimeSeries[0];

                        nFilled = nBarData + nBarsFilled;

                        if (nFilled > nBarsTotal)
                            nFilled = nBarsTotal;

                        // When even the list's last entry is later than the newest stored bar,
                        // every new bar is newer. The series scroll back by the new count, and the
                        // new bars fill indexes from 0.
                        if (nNewLastTime > oldFirstTime)
                        {
                            // New data to append

                            _ScrollInternalSeries(true, nBarData);

                            for (nBars = 0; nBars < nBarData; nBars++)
                            {
                                _SetInternalSeriesBarData(nBars, barDataList[nBars]);
                            }
                        }
                        else if (nNewFirstTime < oldLastTime)
                        {
                            // New data to prepend

                            _ScrollInternalSeries(false, nBarData);

                            // When the list's first entry is earlier than the oldest stored bar,
                            // every new bar is older. The series scroll forward and the new bars
                            // are written from index nFilled minus nBarData. Example: capacity 40,
                            // 30 stored and 15 new give nFilled 40 and offset 25, so the new bars
                            // take indexes 25 to 39.
                            int offset = nFilled - nBarData;

                            for (nBars = 0; nBars < nBarData; nBars++)
                            {
                                _SetInternalSeriesBarData(nBars + offset, barDataList[nBars]);
                            }
                        }
                        else // Same time range: merge new and old data

                            nFilled = _MergeSameTimeBaseBars(barDataList, nBaseInterval);

                        // For overlapping ranges, the count from _MergeSameTimeBaseBars replaces
                        // the capped sum. The count set here is also the method's result.
                        BarsFilled = nFilled;

                        nBarData = nFilled;
                    }

                    if (bLockOK)
                    {
                        // Only historical objects take the request's scroll state; all others keep
                        // their own.
                        if (bScrollable)
                            BarScroll = barScroll;
                    }
                }
                finally
                {
                    ExitLock();
                }

                //- Don't update IsNewest unless --//
                //-           we have unlocked               --//

                if (nBarData > 0)
                {
                    // Data AND we got the lock

                    _VerifyBarData();

                    // _nNewest is recorded directly, whatever the scroll state, unlike in the
                    // BarsFilled setter. IsNewest then reads true only if the fill reached
                    // TotalBars. The early returns inside the lock skip this step.
                    _nNewest = BarsFilled;
                }
            }

            return nBarData;
        }

        /// <summary>
        /// Merges the daily bars into base bars
        /// </summary>
        /// <param name="barRequest"></param>
        /// <param name="barDataList"></param>
        /// <param name="nBarsPerBase"></param>
        /// <returns></returns>
        protected virtual int _MergeBaseBars(
            BarRequest barRequest,
            PSList<BarData> barDataList,
            int nBarsPerBase)
        {
            // Rolls consecutive bars of a shorter base interval into bars of this object's
            // interval. The first bar of each group is reused as the merged bar, and the list is
            // compacted in place. Only intervals shorter than a day are rolled up; for longer ones
            // the list is left unchanged and its count is returned.
            var symbol = Symbol;
            var marketSym = symbol.MarketObject;
            MarketSessionState marketState;
            DateTime lastBarsTime = System.DateTime.MinValue;

            int nDay;
            int[] nHours = new int[7];
            int[] nMinutes = new int[7];
            int[] nSeconds = new int[7];

            // Session start per weekday, indexed by the DayOfWeek value with -1 for days without a
            // session; used to keep bucket starts from falling before the session opens.
            for (nDay = 0; nDay < 7; nDay++)
            {
                TimeSpan startTimeSpan = marketSym.SessionRangeStartTime(
                    (DayOfWeek)nDay,
                    _marketSessRange);

                if (startTimeSpan != TimeSpan.MinValue)
                {
                    nHours[nDay] = startTimeSpan.Hours;
                    nMinutes[nDay] = startTimeSpan.Minutes;
                    nSeconds[nDay] = startTimeSpan.Seconds;
                }
                else
                {
                    nHours[nDay] = -1;
                    nMinutes[nDay] = -1;
                    nSeconds[nDay] = -1;
                }
            }

            // nIntervalMinutes holds the interval length in whole seconds, which is the unit used
            // by the bucket arithmetic below.
            TimeSpan intervalTimeSpan = _interval.TimeSpan;
            double nIntervalSeconds = intervalTimeSpan.TotalSeconds;
            int nIntervalMinutes = (int)nIntervalSeconds;
            int nIntervalDays = intervalTimeSpan.Days;

            int nBarData = barDataList.Count;
            int nInsert = 0;

            if (nIntervalDays == 0)
            {
                BarData baseBar = null;
                BarData barData;
                DateTime dateTime;
                DateTime sessionStartTime;
                int nDayOfMonth;
                int nMonth;
                int nYear;
                double nTime;

                DateTime currBarsTime;

                int nSecond;
                int nMinute;
                int nHour;

                for (int n = 0; n < nBarData; n++)
                {
                    barData = barDataList[n];
                    dateTime = barData.DateTime;

                    nDayOfMonth = dateTime.Day;
                    nMonth = dateTime.Month;
                    nYear = dateTime.Year;

                    // Bars outside the market session are dropped: they are neither moved to an
                    // insert position nor merged.
                    marketState = marketSym.SessionState(dateTime, _marketSessRange, 0);
                    if (marketState == MarketSessionState.InMarket)
                    {
                        // Each time of day is floored to a multiple of the interval. Example:
                        // 15-minute buckets of 900 seconds and a bar at 09:37:00: 34620 seconds
                        // divided by 900 is 38.47, floored to 38, and 38 times 900 is 34200
                        // seconds, which gives 09:30:00.
                        nTime = dateTime.TimeOfDay.TotalSeconds;
                        int nStartSecondsOfDay = ((int)(nTime / nIntervalSeconds)) * nIntervalMinutes;

                        nHour = nStartSecondsOfDay / 3600;
                        nStartSecondsOfDay -= nHour * 3600;

                        nMinute = nStartSecondsOfDay / 60;
                        nStartSecondsOfDay -= nMinute * 60;

                        nSecond = nStartSecondsOfDay;

                        currBarsTime = new DateTime(
                            nYear, nMonth, nDayOfMonth, nHour, nMinute, nSecond);

                        nDay = (int)currBarsTime.DayOfWeek;

                        sessionStartTime = new DateTime(
                            nYear, nMonth, nDayOfMonth, nHours[nDay], nMinutes[nDay], nSeconds[nDay]);

                        // A bucket start earlier than the day's session start is raised to that
                        // start. Example: with a session opening at 09:45 and 60-minute buckets, a
                        // 09:50 bar floors to 09:00 and is lifted to 09:45.
                        if (currBarsTime < sessionStartTime)
                            currBarsTime = sessionStartTime;

                        // Only adjacent bars in list order merge. A bar whose bucket differs from
                        // the previous group's starts a new group: its time is rewritten to the
                        // bucket start and it is moved down to the next insert position. A bar in
                        // the same bucket is merged into the group's first bar by MergeBar.
                        if (lastBarsTime != currBarsTime)
                        {
                            baseBar = barData;
                            lastBarsTime = currBarsTime;
                            baseBar.DateTime = lastBarsTime;
                            barDataList[nInsert++] = baseBar;
                        }
                        else
                        {
                            baseBar.MergeBar(barData);
                        }
                    }
                }
            }
            else
            {
                nInsert = nBarData;
            }

            // Entries past the last insert position are left over from merged or dropped bars.
            // Removing them makes the list count equal the returned count.
            int nRemove = nBarData - nInsert;

            if (nRemove > 0)
                barDataList.RemoveRange(nInsert, nRemove);

            return nInsert;
        }

        /// <summary>
        /// Merges the base bars from the list with the data in this <see cref="Bars"/>
        /// </summary>
        /// <param name="barDataList"></param>
        /// <param name="nBarsPerBase"></param>
        /// <returns></returns>
        /// <exception cref="CydaRo.SDK.Analytics.PSAnalyticsException"/>
        protected int _MergeSameTimeBaseBars(
            PSList<BarData> barDataList,
            int nBarsPerBase)
        {
            // Interleaves the new list with the stored bars when their time ranges overlap, both
            // ordered newest first, and returns the merged bar count, at most TotalBars. A first
            // pass only counts the merged length. The series are then scrolled to make room, and a
            // second pass writes the result from index 0 upward.
            int nTotalBars = TotalBars;

            int nOldPos = 0;
            int nOldSize = _dateTimeSeries != null ? _dateTimeSeries.Filled : 0;
            // MergeBars reaches this only with stored bars and a non-empty list, so index 0 of the
            // series and position 0 of the list both exist.
            DateTime nOldTime = DateTime(nOldPos);

            int nNewPos = 0;
            int nNewSize = barDataList.Count;

            BarData barData = barDataList[nNewPos];
            DateTime nNewTime = barData.DateTime;

            bool bIncOld;
            bool bIncNew;

            int i = 0;
            int SaveIndex;

            // bIncOld advances nNewPos in the list and bIncNew advances nOldPos in the series. The
            // later time is taken first, and equal times use up one of each. The loop stops when
            // both sides are used up or the count reaches TotalBars.
            do
            {
                if (nNewPos >= nNewSize)
                {
                    if (nOldPos >= nOldSize)
                    {
                        break;
                    }

                    bIncOld = false;
                    bIncNew = true;
                }
                else if (nOldPos >= nOldSize)
                {
                    bIncOld = true;
                    bIncNew = false;
                }
                else if (nNewTime > nOldTime)
                {
                    bIncOld = true;
                    bIncNew = false;
                }
                else if (nNewTime < nOldTime)
                {
                    bIncOld = false;
                    bIncNew = true;
                }
                else
                {
                    bIncOld = true;
                    bIncNew = true;
                }

                if (bIncOld)
                {
                    nNewPos++;
                    if (nNewPos < nNewSize)
                    {
                        barData = barDataList[nNewPos];
                        nNewTime = barData.DateTime;
                    }
                }

                if (bIncNew)
                {
                    nOldPos++;
                    if (nOldPos < nOldSize)
                        nOldTime = DateTime(nOldPos);
                }

                ++i;
            } while (i != nTotalBars);


            // i minus the stored bars used up is the number of new bars with no matching stored
            // time. The series scroll back by that many, so the stored bars start at index
            // SaveIndex. The second pass can then write at lower indexes without overwriting bars
            // it has yet to read.
            SaveIndex = i - nOldPos;

            if (SaveIndex > 0)
            {
                _ScrollInternalSeries(true, SaveIndex);

                nOldPos = SaveIndex;

                nOldSize = _dateTimeSeries != null ? _dateTimeSeries.Filled : 0;
            }
            else nOldPos = 0;

            nOldTime = DateTime(nOldPos);

            nNewPos = 0;
            barData = barDataList[nNewPos];
            nNewTime = barData.DateTime;

            int nModified = 0;

            // This pass repeats the walk and writes each step's bar at nModified. A newer list bar
            // is stored from the list; a newer stored bar is moved down with CopyBar when its
            // position differs. On equal times, the list bar replaces the stored one only when its
            // BaseBars equals nBarsPerBase; otherwise the stored bar is kept. Example: stored
            // 10:30, 10:20, 10:10 and new 10:40, 10:20 give i = 4 and SaveIndex = 1, and the
            // result at indexes 0 to 3 is 10:40, 10:30, 10:20, 10:10.
            while (true)
            {
                if (nNewPos >= nNewSize)
                {
                    if (nOldPos >= nOldSize)
                    {
                        break;
                    }

                    if (nModified != nOldPos)
                    {
                        CopyBar(nModified, this, nOldPos);
                    }

                    bIncOld = false;
                    bIncNew = true;
                }
                else if (nOldPos >= nOldSize)
                {
                    _SetInternalSeriesBarData(nModified, barData);

                    bIncOld = true;
                    bIncNew = false;
                }
                else if (nNewTime > nOldTime)
                {
                    _SetInternalSeriesBarData(nModified, barData);

                    bIncOld = true;
                    bIncNew = false;
                }
                else if (nNewTime < nOldTime)
                {
                    if (nModified != nOldPos)
                    {
                        CopyBar(nModified, this, nOldPos);
                    }

                    bIncOld = false;
                    bIncNew = true;
                }
                else
                {
                    //do merge
                    if (barData.BaseBars == nBarsPerBase)
                        _SetInternalSeriesBarData(nModified, barData);
                    else if (nModified != nOldPos)
                    {
                        CopyBar(nModified, this, nOldPos);
                    }

                    bIncOld = true;
                    bIncNew = true;
                }

                if (bIncOld)
                {
                    nNewPos++;
                    if (nNewPos < nNewSize)
                    {
                        barData = barDataList[nNewPos];
                        nNewTime = barData.DateTime;
                    }
                }

                SaveIndex = nModified + 1;
                nModified = SaveIndex;

                if (bIncNew)
                {
                    nOldPos++;
                    if (nOldPos < nOldSize)
                        nOldTime = DateTime(nOldPos);
                }

                // The pass ends once nModified reaches the count from the first pass, so exactly i
                // bars are written.
                if (SaveIndex == i)
                    break;
            }

            return i;
        }

        /// <summary>
        /// Deletes any dates on weekends, holidays and/or vacations when market is "not open"
        /// </summary>
        /// <param name="barDataList"></param>
        /// <returns></returns>
        protected int _DeleteExcludedMarketDates(
            PSList<BarData> barDataList)
        {
            // Removes in place every bar whose time is not in the market session for this session
            // range. The index is not advanced after a removal, so the bar that moves into its
            // place is checked next. The remaining count is returned.
            int nSize = barDataList.Count;

            var symbol = Symbol;
            var marketSym = symbol.MarketObject;

            BarData barData;
            MarketSessionState marketState;
            for (int n = 0; n < nSize; )
            {
                barData = barDataList[n];
                marketState = marketSym.SessionState(
                    barData.DateTime, _marketSessRange, 0);

                if (marketState != MarketSessionState.InMarket)
                {
                    barDataList.RemoveAt(n);
                    --nSize;
                }
                else n++;
            }

            return nSize;
        }

        #endregion
    }
}
