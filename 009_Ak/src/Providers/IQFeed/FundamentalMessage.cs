/*
 * Applies a fundamentals line to the fundamentals object of a symbol that the request manager
 * already tracks. Parse looks up the ticker in field 1 and takes the symbol's lock only long
 * enough to read its Fundamentals reference. It then assigns every field under the fundamentals
 * object's own lock and raises the change notification after releasing that lock. Lines for
 * unknown tickers, and symbols whose Fundamentals is not an IQFeedFundamentals, are dropped
 * without error. The two split fields are decoded by ParseSplitFactor into a factor and a date.
 */
using GALNENIA.Providers.IQFeed;
using System;

namespace A
{
    internal static class FundamentalMessage
    {
        public static readonly string MessageType;
        private static readonly char[] SplitSeparators;
        static FundamentalMessage()
        {
            MessageType = DBB.A(1866);
            char[] separators;
            separators = new char[1];
            separators[0] = ' ';
            SplitSeparators = separators;
        }
        /// <summary>
        /// Expects "&lt;factor&gt; &lt;date&gt;", where the date is the last 10 characters and a
        /// single space sits just before it. On null text, text of 11 characters or fewer, or no
        /// space at that position, it returns DateTime.MinValue and the factor stays NaN. If the
        /// factor parses but the date does not, it still returns MinValue, and the factor holds
        /// whatever FeedFieldParser.B wrote.
        /// </summary>
        public static DateTime ParseSplitFactor(string text, out double factor)
        {
            DateTime dt;
            factor = double.NaN;

            if (text != null)
            {
                int length = text.Length;
                if (length > 11)
                {
                    // For a 15-character text, split is 4: index 4 must be the space, the factor
                    // is parsed from characters 0 to 3, and the date from index 5 through the
                    // remaining 10 characters.
                    int split = length - 11;
                    if (text[split] == ' ' && FeedFieldParser.B(out factor, text, 0, split) && FeedFieldParser.A(out dt, text, split + 1))
                    {
                        return dt;
                    }
                }
            }

            return DateTime.MinValue;
        }
        public static void Parse(MessageParser parser)
        {
            int count = parser.FieldCount;
            // 56 fields are required because the highest index read below is 55.
            if (count < 56)
            {
                throw new global::CydaRo.SDK.PSSDKException(global::CydaRo.SDK.PSSDKExceptionCode.ParseError);
            }
            string ticker = parser.GetField(1);
            IQFeedRequestManager manager = IQFeedRequestManager.GetInstance(false);

            global::CydaRo.SDK.Plugins.SymbolData symbolData = manager.FindSymbolData(ticker);
            if (symbolData == null)
            {
                return;
            }
            IQFeedFundamentals fundamentals;

            // The symbol lock covers only reading the Fundamentals reference. The field writes are
            // guarded by the fundamentals object's own lock.
            lock (symbolData)
            {
                fundamentals = symbolData.Fundamentals as IQFeedFundamentals;
            }

            if (fundamentals == null)
            {
                return;
            }

            // Any exception from field parsing or from the notification is discarded. Fields
            // assigned before the throw keep their new values, and the notification is skipped
            // when the throw happens inside the lock.
            try
            {
                double factor;
                string text;
                DateTime dt;

                lock (fundamentals)
                {
                    // Each property is filled from a fixed field index. GetDate is used for dates,
                    // GetInt for integer codes, GetField for raw text, and GetDouble for numbers,
                    // which become NaN when unparsable.
                    fundamentals._52WeekHigh = parser.GetDouble(5);
                    fundamentals._52WeekHighDate = parser.GetDate(45);
                    fundamentals._52WeekLow = parser.GetDouble(6);
                    fundamentals._52WeekLowDate = parser.GetDate(46);
                    fundamentals.AverageVolume = parser.GetDouble(4);
                    fundamentals.BalanceSheetDate = parser.GetDate(31);
                    fundamentals.Beta = parser.GetDouble(27);
                    fundamentals.CalendarYearHigh = parser.GetDouble(7);
                    fundamentals.CalendarYearHighDate = parser.GetDate(47);
                    fundamentals.CalendarYearLow = parser.GetDouble(8);
                    fundamentals.CalendarYearLowDate = parser.GetDate(48);
                    fundamentals.CompanyName = parser.GetField(24);
                    fundamentals.CouponRate = parser.GetDouble(51);
                    fundamentals.CurrentAssets = parser.GetDouble(29);
                    fundamentals.CurrentLiabilities = parser.GetDouble(30);
                    fundamentals.DividendAmount = parser.GetDouble(10);
                    fundamentals.DividendRate = parser.GetDouble(11);
                    fundamentals.DividendYield = parser.GetDouble(9);
                    fundamentals.EPS5YearGrowthPercent = parser.GetDouble(21);
                    fundamentals.EPSCurrentYear = parser.GetDouble(19);
                    fundamentals.EPSNextYear = parser.GetDouble(20);
                    fundamentals.ExchangeRoot = parser.GetField(55);
                    fundamentals.ExdividendDate = parser.GetDate(13);
                    fundamentals.ExpirationDate = parser.GetDate(52);
                    fundamentals.FiscalYearEnd = parser.GetInt(22);
                    fundamentals.FormatCode = parser.GetField(39);
                    fundamentals.HistoricalVolatility = parser.GetDouble(42);
                    fundamentals.InstitutionalPercent = parser.GetDouble(26);
                    fundamentals.LastDividendDate = parser.GetDate(12);
                    fundamentals.LEAPS = parser.GetField(28);
                    fundamentals.ListedMarket = parser.GetField(44);
                    fundamentals.LongtermDebt = parser.GetDouble(32);
                    fundamentals.MaturityDate = parser.GetDate(50);
                    fundamentals.NAICS = parser.GetInt(54);
                    fundamentals.Precision = parser.GetInt(40);
                    fundamentals.PriceEarningsRatio = parser.GetDouble(3);
                    fundamentals.RootOptionSymbols = parser.GetField(25);
                    fundamentals.SecurityType = parser.GetField(43);
                    fundamentals.SharesOutstanding = parser.GetDouble(33);
                    fundamentals.ShortInterest = parser.GetDouble(17);
                    fundamentals.SIC = parser.GetInt(41);
                    fundamentals.StrikePrice = parser.GetDouble(53);
                    fundamentals.YearEndClose = parser.GetDouble(49);
                    // Fields 35 and 36 each hold a split as factor-plus-date text. An absent or
                    // malformed one stores NaN (or B's output) and DateTime.MinValue.
                    text = parser.GetField(35);
                    dt = FundamentalMessage.ParseSplitFactor(text, out factor);
                    fundamentals.SplitFactor1 = factor;
                    fundamentals.SplitFactor1Date = dt;
                    text = parser.GetField(36);
                    dt = FundamentalMessage.ParseSplitFactor(text, out factor);
                    fundamentals.SplitFactor2 = factor;
                    fundamentals.SplitFactor2Date = dt;
                }

                // Runs after the lock is released, so listeners that lock the fundamentals object
                // are not held up by this thread.
                fundamentals.NotifyFundamentalsChanged();
            }
            catch { }
        }
    }
}
