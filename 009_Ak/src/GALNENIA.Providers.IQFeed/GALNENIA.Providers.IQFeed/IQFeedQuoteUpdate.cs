namespace A
{
    using CydaRo.SDK;
    using CydaRo.SDK.Plugins;
    using GALNENIA.Providers.IQFeed;
    using System;
    using System.Runtime.CompilerServices;

    internal static class IQFeedQuoteUpdate
    {
        public static readonly string MessageId = DBB.A(4);

        private static TickDirection ToTickDirection(int code)
        {
            switch (code)
            {
                case 0xad:
                    return TickDirection.Up;

                case 0xaf:
                    return TickDirection.Down;

                case 0xb7:
                    return TickDirection.Same;
            }
            return TickDirection.None;
        }

        private static TickType ToTickType(string tickID)
        {
            if (!string.IsNullOrEmpty(tickID))
            {
                char ch = tickID[tickID.Length - 1];
                switch (ch)
                {
                    case 'T':
                        return TickType.Other | TickType.Ask | TickType.Bid | TickType.ExtendedTrade;

                    case 'a':
                        return TickType.Other | TickType.Ask;

                    case 'b':
                        return TickType.Other | TickType.Ask | TickType.Bid;

                    case 'o':
                        return TickType.Other;

                    case 't':
                        return TickType.Other | TickType.Ask | TickType.Bid | TickType.Trade;
                }
            }
            return TickType.None;
        }

        public static void Parse(MessageParser message)
        {
            if (message.FieldCount < 0x43)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidVersion);
            }
            string symbol = message.GetField(1);
            IQFeedRequestManager source = IQFeedRequestManager.GetInstance(false);
            SymbolData data = source.FindSymbolData(symbol);
            if (data == null)
            {
                return;
            }
            IQFeedQuotes quotes;
            CydaRo.SDK.Plugins.Tick tick;
            string tickID;
            int directionCode;
            TickType type;
            DateTime askTime;
            DateTime bidTime;
            DateTime tradeDate;
            DateTime tradeTime;
            string tradeTimeText;
            ITick lastTick;
            lock (data)
            {
                quotes = data.Quotes as IQFeedQuotes;
            }
            if (quotes == null)
            {
                return;
            }
            try
            {
                bool updateDaily = false;
                tick = new CydaRo.SDK.Plugins.Tick(quotes);
                tickID = message.GetField(0x11);
                directionCode = message.GetInt(14);
                tick.TickDirection = ToTickDirection(directionCode);
                type = ToTickType(tickID) | TickType.Quote;
                askTime = DateTime.MinValue;
                bidTime = DateTime.MinValue;
                tradeDate = message.GetDate(0x1e);
                tradeTime = DateTime.MinValue;
                if (tradeDate != DateTime.MinValue)
                {
                    askTime = message.GetTimeStamp(0x39);
                    if (askTime != DateTime.MinValue)
                    {
                        askTime = new DateTime(tradeDate.Year, tradeDate.Month, tradeDate.Day, askTime.Hour, askTime.Minute, askTime.Second);
                    }
                    bidTime = message.GetTimeStamp(0x38);
                    if (bidTime != DateTime.MinValue)
                    {
                        bidTime = new DateTime(tradeDate.Year, tradeDate.Month, tradeDate.Day, bidTime.Hour, bidTime.Minute, bidTime.Second);
                    }
                    tradeTimeText = message.GetField(0x41);
                    if (!string.IsNullOrEmpty(tradeTimeText))
                    {
                        FeedFieldParser.C(out tradeTime, tradeTimeText);
                    }
                    else if (!string.IsNullOrEmpty(tickID))
                    {
                        FeedFieldParser.C(out tradeTime, tickID, 0);
                    }
                    if (tradeTime != DateTime.MinValue)
                    {
                        tradeTime = new DateTime(tradeDate.Year, tradeDate.Month, tradeDate.Day, tradeTime.Hour, tradeTime.Minute, tradeTime.Second);
                    }
                }
                tick.Ask = message.GetDouble(11);
                tick.AskSize = message.GetDouble(13);
                tick.AskTime = askTime;
                tick.Bid = message.GetDouble(10);
                tick.BidSize = message.GetDouble(12);
                tick.BidTime = bidTime;
                if ((type & TickType.ExtendedTrade) == TickType.ExtendedTrade)
                {
                    tick.Trade = message.GetDouble(0x20);
                    updateDaily = true;
                }
                else
                {
                    tick.Trade = message.GetDouble(3);
                    if ((type & TickType.Trade) == TickType.Trade)
                    {
                        updateDaily = true;
                    }
                }
                tick.TradeSize = message.GetDouble(7);
                tick.TradeTime = tradeTime;
                try
                {
                    quotes.EnterLock();
                    if (updateDaily || double.IsNaN(quotes.DailyClose))
                    {
                        quotes.DailyClose = message.GetDouble(3);
                        quotes.DailyHigh = message.GetDouble(8);
                        quotes.DailyLow = message.GetDouble(9);
                        quotes.DailyOpen = message.GetDouble(0x13);
                        quotes.PriorDailyClose = message.GetDouble(0x14);
                        quotes.DailyVolume = message.GetDouble(6);
                        quotes.OpenInterest = message.GetInt(0x12);
                    }
                    lastTick = quotes.LastTick;
                    if ((lastTick == null) || (lastTick.Trade != tick.Trade))
                    {
                        type |= TickType.TradeChange;
                    }
                    tick.TickType = type;
                    quotes.LastTick = tick;
                }
                finally
                {
                    quotes.ExitLock();
                }
                if (updateDaily)
                {
                    data.UpdateBars(quotes);
                }
                quotes.NotifyTick();
            }
            catch
            {
            }
        }
    }
}
