using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace A
{
	/// <summary>An interval bar of a lookup answer: time stamp (the bar's end), high, low, open, close, total and period volume.</summary>
	internal class IntervalBarMessage
	{
		private double close = double.NaN;
		private double high = double.NaN;
		private double low = double.NaN;
		private double open = double.NaN;
		private double volume = double.NaN;
		private DateTime date = DateTime.MinValue;

		public void A(MessageParser parser)
		{
			if (parser.FieldCount < 7)
				throw new PSSDKException(PSSDKExceptionCode.ParseError);
			date = parser.GetDashedDateTime(0);
			high = parser.GetDouble(1);
			low = parser.GetDouble(2);
			open = parser.GetDouble(3);
			close = parser.GetDouble(4);
			volume = parser.GetDouble(6);
		}

		public BarData A(Interval baseInterval)
		{
			BarData data = new BarData();
			data.Close = close;
			data.DateTime = date - baseInterval.TimeSpan;
			data.High = high;
			data.Low = low;
			data.Open = open;
			data.Volume = volume;
			return data;
		}
	}
}
