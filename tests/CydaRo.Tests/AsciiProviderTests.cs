using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using A;
using CydaRo.Client;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>The ASCII provider, loaded by the plug-in manager as the library's provider object, reading bars from text files.</summary>
	[Collection("Client")]
	public class AsciiProviderTests : IDisposable
	{
		readonly ClientFixture fixture;
		readonly TestHost host;
		readonly IDisplayInfo client;
		readonly MarketObject market;

		public AsciiProviderTests(ClientFixture fixture)
		{
			this.fixture = fixture;
			host = new TestHost(fixture.Folder);
			fixture.Clear();
			Start();
			client = PSSDK.ClientManager.CreateDisplayInfo(false, true, false);
			market = ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.Market, "Stocks") as MarketObject;
			string day = "0,114,2,78,0,96";
			market.Schedule = new[] { day, day, day, day, day, day, day };
		}

		void Start()
		{
			BasicValuesTests.Start(host);
			PSSDK.AllowProviderRequests = true;
		}

		void Stop()
		{
			PSSDK.AllowProviderRequests = false;
			BasicValuesTests.Stop();
		}

		public void Dispose()
		{
			client.Dispose();
			Stop();
		}

		/// <summary>The library's provider object holds the provider the plug-in manager loaded, with its one daily interval.</summary>
		static ProviderPlugin Provider(string name)
		{
			ProviderObject providerObject = ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.Provider, name) as ProviderObject;
			return providerObject.Provider;
		}

		string Folder(string name, string file, params string[] lines)
		{
			string folder = Path.Combine(fixture.Folder, name);
			Directory.CreateDirectory(folder);
			File.WriteAllLines(Path.Combine(folder, file), lines);
			return folder;
		}

		internal static void Set(object o, string property, string value)
		{
			var info = o.GetType().GetProperty(property);
			info.SetValue(o, Enum.Parse(info.PropertyType, value), null);
		}

		IBars Request(ProviderPlugin provider, string ticker, Interval interval)
		{
			Symbol symbol = new Symbol { Ticker = ticker, MarketObject = market };
			IBars bars = ((IDataSourcePlugin)provider).CreateBars(client, symbol, interval, 20);
			Wait(bars);
			return bars;
		}

		static void Wait(IBars bars)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (bars.IsRequestPending && watch.ElapsedMilliseconds < 10000)
				Thread.Sleep(20);
			Assert.False(bars.IsRequestPending);
		}

		[Fact]
		public void HistoryBarsScrollBackAndForwardThroughALongFile()
		{
			string[] lines = new string[300];
			DateTime first = new DateTime(2023, 1, 1);
			for (int n = 0; n < lines.Length; n++)
				lines[n] = first.AddDays(n).ToString("MM'/'dd'/'yyyy") + "," + n + "," + n + "," + n + "," + n + ",100";
			ProviderPlugin provider = Provider("Files");
			((dynamic)provider).GetObject(0).RootPath = Folder("Daily", "LONG.txt", lines);
			IDataSourcePlugin source = (IDataSourcePlugin)provider;
			IBars bars = source.CreateHistoryBars(client, new Symbol { Ticker = "LONG", MarketObject = market }, Interval.Daily, 20, BarScroll.Newest);
			Wait(bars);
			Assert.Equal(20, bars.BarsFilled);
			Assert.Equal(299.0, bars.Close(0));

			source.ScrollBars(bars, BarScroll.Back, 10);
			Wait(bars);
			Assert.Equal(new[] { 289.0, 270.0 }, new[] { bars.Close(0), bars.Close(19) });
			source.ScrollBars(bars, BarScroll.Oldest, 0);
			Wait(bars);
			Assert.Equal(new[] { 19.0, 0.0 }, new[] { bars.Close(0), bars.Close(19) });
			source.ScrollBars(bars, BarScroll.Forward, 5);
			Wait(bars);
			Assert.Equal(new[] { 24.0, 5.0 }, new[] { bars.Close(0), bars.Close(19) });
		}

		static List<string> Messages()
		{
			List<string> texts = new List<string>();
			using (IVirtualCollection<IMessage> messages = ClientEnvironment.Messages.GetMessages(new MessageFilter()))
				for (int n = 0; n < messages.Count; n++)
					texts.Add(messages.MoveIndex(n).Message);
			return texts;
		}

		[Fact]
		public void BarsAreReadFromTheFileOfEachIntervalInItsFormat()
		{
			Assert.Equal(PluginNames.ASCIIProvider, PSSDK.PluginManager.FindPluginItem(PluginType.Provider, PluginNames.ASCIIProvider).Name);
			ProviderPlugin provider = Provider("Files");
			dynamic source = provider;
			dynamic daily = source.GetObject(0);
			daily.RootPath = Folder("Daily", "ABC.txt", "Date\tOpen\tHigh\tLow\tClose\tVolume",
				"30.01.2024\t10,5\t11,25\t10\t11\t1200", "31.01.2024\t11\t12,5\t10,75\t12\t1500");
			daily.HeaderLines = 1u;
			Set(daily.Format, "DateType", "DDMMYYYY");
			Set(daily.Format, "DateSeparator", "Dot");
			Set(daily.Format, "FieldSeparator", "Tab");
			Set(daily.Format, "DecimalType", "Comma");

			dynamic minutes = source.CreateObject(null);
			minutes.Interval = new Interval(IntervalUnits.Minutes, 5);
			minutes.FileMask = "*.csv";
			minutes.RootPath = Folder("Minutes", "ABC.csv", "20240131,10:00,12,12.5,11.5,12.25,300", "20240131,10:05,12.25,13,12,12.75,400");
			Set(minutes.Format, "DateType", "YYYYMMDD");
			Set(minutes.Format, "DateSeparator", "None");
			Set(minutes.CreateObject(minutes.GetObject(1)), "Type", "Time");

			IBars bars = Request(provider, "ABC", Interval.Daily);
			Assert.Null(bars.Exception);
			Assert.Equal(2, bars.BarsFilled);
			Assert.Equal(new DateTime(2024, 1, 31), bars.DateTime(0).Date);
			Assert.Equal(new DateTime(2024, 1, 30), bars.DateTime(1).Date);
			Assert.Equal(new[] { 11.0, 12.5, 10.75, 12.0, 1500.0 }, new[] { bars.Open(0), bars.High(0), bars.Low(0), bars.Close(0), bars.Volume(0) });
			Assert.Equal(10.5, bars.Open(1));

			bars = Request(provider, "ABC", new Interval(IntervalUnits.Minutes, 5));
			Assert.Null(bars.Exception);
			Assert.Equal(2, bars.BarsFilled);
			Assert.Equal(new DateTime(2024, 1, 31, 10, 5, 0), bars.DateTime(0));
			Assert.Equal(new DateTime(2024, 1, 31, 10, 0, 0), bars.DateTime(1));
			Assert.Equal(new[] { 12.25, 13.0, 12.0, 12.75, 400.0 }, new[] { bars.Open(0), bars.High(0), bars.Low(0), bars.Close(0), bars.Volume(0) });
		}

		[Fact]
		public void DateAndTimeInOneFieldAreReadWithoutATimeSeparator()
		{
			ProviderPlugin provider = Provider("Files");
			dynamic minutes = ((dynamic)provider).GetObject(0);
			minutes.Interval = new Interval(IntervalUnits.Minutes, 5);
			minutes.RootPath = Folder("Minutes", "XYZ.txt", "20240131 1000,12,12.5,11.5,12.25,300", "20240131 1005,12.25,13,12,12.75,400");
			Set(minutes.Format, "DateType", "YYYYMMDD");
			Set(minutes.Format, "DateSeparator", "None");
			Set(minutes.Format, "TimeSeparator", "None");
			Set(minutes.GetObject(0), "Type", "DateTime");

			IBars bars = Request(provider, "XYZ", new Interval(IntervalUnits.Minutes, 5));
			Assert.Null(bars.Exception);
			Assert.Equal(2, bars.BarsFilled);
			Assert.Equal(new DateTime(2024, 1, 31, 10, 5, 0), bars.DateTime(0));
			Assert.Equal(12.75, bars.Close(0));
		}

		[Fact]
		public void MissingFileAndBadRowEndInTheMessageLog()
		{
			ProviderPlugin provider = Provider("Files");
			dynamic daily = ((dynamic)provider).GetObject(0);
			daily.RootPath = Folder("Daily", "BAD.txt", "01/29/2024,1,2,1,2,100", "01/30/2024,1,2,x,2,100", "01/31/2024,2,3,2,3,100");

			IBars missing = Request(provider, "NONE", Interval.Daily);
			Assert.Equal(PSAnalyticsExceptionCode.DataNotAvailable, ((PSAnalyticsException)missing.Exception).Code);
			IBars bad = Request(provider, "BAD", Interval.Daily);
			Assert.Equal(0, bad.BarsFilled);

			List<string> messages = Messages();
			Assert.Contains(new PSSDKException(PSSDKExceptionCode.FileNotFound, Path.Combine(daily.RootPath, "NONE.txt")).Message, messages);
			Assert.Contains(new PSSDKException(PSSDKExceptionCode.ParseError).Message, messages);
		}

		[Fact]
		public void SettingsAreSavedWithTheLibraryAndReadBack()
		{
			dynamic interval = ((dynamic)Provider("Files")).GetObject(0);
			interval.RootPath = "Quotes";
			interval.Interval = new Interval(IntervalUnits.Minutes, 15);
			Set(interval.Format, "TimeType", "HHMMSS");
			Set(interval.GetObject(5), "Type", "OpenInterest");
			PSSDK.Modified = true;
			PSSDK.ClientManager.SaveAll();

			Stop();
			Start();

			ProviderObject loaded = ClientEnvironment.ObjectManager.GetObject(ObjectType.Provider, "Files") as ProviderObject;
			dynamic read = ((dynamic)loaded.Provider).GetObject(0);
			Assert.Equal("Quotes", read.RootPath);
			Assert.Equal(new Interval(IntervalUnits.Minutes, 15).ToString(), read.Interval.ToString());
			Assert.Equal("HHMMSS", read.Format.TimeType.ToString());
			Assert.Equal("OpenInterest", read.GetObject(5).Type.ToString());
			Assert.Equal(6, read.ObjectCount);
		}
	}
}
