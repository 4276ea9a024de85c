/*
 * A mutable record of one market update: ask, bid and trade prices, each with a size and a time,
 * plus a direction and a set of type flags, tied to the IQuotes it belongs to. An unset price or
 * size reads as NaN rather than 0, so it can't be mistaken for a real zero value. An unset time
 * reads as DateTime.MinValue. The type flags decide which of the three stored times TickTime
 * reports. Setting one value never changes the others.
 */
using System;

namespace CydaRo.SDK.Plugins
{
    public class Tick : ITick
    {
        private double m_dAsk;
        private double m_dBid;
        private double m_dTrade;
        private double m_dAskSize;
        private double m_dBidSize;
        private double m_dTradeSize;
        /// <summary>
        /// This has no setter, so it is fixed by whichever constructor ran.
        /// </summary>
        private IQuotes m_quote;
        private TickDirection m_tickDir;
        private TickType m_tickType;
        private DateTime m_askTime;
        private DateTime m_bidTime;
        private DateTime m_tradeTime;

        /// <summary>
        /// Starts with no market data: NaN prices and sizes, MinValue times, an Inactive direction
        /// and a None type.
        /// </summary>
        public Tick(IQuotes quotes)
        {
            m_dAsk = double.NaN;
            m_dBid = double.NaN;
            m_dTrade = double.NaN;
            m_dAskSize = double.NaN;
            m_dBidSize = double.NaN;
            m_dTradeSize = double.NaN;
            m_quote = quotes;
            m_tickDir = TickDirection.Inactive;
            m_tickType = TickType.None;
            m_askTime = DateTime.MinValue;
            m_bidTime = DateTime.MinValue;
            m_tradeTime = DateTime.MinValue;
        }

        /// <summary>
        /// Copies every field of other. The IQuotes reference is shared, so both ticks point at the
        /// same quotes object.
        /// </summary>
        public Tick(Tick other)
        {
            m_dAsk = other.m_dAsk;
            m_dBid = other.m_dBid;
            m_dTrade = other.m_dTrade;
            m_dAskSize = other.m_dAskSize;
            m_dBidSize = other.m_dBidSize;
            m_dTradeSize = other.m_dTradeSize;

            m_quote = other.m_quote;
            m_tickDir = other.m_tickDir;
            m_tickType = other.m_tickType;

            m_askTime = other.m_askTime;
            m_bidTime = other.m_bidTime;
            m_tradeTime = other.m_tradeTime;
        }

        /// <summary>
        /// Stored as given with no check. AskTime and TickType are not touched, so they must be set
        /// separately for TickTime to report the ask time.
        /// </summary>
        public double Ask
        {
            get
            {
                return m_dAsk;
            }
            set
            {
                m_dAsk = value;
            }
        }

        public double AskSize
        {
            get
            {
                return m_dAskSize;
            }
            set
            {
                m_dAskSize = value;
            }
        }

        public DateTime AskTime
        {
            get
            {
                return m_askTime;
            }
            set
            {
                m_askTime = value;
            }
        }

        public double Bid
        {
            get
            {
                return m_dBid;
            }
            set
            {
                m_dBid = value;
            }
        }

        public double BidSize
        {
            get
            {
                return m_dBidSize;
            }
            set
            {
                m_dBidSize = value;
            }
        }

        public DateTime BidTime
        {
            get
            {
                return m_bidTime;
            }
            set
            {
                m_bidTime = value;
            }
        }

        public IQuotes Quotes
        {
            get
            {
                return m_quote;
            }
        }

        /// <summary>
        /// Only stored here; nothing in this type works it out from price changes.
        /// </summary>
        public TickDirection TickDirection
        {
            get
            {
                return m_tickDir;
            }
            set
            {
                m_tickDir = value;
            }
        }

        /// <summary>
        /// Trade time wins when any bit of TickType.Trade is set. Ask and then Bid win only when
        /// all of their bits are set. For example, a tick typed Ask|Trade returns TradeTime, and
        /// one typed Ask|Bid returns AskTime.
        /// </summary>
        public DateTime TickTime
        {
            get
            {
                if ((m_tickType & TickType.Trade) != 0)
                {
                    return m_tradeTime;
                }
                else if ((m_tickType & TickType.Ask) == TickType.Ask)
                {
                    return m_askTime;
                }
                else if ((m_tickType & TickType.Bid) == TickType.Bid)
                {
                    return m_bidTime;
                }
                else
                {
                    // Any type without trade, ask or bid flags falls back to the trade time.
                    return m_tradeTime;
                }
            }
        }

        public TickType TickType
        {
            get
            {
                return m_tickType;
            }
            set
            {
                m_tickType = value;
            }
        }

        public double Trade
        {
            get
            {
                return m_dTrade;
            }
            set
            {
                m_dTrade = value;
            }
        }

        public double TradeSize
        {
            get
            {
                return m_dTradeSize;
            }
            set
            {
                m_dTradeSize = value;
            }
        }

        public DateTime TradeTime
        {
            get
            {
                return m_tradeTime;
            }
            set
            {
                m_tradeTime = value;
            }
        }
    }
}
