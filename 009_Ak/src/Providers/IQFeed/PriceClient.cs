/*
 * Runs historical bar requests over one line-based socket connection inherited from
 * IQConnectClient. AddRequest only queues a BarRequest as pending. SendPendingRequests pops each
 * pending request, and SendRequest either completes it at once or builds a daily or interval
 * command, registers the request as active and sends the command. ProcessMessage drains received
 * lines, routes each to its active request by request id, and adds bars until an end line
 * (FinishRequest) or an error line (FailRequest) arrives. Every finishing path disposes the
 * request and then sends whatever is still pending, so the queue keeps moving without an outside
 * trigger.
 */
using App.Interop;
using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using GALNENIA.Providers.IQFeed;
using System;
using System.Threading;

namespace A
{
    /// <summary> 
    /// PriceClient Class 
    /// </summary> 
    internal class PriceClient : IQConnectClient
    {
        /// <summary>  
        ///Constants 
        /// </summary>  

        private static readonly string ClientName = DBB.A(1746);
        private const int QueueSize = 400;
        private const string TimeFormat = "{0:D2}{1:D2}{2:D2}";
        private const string DailyRequestFormat = "{0},{1},{2},{3},{4}\r\n";
        private const string DailyCommand = "HDX";
        private const string IntervalDaysRequestFormat = "{0},{1},{2},{3},{4},{5},{6},{7},{8}\r\n";
        private const string IntervalDaysCommand = "HID";
        private const string IntervalRequestFormat = "{0},{1},{2},{3},{4},{5}\r\n";
        private const string IntervalCommand = "HIX";
        private const string MonthlyCommand = "HMX";
        private const string DefaultValue = "0";
        private const string WeeklyCommand = "HWX";

        /// <summary>  
        /// Private Member Variables 
        /// </summary>  

        private ProviderRequestQueue<BarRequest> requests = new ProviderRequestQueue<BarRequest>(ClientName, QueueSize);
        /// <summary>
        /// One reusable instance of each message class; every line overwrites them, so only the
        /// BarData built from them is kept.
        /// </summary>
        private DailyBarMessage dailyBar = new DailyBarMessage();
        private ErrorMessage error = new ErrorMessage();
        private IntervalBarMessage intervalBar = new IntervalBarMessage();
        private MessageParser parser = new MessageParser();

        /// <summary>  
        /// Constructor 
        /// </summary>  

        public PriceClient(int port) : base(port, 8192, 2048)
        {
        }

        /// <summary>  
        /// Internals 
        /// </summary>  

        public static void UpdateWaitHandles(PriceClient client, ref System.Threading.EventWaitHandle[] handles, int index)
        {
            // Fills the socket's wait handles, then the request queue's, at the same index. The ?.
            // passes null for the queue when the client is null.
            LineSocketClient.FillWaitHandles(client, ref handles, index);
            ProviderRequestQueue<BarRequest>.UpdateWaitHandles(client?.requests, ref handles, index);
        }

        /// <summary>  
        /// Privates 
        /// </summary>  

        private void CompleteRequest(BarRequest request)
        {
            // Used when no data had to be fetched: listeners are notified with update index 0 and
            // no bars are merged.
            IQFeedBars bars = request.Bars as IQFeedBars;
            bars.NotifyBarsChanged(request.BarScroll, 0);
            DisposeRequest(request);
            SendPendingRequests();
        }
        private void FinishRequest(BarRequest request)
        {
            IQFeedBars Bars = request.Bars as IQFeedBars;

            bool IsQuotesUpdate;
            string ticker;
            int updateIndex;
            IQFeedRequestManager manager;
            SymbolData symbolData;
            IQFeedQuotes quotes;

            lock (Bars)
            {
                // Quotes are refreshed only for live bars or for requests scrolling to the newest
                // data. These values are read under the Bars lock and used after it is released.
                IsQuotesUpdate = !Bars.Historical || request.BarScroll == BarScroll.Newest;
                ticker = Bars.Ticker;
                Bars.Exception = null;
            }

            // Received bars are merged first; MergeBars returns the index passed to the change
            // notification.
            if (request.HasBars)
            {
                updateIndex = Bars.MergeBars(request);
                Bars.NotifyBarsChanged(request.BarScroll, updateIndex);
            }

            if (IsQuotesUpdate)
            {
                manager = IQFeedRequestManager.GetInstance(false);
                symbolData = manager.FindSymbolData(ticker);

                if (symbolData != null)
                {
                    lock (symbolData)
                    {
                        quotes = symbolData.Quotes as IQFeedQuotes;
                    }

                    if (quotes != null)
                    {
                        // Brings the bar series up to date with the symbol's current quotes after
                        // the historical merge.
                        Bars.UpdateQuotes(quotes, false);
                    }
                }
            }

            // The request is disposed before the next pending ones are sent, on every finishing
            // path.
            DisposeRequest(request);
            SendPendingRequests();
        }
        /// <summary>
        /// Relies on error.Text having been parsed from the error line just before this call.
        /// Non-empty text becomes an IQFeedException and is also shown to the user, with the ticker
        /// in parentheses, unless it matches DBB.A(1471) ignoring case. Empty text becomes an
        /// Unknown exception. Any exception while building the message is swallowed, and
        /// AbortRequest still runs with whatever exception was set, possibly null.
        /// </summary>
        private void FailRequest(BarRequest request)
        {
            Exception exception = null;
            try
            {
                string message = error.Text;
                if (!string.IsNullOrEmpty(message))
                {
                    exception = new IQFeedException(IQFeedErrorCode.O, message);

                    if (string.Compare(message, DBB.A(1471), true) != 0)
                    {
                        string ticker = request.Ticker;
                        if (!string.IsNullOrEmpty(ticker))
                        {
                            message = PSString.JoinSpace(message, PSString.WrapParen(ticker));
                        }

                        IQFeedRequestManager.ShowMessage(message);
                    }
                }
                else
                {
                    exception = new PSSDKException(PSSDKExceptionCode.Unknown);
                }
            }
            catch { }

            AbortRequest(request, exception);
        }

        /// <summary>  
        /// Private Methods 
        /// </summary>  

        private void AbortRequest(BarRequest request, Exception exception)
        {
            // Bars received before the failure are still merged and announced, so partial data is
            // kept rather than discarded.
            IQFeedBars Bars = request.Bars as IQFeedBars;
            if (request.HasBars)
            {
                int updateIndex = Bars.MergeBars(request);
                Bars.NotifyBarsChanged(request.BarScroll, updateIndex);
            }

            request.AbortRequest(exception);
            DisposeRequest(request);
            SendPendingRequests();
        }

        /// <summary>  
        /// Internal Methods 
        /// </summary>  

        public bool ProcessMessage()
        {
            // Handles at most one routed line per call. It returns true after the first parsed
            // line that either has no request id or matches an active request with Bars.
            // Unparsable lines and lines whose id matches nothing are skipped and the loop
            // continues. It returns false once no lines remain.
            bool result = false; BarRequest request = null; bool hasRequestId;
            int requestId; string line = string.Empty;

            try
            {
                while (true)
                {
                    line = base.DequeueLine();
                    if (string.IsNullOrEmpty(line))
                    {
                        break;
                    }

                    if (parser.Parse(line))
                    {
                        hasRequestId = parser.HasRequestId;
                        if (!hasRequestId)
                        {
                            // Without a request id there is no request to fail, so an error line
                            // only updates the stored error text.
                            if (parser.IsMessage(ErrorMessage.MessageType))
                            {
                                error.Parse(parser);
                            }
                            else
                            {
                                IQFeedRequestManager.ShowStatus(string.Format(IQFeedResources.sUnknownMessage, parser.Line));
                            }

                            result = true;
                            break;
                        }

                        requestId = parser.RequestId;
                        request = requests.FindRequest(requestId);
                        if (request != null && request.Bars != null)
                        {
                            // Error and end lines are checked first because data rows are
                            // recognised only by the request's kind, not by their message type.
                            if (parser.IsMessage(ErrorMessage.MessageType))
                            {
                                error.Parse(parser);
                                FailRequest(request);
                            }
                            else if (parser.IsMessage(MessageParser.EndMessage))
                            {
                                FinishRequest(request);
                            }
                            else if (request.EndOfDay)
                            {
                                dailyBar.Parse(parser);
                                request.AddBar(dailyBar.ToBarData());
                            }
                            else if (request.Intraday)
                            {
                                intervalBar.A(parser);
                                // The base interval set by BuildIntervalRequest tells the interval
                                // parser how to build each bar.
                                request.AddBar(intervalBar.A(request.BaseInterval));
                            }
                            else
                            {
                                IQFeedRequestManager.ShowStatus(string.Format(IQFeedResources.sUnknownMessage, parser.Line));
                            }

                            // Clearing request here keeps the catch block from aborting a request
                            // that was already handled.
                            request = null;
                            result = true;
                            break;
                        }
                    }
                }

                // Pending requests are sent on each call, even when no line was handled.
                SendPendingRequests();
            }
            catch (Exception exception)
            {
                // Only the request in hand when the exception occurred is aborted; the exception
                // is shown either way.
                IQFeedRequestManager.ShowError(exception);

                if (request != null)
                {
                    AbortRequest(request, exception);
                }
            }

            return result;
        }
        public bool AllowPop
        {
            get
            {
                return requests.AllowPop;
            }
        }
        public override bool HH
        {
            get
            {
                return base.HH;
            }
        }
        /// <summary>
        /// All instances share ClientName as their lock identifier.
        /// </summary>
        public override string LockIdentifier
        {
            get
            {
                return ClientName;
            }
        }
        /// <summary>
        /// Chooses the command by interval units. Days and Weeks each have their own command, while
        /// Months, Quarters and Years all use the same one. Any other unit throws
        /// IntervalNotAvailable. The request asks for TotalBars bars and carries the request id
        /// string that the reply lines will lead with.
        /// </summary>
        private string BuildDailyRequest(BarRequest request)
        {
            IQFeedBars bars = request.Bars as IQFeedBars;

            global::CydaRo.SDK.Interval interval = bars.Interval;

            string command = string.Empty;

            switch (interval.Units)
            {
                case global::CydaRo.SDK.IntervalUnits.Days:
                    command = DBB.A(1502);
                    break;
                case global::CydaRo.SDK.IntervalUnits.Weeks:
                    command = DBB.A(1509);
                    break;
                case global::CydaRo.SDK.IntervalUnits.Months:
                    command = DBB.A(1516);
                    break;
                case global::CydaRo.SDK.IntervalUnits.Quarters:
                    command = DBB.A(1516);
                    break;
                case global::CydaRo.SDK.IntervalUnits.Years:
                    command = DBB.A(1516);
                    break;
                default:
                    throw new PSSDKException(PSSDKExceptionCode.IntervalNotAvailable);
            }
            string reqId = LookupRequestId.A(request.Request);

            return string.Format(DBB.A(1523), command, bars.Ticker, bars.TotalBars.ToString(), DBB.A(1566), reqId);
        }
        /// <summary>
        /// Converts the bar interval to a base interval the session supports, possibly raising
        /// barCount. It records that base on the request and expresses it in seconds; for example,
        /// 5 minutes becomes 300. Units other than Minutes and Seconds throw IntervalNotAvailable.
        /// Fixed-schedule markets get a longer command with a day count and session start and end
        /// times; others get the shorter form.
        /// </summary>
        private string BuildIntervalRequest(BarRequest request)
        {
            IQFeedBars bars = request.Bars as IQFeedBars;

            global::CydaRo.SDK.ISymbol symbol = bars.Symbol;
            int barCount = bars.TotalBars;

            IMarketObject market = symbol.MarketObject;
            MarketSessionRange sessionRange = bars.SessionRange;

            Interval baseInterval = this.GetBaseInterval(bars, ref barCount);

            Interval current = request.BaseInterval;
            if (current.CompareTo(baseInterval) != 0)
            {
                // ProcessMessage builds each interval bar from request.BaseInterval, so it must
                // match the interval actually requested.
                request.BaseInterval = baseInterval;
            }

            int seconds = (int)baseInterval.Scale;

            switch (baseInterval.Units)
            {
                case global::CydaRo.SDK.IntervalUnits.Minutes:
                    seconds *= 60;
                    break;
                case global::CydaRo.SDK.IntervalUnits.Seconds:
                    break;
                default:
                    throw new PSSDKException(PSSDKExceptionCode.IntervalNotAvailable);
            }

            string reqId = LookupRequestId.A(request.Request);
            string ticker = symbol.Ticker;

            if (market.FixedSchedule)
            {
                string endTime = string.Empty;
                string startTime = string.Empty;

                DayOfWeek firstDay = market.FirstDayOfWeek;
                TimeSpan start = market.SessionRangeStartTime(firstDay, sessionRange);
                TimeSpan end = market.SessionRangeTimeSpan(firstDay, sessionRange);
                // The end is start plus session length minus one second. For example, a 09:30:00
                // start and a 06:30:00 span give 15:59:59.
                end += start - PSDateTime.OneSecondSpan;

                startTime = string.Format(DBB.A(1569), start.Hours, start.Minutes, start.Seconds);
                endTime = string.Format(DBB.A(1569), end.Hours, end.Minutes, end.Seconds);

                global::GALNENIA.Providers.IQFeed.IQFeedDataSource dataSource = bars.Provider as global::GALNENIA.Providers.IQFeed.IQFeedDataSource;
                // The day count comes from the data source for the chosen base interval and the
                // adjusted bar count.
                int days = dataSource.OH(baseInterval, barCount);

                return string.Format(DBB.A(1606), DBB.A(1681), ticker, seconds.ToString(), days.ToString(), barCount.ToString(), startTime, endTime, DBB.A(1566), reqId);
            }

            return string.Format(DBB.A(1688), DBB.A(1739), ticker, seconds.ToString(), barCount.ToString(), DBB.A(1566), reqId);
        }
        /// <summary>
        /// Returns the interval to request and scales barCount so the same span is still covered.
        /// An interval at or below the session base is used as is. If IsValidBase accepts the
        /// session base, that base is used and the count is multiplied by BarsPerBase.
        /// </summary>
        private Interval GetBaseInterval(IQFeedBars bars, ref int barCount)
        {
            global::CydaRo.SDK.ISymbol symbol = bars.Symbol;
            IMarketObject market = symbol.MarketObject;
            MarketSessionRange sessionRange = bars.SessionRange;

            Interval sessionBase = market.SessionRangeBaseInterval(sessionRange);
            Interval interval = bars.Interval;

            if (interval.CompareTo(sessionBase) <= 0)
            {
                return interval;
            }

            if (interval.IsValidBase(sessionBase))
            {
                barCount = barCount * interval.BarsPerBase(sessionBase);
                return sessionBase;
            }

            // Otherwise it tries divisors from 2 upward and takes the first one whose quotient
            // interval is below the session base. For example, scale 9 against a base of 5 in the
            // same units skips 2, then picks 3: the interval becomes 3 and barCount triples. A
            // scale such as 7 has no divisor between 2 and 6 and throws.
            int divisor = 2;
            int scale = (int)interval.Scale;
            Interval candidate = interval;

            for (; divisor < scale; divisor++)
            {

                if (scale % divisor == 0)
                {
                    candidate.Scale = (uint)(scale / divisor);

                    if (candidate.CompareTo(sessionBase) < 0)
                    {
                        barCount = barCount * divisor;
                        return candidate;
                    }
                }
            }

            throw new PSSDKException(PSSDKExceptionCode.IntervalNotAvailable);
        }
        /// <summary>
        /// Requests with no IQFeedBars, or no longer kept alive, are disposed without being sent. A
        /// request is sent only when it scrolls to Newest and the bars are not already newest;
        /// every other request goes to CompleteRequest without a fetch.
        /// </summary>
        private void SendRequest(BarRequest request)
        {
            IQFeedBars Bars = request.Bars as IQFeedBars;

            if (Bars == null || !request.KeepAlive)
            {
                request.Dispose();
                return;
            }

            bool upToDate = false;
            string command = null;

            lock (Bars)
            {
                try
                {
                    upToDate = request.BarScroll != BarScroll.Newest || Bars.IsNewest;

                    if (!upToDate)
                    {
                        if (Bars.Intraday)
                        {
                            command = BuildIntervalRequest(request);
                        }
                        else
                        {
                            command = BuildDailyRequest(request);
                        }

                        // The request is registered as active before sending, so reply lines can
                        // find it by id as soon as they arrive.
                        requests.AddActiveRequest(request);

                        base.Send(command);
                    }
                }
                catch (Exception ex)
                {
                    // upToDate is cleared so a failed send is not also completed. AbortRequest
                    // runs while the Bars lock is still held.
                    upToDate = false;
                    // report and cleanup.
                    AbortRequest(request, ex);
                }
            }

            // Completion happens outside the Bars lock.
            if (upToDate)
            {
                CompleteRequest(request);
            }
        }
        /// <summary>
        /// Drains the whole pending queue. SendRequest can re-enter this method through
        /// CompleteRequest or AbortRequest, and the loop stops once PopPendingRequest returns null.
        /// </summary>
        private void SendPendingRequests()
        {
            while (true)
            {
                BarRequest pr = requests.PopPendingRequest();
                if (pr == null)
                {
                    return;
                }

                SendRequest(pr);
            }
        }
        private void DisposeRequest(BarRequest request)
        {
            requests.DisposeRequest(request);
        }

        public void CancelRequest(Bars bars)
        {
            // Only a BarRequest attached to the bars is disposed; any other provider request, or
            // none, is ignored.
            BarRequest PR = bars.ProviderRequest as BarRequest;
            if (PR != null)
            {
                DisposeRequest(PR);
            }
        }
        /// <summary>
        /// Nothing is sent here; the request waits until SendPendingRequests next runs, for example
        /// at the end of ProcessMessage.
        /// </summary>
        public void AddRequest(BarRequest request)
        {
            requests.AddPendingRequest(request);
        }
    }
}
