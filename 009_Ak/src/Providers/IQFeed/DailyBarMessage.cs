/*
 * Holds one daily bar read from a comma-split feed line and copies it into a BarData for the bar
 * request that is waiting for it. Parse must run before ToBarData or the getters. Until it does,
 * prices and volume read NaN, open interest 0 and the date DateTime.MinValue. Each Parse assigns
 * all seven fields, so reusing one instance across lines leaves no values from an earlier line.
 */
using System;

namespace A
{
    internal class DailyBarMessage
    {
        public static readonly string MessageType = DBB.A(1762);
        private double close = double.NaN;
        private double high = double.NaN;
        private double low = double.NaN;
        private double open = double.NaN;
        private int openInterest;
        private double volume = double.NaN;
        private DateTime date = DateTime.MinValue;

        public DailyBarMessage() { }

        public void Parse(MessageParser parser)
        {
            int count = parser.FieldCount;
            // Seven fields are needed because indexes 0 through 6 are read. The indexes count from
            // the field after any request id, which MessageParser skips for both FieldCount and
            // GetField.
            if (count < 7)
            {
                throw new global::CydaRo.SDK.PSSDKException(global::CydaRo.SDK.PSSDKExceptionCode.ParseError);
            }
            // Field layout: 0 date, 1 high, 2 low, 3 open, 4 close, 5 volume, 6 open interest. A
            // price or volume field that does not parse becomes NaN through GetDouble.
            close = parser.GetDouble(4);
            high = parser.GetDouble(1);
            low = parser.GetDouble(2);
            open = parser.GetDouble(3);
            openInterest = parser.GetInt(6);
            // The date must be exactly "yyyy-MM-dd HH:mm:ss" (19 characters); any other shape
            // gives DateTime.MinValue.
            date = parser.GetDashedDateTime(0);
            volume = parser.GetDouble(5);
        }
        /// <summary>
        /// Builds a new BarData on each call, so the bar handed to a request is separate from this
        /// reused parse buffer.
        /// </summary>
        public global::CydaRo.SDK.Plugins.BarData ToBarData()
        {
            global::CydaRo.SDK.Plugins.BarData data = new global::CydaRo.SDK.Plugins.BarData();
            data.Close = close;
            data.Date = date;
            data.High = high;
            data.Low = low;
            data.Open = open;
            data.OpenInterest = openInterest;
            data.Volume = volume;
            return data;
        }
        public double Close
        {
            get
            {
                return close;
            }
        }
        public double High
        {
            get
            {
                return high;
            }
        }
        public double Low
        {
            get
            {
                return low;
            }
        }
        public double Open
        {
            get
            {
                return open;
            }
        }
        public int OpenInterest
        {
            get
            {
                return openInterest;
            }
        }
        public DateTime Date
        {
            get
            {
                return date;
            }
        }
        public double Volume
        {
            get
            {
                return volume;
            }
        }
    }
}
