using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using Xunit;

namespace CydaRo.Tests
{
	public class SdkTests
	{
		[Fact]
		public void PSSDKStaticsLoadFromTheStringTableAndResources()
		{
			Assert.NotNull(PSSDK.Version);
			Assert.NotNull(PSSDK.CopyBitmap);
			Assert.Equal(PSSDK.CopyBitmap.Width + 8, PSSDK.DefaultButtonSize.Width);
			Assert.NotNull(PSSDK.GetFont(FontType.MessageLog));
			Assert.False(string.IsNullOrEmpty(PSSDK.Unnamed));
			Assert.Equal("Interval", PropertyName.Interval);
		}

		[Fact]
		public void AverageOfADoubleSeries()
		{
			DoubleSeries series = new DoubleSeries(5);
			for (int i = 0; i < 5; i++)
				series[i] = i + 1;
			series.Filled = 5;

			double average;
			Assert.True(TA.Average(out average, series, 3, 2));
			Assert.Equal(4.0, average);
			Assert.False(TA.Average(out average, series, 3, 3));
			Assert.True(double.IsNaN(average));
		}

		[Fact]
		public void IntervalIsParsedAndPrinted()
		{
			Interval interval = Interval.Parse("5 Minutes");
			Assert.Equal(IntervalUnits.Minutes, interval.Units);
			Assert.Equal(5u, interval.Scale);
			Assert.Equal("5 Minutes", interval.ToString());
			Assert.Equal(Interval.Daily, Interval.Parse("Daily"));
		}

		[Fact]
		public void UnknownIntervalUnitsRaiseTheResourceMessage()
		{
			PSSDKException e = Assert.Throws<PSSDKException>(() => Interval.Parse("5 Fortnights"));
			Assert.Equal(PSSDKExceptionCode.InvalidString, e.Code);
			Assert.Equal(PSSDKException.GetMessageFormat(PSSDKExceptionCode.InvalidString), e.Message);
			Assert.False(string.IsNullOrEmpty(e.Message));
		}
	}
}
