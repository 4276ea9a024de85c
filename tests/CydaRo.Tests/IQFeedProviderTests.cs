using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using A;
using CydaRo.Client;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using Microsoft.Win32;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>
	/// The IQFeed provider as the plug-in manager loads it, the workspace's data source, against the IQConnect stand-in
	/// (bin/IQConnect.exe) that it starts itself, on free ports set in IQFeed's registry key, answering from data files
	/// written here: ABC (daily bars, quote rows, fundamentals) and DEF (daily and one-minute bars).
	/// </summary>
	[Collection("Client")]
	public class IQFeedProviderTests : IDisposable
	{
		const string StartupKey = @"Software\DTN\IQFeed\Startup";
		static readonly string[] PortNames = { "AdminPort", "Level1Port", "LookupPort" };
		static readonly DateTime Day = new DateTime(2025, 3, 14);
		static readonly string Bin = Path.GetDirectoryName(ClientFixture.BuiltPlugins);

		readonly TestHost host;
		readonly string data = Path.Combine(Path.GetTempPath(), "IQFeedData_" + Guid.NewGuid().ToString("N"));
		readonly string directory = Environment.CurrentDirectory;
		readonly string[] savedPorts = new string[3];
		readonly Type manager;
		readonly IDataSourcePlugin source;
		readonly MarketObject market;
		readonly Client client = new Client();

		public IQFeedProviderTests(ClientFixture fixture)
		{
			WriteData();
			TcpListener[] listeners = PortNames.Select(n => new TcpListener(IPAddress.Loopback, 0)).ToArray();
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(StartupKey))
			{
				for (int i = 0; i < 3; i++)
				{
					savedPorts[i] = key.GetValue(PortNames[i]) as string;
					listeners[i].Start();
					key.SetValue(PortNames[i], ((IPEndPoint)listeners[i].LocalEndpoint).Port.ToString());
				}
			}
			foreach (TcpListener listener in listeners)
				listener.Stop();
			Environment.SetEnvironmentVariable("IQCONNECT_DATA", data);
			Environment.CurrentDirectory = Bin;

			host = new TestHost(fixture.Folder);
			fixture.Clear();
			BasicValuesTests.Start(host);
			PSSDK.AllowProviderRequests = true;
			PSSDK.MessageLog.Clear();

			ObjectLibrary library = ClientEnvironment.ObjectManager;
			market = library.CreateObject(null, ObjectType.Market, "US") as MarketObject;
			market.Schedule = new[] { "0,288", "0,114,2,78,0,96", "0,114,2,78,0,96", "0,114,2,78,0,96", "0,114,2,78,0,96", "0,114,2,78,0,96", "0,288" };
			PluginItem item = PSSDK.PluginManager.FindPluginItem(PluginType.Provider, "IQFeed");
			ProviderObject provider = new ProviderObject();
			PSSDK.PluginManager.SetPlugin(provider, 0, item);
			provider.Name = "IQFeed";
			library.InsertObject(null, provider, null);
			WorkspaceObject workspace = PSSDK.ClientManager.Workspace as WorkspaceObject;
			workspace.DataSource = provider;
			source = workspace.DataSource.Provider as IDataSourcePlugin;
			manager = item.Type.Assembly.GetType("GALNENIA.Providers.IQFeed.IQFeedRequestManager");
		}

		public void Dispose()
		{
			Process feed = Feed;
			PSSDK.AllowProviderRequests = false;
			BasicValuesTests.Stop();
			if (feed != null && !feed.WaitForExit(10000))
				feed.Kill();
			Environment.CurrentDirectory = directory;
			Environment.SetEnvironmentVariable("IQCONNECT_DATA", null);
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(StartupKey))
			{
				for (int i = 0; i < 3; i++)
				{
					if (savedPorts[i] != null)
						key.SetValue(PortNames[i], savedPorts[i]);
					else
						key.DeleteValue(PortNames[i], false);
				}
			}
			Directory.Delete(data, true);
			Assert.Empty(host.Errors);
		}

		[Fact]
		public void FeedIsStartedAndConnectedAndStartedAgainAfterItExits()
		{
			List<string> providers = new List<string>();
			PSSDK.PluginManager.ForEachPlugin(PluginType.Provider, TypeStyles.Full, item => providers.Add(item.Name));
			Assert.Contains("IQFeed", providers);

			source.Connect();
			Wait(() => source.ConnectionStatus == ConnectionStatus.Connected);
			Process first = Feed;

			first.Kill();
			Wait(() => source.ConnectionStatus == ConnectionStatus.Disconnected);
			source.CreateQuotes(client, Ticker("ABC"));
			Wait(() => source.ConnectionStatus == ConnectionStatus.Connected);
			Assert.NotEqual(first.Id, Feed.Id);
		}

		[Fact]
		public void QuoteRowsUpdateTheChartsLastBar()
		{
			IBars bars = source.CreateBars(client, Ticker("ABC"), Interval.Daily, 20);
			IQuotes quotes = bars.Quotes;
			Wait(() => quotes.LastTick != null && quotes.LastTick.Trade == 130.25 && bars.Close(0) == 130.25);
			Assert.Equal(128, bars.Close(1));
			Assert.Equal(131.5, bars.High(0));
			Assert.Equal(131.5, quotes.DailyHigh);
			Assert.Equal(30, quotes.DailyVolume);
			Assert.Equal(128, quotes.PriorDailyClose);
			Assert.Equal(new DateTime(2025, 3, 14, 10, 0, 2), quotes.LastTick.TradeTime);
		}

		/// <summary>A chart asking again (its window maximized) releases its bars before its new display asks for new ones.</summary>
		[Fact]
		public void QuotesArriveAgainWhenAChartAsksForItsBarsAgain()
		{
			IBars bars = source.CreateHistoryBars(client, Ticker("ABC"), Interval.Daily, 20, BarScroll.Newest);
			Wait(() => client.Ticks > 0 && bars.Quotes.LastTick.Trade == 130.25);
			source.RemoveChild(client, bars);
			Client again = new Client();
			source.CreateHistoryBars(again, Ticker("ABC"), Interval.Daily, 40, BarScroll.Newest);
			Wait(() => again.Ticks > 0);
		}

		[Fact]
		public void DailyAndIntradayBarsComeFromTheLookupPort()
		{
			IBars daily = source.CreateHistoryBars(client, Ticker("DEF"), Interval.Daily, 20, BarScroll.Newest);
			IBars minutes = source.CreateHistoryBars(client, Ticker("DEF"), new Interval(IntervalUnits.Minutes, 5), 20, BarScroll.Newest);
			Wait(() => daily.BarsFilled == 20 && minutes.BarsFilled == 20);

			Assert.Equal(129, daily.Close(0));
			Assert.Equal(Day, daily.DateTime(0).Date);
			Assert.Equal(110, daily.Close(19));
			Assert.Equal(Day.AddHours(15).AddMinutes(55), minutes.DateTime(0));
			Assert.Equal(Minute(385), minutes.Open(0), 6);
			Assert.Equal(Minute(389) + 0.05, minutes.High(0), 6);
			Assert.Equal(Enumerable.Range(385, 5).Sum(i => 100 + i), minutes.Volume(0));
		}

		/// <summary>A second chart on the symbol and interval of a filled one copies its bars.</summary>
		[Fact]
		public void ASecondChartOnTheSameSymbolAndIntervalGetsTheBars()
		{
			Interval minutes = new Interval(IntervalUnits.Minutes, 5);
			IBars first = source.CreateHistoryBars(client, Ticker("DEF"), minutes, 20, BarScroll.Newest);
			Wait(() => first.BarsFilled == 20 && !first.IsRequestPending);
			IBars second = source.CreateHistoryBars(new Client(), Ticker("DEF"), minutes, 20, BarScroll.Newest);
			Wait(() => second.BarsFilled == 20);
			Assert.Equal(first.Close(19), second.Close(19));
		}

		[Fact]
		public void FundamentalFieldsArriveFromLevel1()
		{
			IFundamentals fundamentals = source.CreateFundamentals(client, Ticker("ABC"));
			Wait(() => fundamentals.CompanyName == "ABC Industries");
			Assert.Equal(17.5, fundamentals.PriceEarningsRatio);
			Assert.Equal(130, fundamentals._52WeekHigh);
			Assert.Equal(Day, fundamentals._52WeekHighDate);
			Assert.Equal(99, fundamentals._52WeekLow);
		}

		[Fact]
		public void UnknownSymbolEndsInTheProvidersErrorMessage()
		{
			IBars bars = source.CreateBars(client, Ticker("NOPE"), Interval.Daily, 20);
			Wait(() => Errors().Any(m => m == "Invalid symbol. (NOPE)"));
			Assert.Equal("IQFeed - Server message: Invalid symbol.", bars.Exception.Message);
		}

		[Fact]
		public void NoFeedEndsInTheProvidersErrorMessage()
		{
			Environment.CurrentDirectory = data;
			manager.GetField("reportConnectErrors", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
			try
			{
				source.Connect();
				Wait(() => Errors().Any());
				Assert.Equal(ConnectionStatus.Disconnected, source.ConnectionStatus);
			}
			finally
			{
				manager.GetField("canLaunchFeed", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
			}
		}

		[Fact]
		public void LookupLinesAreReadByRequestIdWithTheirEndMarkerErrorsAndMalformedBars()
		{
			Assembly assembly = manager.Assembly;
			object parser = Activator.CreateInstance(assembly.GetType("A.MessageParser"), true);
			object error = Activator.CreateInstance(assembly.GetType("A.ErrorMessage"), true);
			object bar = Activator.CreateInstance(assembly.GetType("A.DailyBarMessage"), true);

			Assert.True((bool)Call(parser, "Parse", "12,!ENDMSG!,"));
			Assert.Equal(12, Get(parser, "RequestId"));
			Assert.True((bool)Call(parser, "IsMessage", "!ENDMSG!"));

			Call(parser, "Parse", "12,E,!NO_DATA!,");
			Call(error, "Parse", parser);
			Assert.Equal("!NO_DATA!", Get(error, "Text"));

			Call(parser, "Parse", "E,Unknown command.,");
			Assert.False((bool)Get(parser, "HasRequestId"));

			Call(parser, "Parse", "12,2025-03-14 00:00:00,2,1,");
			TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => Call(bar, "Parse", parser));
			Assert.Equal(PSSDKExceptionCode.ParseError, ((PSSDKException)e.InnerException).Code);
		}

		Process Feed
		{
			get { return manager.GetField("feedProcess", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) as Process; }
		}

		ISymbol Ticker(string ticker)
		{
			return new Symbol { Ticker = ticker, MarketObject = market };
		}

		static double Minute(int i)
		{
			return 100 + i * 0.01;
		}

		static object Call(object target, string method, object argument)
		{
			return target.GetType().GetMethods().First(m => m.Name == method && m.GetParameters().Length == 1).Invoke(target, new[] { argument });
		}

		static object Get(object target, string property)
		{
			return target.GetType().GetProperty(property).GetValue(target);
		}

		static string[] Errors()
		{
			MessageFilter filter = new MessageFilter();
			filter.Context = "IQFeed";
			filter.RequiredStyle = MessageStyle.Error;
			using (IVirtualCollection<IMessage> messages = PSSDK.MessageLog.GetMessages(filter))
			{
				string[] texts = new string[messages.Count];
				for (int i = 0; i < texts.Length; i++)
					texts[i] = messages.MoveIndex(i).Message;
				return texts;
			}
		}

		static void Wait(Func<bool> condition)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition() && watch.Elapsed.TotalSeconds < 30)
				Thread.Sleep(100);
			Assert.True(condition());
		}

		/// <summary>Thirty weekdays of daily bars to Day, closing 100 to 129 (high close + 1, low close - 1), for ABC and DEF;
		/// DEF's one-minute bars of Day (9:30 to 15:59); ABC's three trades of Day and its fundamentals.</summary>
		void WriteData()
		{
			Directory.CreateDirectory(data);
			string[] daily = new string[30];
			DateTime date = Day;
			for (int i = 29; i >= 0; date = date.AddDays(date.DayOfWeek == DayOfWeek.Monday ? -3 : -1), i--)
				daily[i] = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd},{1},{2},{3},{1},{4}", date, 100 + i, 101 + i, 99 + i, 1000 + i);
			File.WriteAllLines(Path.Combine(data, "ABC.daily.txt"), daily);
			File.WriteAllLines(Path.Combine(data, "DEF.daily.txt"), daily);
			File.WriteAllLines(Path.Combine(data, "DEF.intraday.txt"), Enumerable.Range(0, 390).Select(i => string.Format(CultureInfo.InvariantCulture,
				"{0:yyyy-MM-dd HH:mm:ss},{1},{2},{3},{1},{4}", Day.AddHours(9.5).AddMinutes(i), Minute(i), Minute(i) + 0.05, Minute(i) - 0.05, 100 + i)));
			File.WriteAllLines(Path.Combine(data, "ABC.quotes.txt"), new[] {
				"2025-03-14 10:00:00,130.5,10,130.4,130.6,5,5", "2025-03-14 10:00:01,131.5,15,131.4,131.6,5,5", "2025-03-14 10:00:02,130.25,5,130.2,130.3,5,5" });
			File.WriteAllLines(Path.Combine(data, "ABC.fundamentals.txt"), new[] { "Company Name,ABC Industries", "PE,17.5" });
		}

		sealed class Client : IProviderChildClient, IDataSourceSink
		{
			public object ClientObject { get; set; }
			public IDataSourceSink DataSourceSink { get { return this; } set { } }
			public void OnBarsChanged(IDataSourcePlugin dataSource, object clientObject, IBars bars, BarScroll barScroll, int nBars) { }
			public void OnFundamentalsChanged(IDataSourcePlugin dataSource, object clientObject, IFundamentals fundamentals) { }
			public int Ticks;
			public void OnTick(IDataSourcePlugin dataSource, object clientObject, ITick tick) { Ticks++; }
			public void OnRequestAborted(IProviderPlugin provider, object clientObject, IProviderChild child) { }
		}
	}
}
