using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using A;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using Microsoft.Win32;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>
	/// The program with IQFeed as its workspace's data source: the provider starts the IQConnect stand-in (bin/IQConnect.exe)
	/// on free ports, which answers from the data files written here.
	/// </summary>
	[Collection("Client")]
	public class IQFeedProgramTests
	{
		static readonly DateTime Day = new DateTime(2025, 3, 14);
		readonly ClientFixture fixture;

		public IQFeedProgramTests(ClientFixture fixture)
		{
			this.fixture = fixture;
			fixture.Clear();
		}

		/// <summary>IQFeed set to free ports, and the IQConnect stand-in it starts from bin answering from the data folder given.</summary>
		internal static void UseFeed(string data)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\DTN\IQFeed\Startup"))
				foreach (string port in new[] { "AdminPort", "Level1Port", "LookupPort" })
				{
					TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
					listener.Start();
					key.SetValue(port, ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
					listener.Stop();
				}
			Environment.SetEnvironmentVariable("IQCONNECT_DATA", data);
			Environment.CurrentDirectory = Path.GetDirectoryName(ClientFixture.BuiltPlugins);
		}

		/// <summary>The chart of the window the program shows, once its bars are in as the condition says.</summary>
		static IBars ChartBars(MainForm main, Func<IBars, bool> condition)
		{
			CellPlugin chart = (CellPlugin)((WindowForm)main.ActiveMdiChild).FocusItem.Cell;
			((Control)chart.Control).Size = new Size(600, 400);
			Tracker tracker = (Tracker)chart.GetType().GetProperty("Tracker").GetValue(chart, null);
			Stopwatch watch = Stopwatch.StartNew();
			IBars bars;
			while (((bars = tracker.DisplayInfo.Bars(0)) == null || !condition(bars)) && watch.Elapsed.TotalSeconds < 30)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return bars;
		}

		[Fact]
		public void ANewWindowsChartGetsDailyAndIntradayBarsThroughTheLookupPort()
		{
			string data = Path.Combine(fixture.Folder, "Feed"), directory = Environment.CurrentDirectory;
			Directory.CreateDirectory(data);
			File.WriteAllLines(Path.Combine(data, "DEF.daily.txt"), Enumerable.Range(0, 5).Select(i => string.Format(CultureInfo.InvariantCulture,
				"{0:yyyy-MM-dd},{1},{2},{3},{1},100", Day.AddDays(i - 4), 10 + i, 11 + i, 9 + i)));
			File.WriteAllLines(Path.Combine(data, "DEF.intraday.txt"), Enumerable.Range(0, 30).Select(i => string.Format(CultureInfo.InvariantCulture,
				"{0:yyyy-MM-dd HH:mm:ss},{1},{1},{1},{1},10", Day.AddHours(9.5).AddMinutes(i), 20 + i)));
			UseFeed(data);
			MainForm main = new MainForm(fixture.Folder);
			try
			{
				Program.Start(main);
				main.Show();
				ObjectLibrary library = ClientEnvironment.ObjectManager;
				((MarketObject)library.CreateObject(null, ObjectType.Market, "US")).Schedule = Enumerable.Repeat("0,114,2,78,0,96", 7).ToArray();
				ProviderObject feed = (ProviderObject)library.CreateObject(null, ObjectType.Provider, "Feed");
				PSSDK.PluginManager.SetPlugin(feed, 0, PSSDK.PluginManager.FindPluginItem(PluginType.Provider, "IQFeed"));
				WorkspaceObject workspace = (WorkspaceObject)PSSDK.ClientManager.Workspace;
				workspace.Symbol = null;
				workspace.SymbolText = "DEF";
				workspace.Interval = Interval.Daily;
				workspace.DataSource = feed;
				main.NewWindow();

				IBars bars = ChartBars(main, b => b.BarsFilled == 5);
				Assert.Equal(new[] { 14.0, 10.0 }, new[] { bars.Close(0), bars.Close(4) });
				Assert.Equal(Day, bars.DateTime(0).Date);

				workspace.Interval = new Interval(IntervalUnits.Minutes, 5);
				PSSDK.BroadcastMessage(MessageCode.ObjectChanged, new ObjectChangedMessageArgs(workspace, true));
				main.ShowWorkspace();
				bars = ChartBars(main, b => b.BarsFilled == 6);
				Assert.Equal(new[] { 45.0, 49.0, 50.0 }, new[] { bars.Open(0), bars.Close(0), bars.Volume(0) });
				Assert.Equal(Day.AddHours(9).AddMinutes(55), bars.DateTime(0));
			}
			finally
			{
				main.Dispose();
				Program.Stop();
				Environment.CurrentDirectory = directory;
				Environment.SetEnvironmentVariable("IQCONNECT_DATA", null);
			}
		}

		[Fact]
		public void AnIntervalBoxDropsDownItsIntervalsAndTakesTheOneChosen()
		{
			MainForm main = new MainForm(fixture.Folder);
			try
			{
				Program.Start(main);
				main.Show();
				IntervalCellControl box = new IntervalCellControl(CellStyle.NoLinks) { Size = new Size(200, 30) };
				main.Controls.Add(box);
				box.Refresh();
				ListBox list = null;
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
				timer.Tick += (s, e) =>
				{
					DropDownForm drop = Application.OpenForms.OfType<DropDownForm>().FirstOrDefault(f => f.Visible);
					if (drop != null)
					{
						timer.Stop();
						list = (ListBox)drop.Control;
						list.SelectedIndex = list.Items.Count - 1;
						drop.DoClose(DialogResult.OK);
					}
				};
				timer.Start();
				box.Cell.OnMouseDown(box.ClientRectangle, new MouseEventArgs(MouseButtons.Left, 1, box.Width - 2, box.Height / 2, 0));
				timer.Dispose();
				Assert.Equal(8, list.Items.Count);
				Assert.Equal(7 * list.ItemHeight, list.Height);
				Assert.Equal(Interval.Daily, ((IntervalCellData)box.Cell.Data).Interval);
			}
			finally
			{
				main.Dispose();
				Program.Stop();
			}
		}
	}
}
