namespace A
{
    using CydaRo.SDK;
    using CydaRo.SDK.Plugins;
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

        public static void Parse(HAB message)
        {
            if (message.B < 0x43)
            {
                throw new PSSDKException(PSSDKExceptionCode.MismatchDataStreamVersion);
            }
            string symbol = message.fm(1);
            WAB source = WAB.OH(false);
            SymbolData data = source.FindSymbolData(symbol);
            if (data == null)
            {
                return;
            }
            QAB quotes;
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
                quotes = data.Quotes as QAB;
            }
            if (quotes == null)
            {
                return;
            }
            try
            {
                bool updateDaily = false;
                tick = new CydaRo.SDK.Plugins.Tick(quotes);
                tickID = message.fm(0x11);
                directionCode = message.fl(14);
                tick.TickDirection = ToTickDirection(directionCode);
                type = ToTickType(tickID) | TickType.Quote;
                askTime = DateTime.MinValue;
                bidTime = DateTime.MinValue;
                tradeDate = message.A(0x1e);
                tradeTime = DateTime.MinValue;
                if (tradeDate != DateTime.MinValue)
                {
                    askTime = message.C(0x39);
                    if (askTime != DateTime.MinValue)
                    {
                        askTime = new DateTime(tradeDate.Year, tradeDate.Month, tradeDate.Day, askTime.Hour, askTime.Minute, askTime.Second);
                    }
                    bidTime = message.C(0x38);
                    if (bidTime != DateTime.MinValue)
                    {
                        bidTime = new DateTime(tradeDate.Year, tradeDate.Month, tradeDate.Day, bidTime.Hour, bidTime.Minute, bidTime.Second);
                    }
                    tradeTimeText = message.fm(0x41);
                    if (!string.IsNullOrEmpty(tradeTimeText))
                    {
                        FE.C(out tradeTime, tradeTimeText);
                    }
                    else if (!string.IsNullOrEmpty(tickID))
                    {
                        FE.C(out tradeTime, tickID, 0);
                    }
                    if (tradeTime != DateTime.MinValue)
                    {
                        tradeTime = new DateTime(tradeDate.Year, tradeDate.Month, tradeDate.Day, tradeTime.Hour, tradeTime.Minute, tradeTime.Second);
                    }
                }
                tick.Ask = message.fk(11);
                tick.AskSize = message.fk(13);
                tick.AskTime = askTime;
                tick.Bid = message.fk(10);
                tick.BidSize = message.fk(12);
                tick.BidTime = bidTime;
                if ((type & TickType.ExtendedTrade) == TickType.ExtendedTrade)
                {
                    tick.Trade = message.fk(0x20);
                    updateDaily = true;
                }
                else
                {
                    tick.Trade = message.fk(3);
                    if ((type & TickType.Trade) == TickType.Trade)
                    {
                        updateDaily = true;
                    }
                }
                tick.TradeSize = message.fk(7);
                tick.TradeTime = tradeTime;
                try
                {
                    quotes.EnterLock();
                    if (updateDaily || double.IsNaN(quotes.DailyClose))
                    {
                        quotes.DailyClose = message.fk(3);
                        quotes.DailyHigh = message.fk(8);
                        quotes.DailyLow = message.fk(9);
                        quotes.DailyOpen = message.fk(0x13);
                        quotes.DailyVolume = message.fk(6);
                        quotes.OpenInterest = message.fl(0x12);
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
