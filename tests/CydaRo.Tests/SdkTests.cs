using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;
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
		public void AccelerationIsTheChangeOfTheVelocity()
		{
			DoubleSeries source = OverlaysBasicTests.Numbers(0, 1, 4, 9, 16);
			DoubleSeries acceleration = null;
			Assert.True(TA.Acceleration(ref acceleration, source, 1));
			Assert.Equal(new[] { 2.0, 2, 2 }, new[] { acceleration[0], acceleration[1], acceleration[2] });
		}

		[Fact]
		public void ASwingNeedsAllItsEarlierBars()
		{
			DoubleSeries high = OverlaysBasicTests.Numbers(1, 2, 3, 5, 4);
			DoubleSeries swing = null;
			Assert.True(TA.Swing(ref swing, SwingType.High, high, high, 1, 2, 1, 10));
			Assert.True(double.IsNaN(swing[0]));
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

		[Fact]
		public void SortingAPartlyFilledSeriesKeepsTheValuesInTheFilledPart()
		{
			DoubleSeries series = new DoubleSeries(4);
			series[0] = 3;
			series[1] = 1;
			series.Filled = 2;

			series.Sort();

			Assert.Equal(1.0, series[0]);
			Assert.Equal(3.0, series[1]);
		}

		[Fact]
		public void AnEmptyStringValueIsNotANumber()
		{
			StringSeries series = new StringSeries(2);
			series[1] = "12";
			series.Filled = 2;

			double dValue;
			Assert.False(series.GetAsDouble(out dValue, 0));
			Assert.True(series.GetAsDouble(out dValue, 1));
			Assert.Equal(12.0, dValue);
		}

		[Fact]
		public void RemovingAMiddleTrackerItemJoinsItsNeighbours()
		{
			TrackerItem first = new Value3OverlayTrackerItem();
			TrackerItem middle = new Value3OverlayTrackerItem();
			TrackerItem last = new Value3OverlayTrackerItem();
			first.Next = middle;
			middle.Next = last;

			middle.RemoveFromTracker();

			Assert.Same(last, first.Next);
			Assert.Same(first, last.Previous);
			Assert.Null(middle.Next);
		}
	}
}
