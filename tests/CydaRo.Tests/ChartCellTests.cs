using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using A;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>
	/// The chart cell (GALNENIA.Cells.Charts) as the program makes it in a new window of the workspace, charting the bars
	/// that the ASCII provider reads from the files a test writes, drawn into a bitmap.
	/// </summary>
	[Collection("Client")]
	public class ChartCellTests
	{
		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		readonly ClientFixture fixture;
		readonly string data;

		public ChartCellTests(ClientFixture fixture)
		{
			this.fixture = fixture;
			fixture.Clear();
			data = Path.Combine(fixture.Folder, "Daily");
			Directory.CreateDirectory(data);
		}

		/// <summary>
		/// A daily bar file in the folder: from 1/1/2020 on, the open going up from the base and back every ten bars, the bars
		/// up and down in turn, the volume going up from 100.
		/// </summary>
		internal static void Bars(string sFolder, string symbol, int nBars, double dBase)
		{
			File.WriteAllLines(Path.Combine(sFolder, symbol + ".txt"), Enumerable.Range(0, nBars).Select(i =>
			{
				double open = dBase + i % 10, close = open + (i % 2 == 0 ? 1 : -1);
				return string.Format(CultureInfo.InvariantCulture, "{0:MM/dd/yyyy},{1},{2},{3},{4},{5}",
					new DateTime(2020, 1, 1).AddDays(i), open, Math.Max(open, close) + 1, Math.Min(open, close) - 1, close, 100 + i);
			}));
		}

		/// <summary>
		/// The program on the test's folder; on a new workspace it makes the ASCII provider reading the bar files its data
		/// source, with the symbol given.
		/// </summary>
		internal sealed class Run : IDisposable
		{
			public readonly MainForm Main;

			public Run(string sFolder, string sData, string sSymbol)
			{
				Main = new MainForm(sFolder);
				Program.Start(Main);
				Main.Show();
				if (sData == null)
					return;
				ProviderObject files = (ProviderObject)ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.Provider, "Files");
				((dynamic)files.Provider).GetObject(0).RootPath = sData;
				MarketObject market = (MarketObject)ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.Market, "Stocks");
				market.Schedule = Enumerable.Repeat("0,114,2,78,0,96", 7).ToArray();
				WorkspaceObject workspace = (WorkspaceObject)PSSDK.ClientManager.Workspace;
				workspace.Symbol = null;
				workspace.SymbolText = sSymbol;
				workspace.Interval = Interval.Daily;
				workspace.DataSource = files;
			}

			public WindowForm Window
			{
				get { return (WindowForm)Main.ActiveMdiChild; }
			}

			/// <summary>The chart cell File > New window puts in the window it opens.</summary>
			public dynamic NewChart()
			{
				Main.NewWindow();
				CellPlugin chart = (CellPlugin)Window.FocusItem.Cell;
				Assert.Equal("GALNENIA.Cells.Charts.Chart.ChartCell", chart.GetType().FullName);
				return Show(chart);
			}

			/// <summary>The chart shown at 600 by 400 once its bars are in.</summary>
			public static dynamic Show(CellPlugin chart)
			{
				((Control)chart.Control).Size = new Size(600, 400);
				Settle(chart);
				return chart;
			}

			public void Dispose()
			{
				Main.Dispose();
				Program.Stop();
			}
		}

		/// <summary>Lets the program handle what is pending (layout, repaints and, up to ten seconds, the chart's bar requests).</summary>
		internal static void Settle(object chart = null)
		{
			System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
			do
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			while (watch.ElapsedMilliseconds < 400 || (chart != null && watch.ElapsedMilliseconds < 10000 && Pending((CellPlugin)chart)));
		}

		static bool Pending(CellPlugin chart)
		{
			Tracker tracker = (Tracker)chart.GetType().GetProperty("Tracker").GetValue(chart, null);
			return tracker == null || tracker.DisplayInfo == null || tracker.DisplayInfo.IsRequestPending;
		}

		/// <summary>The canvas the chart draws on.</summary>
		static Control Canvas(dynamic chart)
		{
			object control = ((CellPlugin)chart).Control;
			return (Control)control.GetType().GetProperty("PlotInfo").GetValue(control, null);
		}

		/// <summary>The chart's canvas painted into a bitmap as the window paints it.</summary>
		internal static Bitmap Paint(dynamic chart)
		{
			Control canvas = Canvas(chart);
			Bitmap bitmap = new Bitmap(canvas.Width, canvas.Height);
			using (PaintEventArgs e = new PaintEventArgs(Graphics.FromImage(bitmap), new Rectangle(Point.Empty, canvas.Size)))
				canvas.GetType().GetMethod("OnPaint", Any).Invoke(canvas, new object[] { e });
			return bitmap;
		}

		static int Pixels(Bitmap bitmap, Color color, Rectangle area)
		{
			int n = 0;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
						n++;
			return n;
		}

		static int Pixels(Bitmap bitmap, Color color)
		{
			return Pixels(bitmap, color, new Rectangle(Point.Empty, bitmap.Size));
		}

		internal static object Get(object o, string sName)
		{
			for (Type type = o.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(sName, Any | BindingFlags.DeclaredOnly);
				if (field != null)
					return field.GetValue(o);
				PropertyInfo property = type.GetProperty(sName, Any | BindingFlags.DeclaredOnly);
				if (property != null)
					return property.GetValue(o, null);
			}
			throw new MissingMemberException(o.GetType().Name, sName);
		}

		/// <summary>A (protected) event handler of the chart's canvas, called as the window calls it.</summary>
		static void On(dynamic chart, string sHandler, EventArgs e)
		{
			BasicCellsTests.Raise(Canvas(chart), sHandler, e);
		}

		/// <summary>The bar the chart draws first, at the right end (0 for the newest bar).</summary>
		static int Start(dynamic chart)
		{
			return (int)Get(Get(Canvas(chart), "m_displayRange"), "Start");
		}

		/// <summary>A new pane or symbol page of the chart, added as the settings dialog's New button adds one.</summary>
		static dynamic Create(dynamic chart, object sample)
		{
			return ((object)chart).GetType().GetMethod("CreateObject", new[] { sample.GetType() }).Invoke(chart, new object[] { null });
		}

		/// <summary>A new symbol page of the chart for the symbol given.</summary>
		internal static void AddPage(dynamic chart, string sSymbol)
		{
			dynamic page = Create(chart, chart.ChartSymbolPages[0]);
			page.ChartSymbol.SymbolLink = null;
			page.ChartSymbol.SymbolText = sSymbol;
		}

		internal static string[] Errors()
		{
			MessageFilter filter = new MessageFilter();
			filter.RequiredStyle = MessageStyle.Error;
			using (IVirtualCollection<IMessage> errors = ClientEnvironment.Messages.GetMessages(filter))
				return Enumerable.Range(0, errors.Count).Select(i => errors.MoveIndex(i).Message).ToArray();
		}

		[Fact]
		public void TheChartDrawsTheBarsOfItsSymbolFromTheDataSource()
		{
			Bars(data, "ABC", 40, 10);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				IBars bars = ((Tracker)chart.Tracker).DisplayInfo.Bars(0);
				Assert.Equal("ABC", bars.Symbol.Ticker);
				Assert.Equal(40, bars.BarsFilled);
				Assert.Equal(new[] { 19.0, 18.0 }, new[] { bars.Open(0), bars.Close(0) });
				using (Bitmap bitmap = Paint(chart))
				{
					Assert.True(Pixels(bitmap, Color.Green) > 0);
					Assert.True(Pixels(bitmap, Color.Red) > 0);
				}
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void TheChartScrollsBarByBarAndToEitherEndWithItsKeys()
		{
			Bars(data, "ABC", 300, 10);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				Paint(chart).Dispose();
				int nShown = (int)Get(Get(Canvas(chart), "m_chartStack"), "FullVisibleBars");
				Assert.InRange(nShown, 20, 299);
				Assert.Equal(0, Start(chart));
				On(chart, "OnKeyDown", new KeyEventArgs(Keys.Left));
				On(chart, "OnKeyDown", new KeyEventArgs(Keys.Left));
				Assert.Equal(2, Start(chart));
				On(chart, "OnKeyDown", new KeyEventArgs(Keys.Right));
				Assert.Equal(1, Start(chart));
				On(chart, "OnKeyDown", new KeyEventArgs(Keys.Home));
				Settle(chart);
				Assert.Equal(300 - nShown, Start(chart));
				On(chart, "OnKeyDown", new KeyEventArgs(Keys.End));
				Settle(chart);
				Assert.Equal(0, Start(chart));
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void PanesAndTheirOverlaysAreAddedEditedResizedAndRemoved()
		{
			Bars(data, "ABC", 40, 10);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				dynamic first = chart.ChartPanes[0];
				Assert.Equal("GALNENIA.Overlays.Basic.Candlestick.CandlestickOverlay", first.Overlays[0].OverlayPlugin.GetType().FullName);

				dynamic pane = Create(chart, first);
				chart.UpdateCell();
				Settle(chart);
				Overlay line = pane.Overlays[0];
				Assert.Equal("GALNENIA.Overlays.Basic.Line.LineOverlay", line.OverlayPlugin.GetType().FullName);
				Assert.Equal("Close", line.OverlayPlugin.GetPlugin(0).Item.Name);
				Rectangle rcLower = pane.Pane.Bounds;
				using (Bitmap bitmap = Paint(chart))
					Assert.True(Pixels(bitmap, Color.Blue, rcLower) > 0);

				// the line's value becomes open + close (Add of GALNENIA.Values.Math)
				PSSDK.PluginManager.SetPlugin(line.OverlayPlugin, 0, PSSDK.PluginManager.FindPluginItem(PluginType.Value, "Add"));
				chart.UpdateCell();
				Settle(chart);
				DoubleSeries values = (DoubleSeries)((Tracker)chart.Tracker).DisplayInfo.Values(line.Instance.ValuesIndex);
				Assert.Equal(new[] { 19.0 + 18, 18 + 19 }, new[] { values[0], values[1] });

				// the divider dragged 40 pixels down (it follows the mouse)
				Paint(chart).Dispose();
				int nUpper = first.Height, nLower = pane.Height, y = first.Pane.Bounds.Bottom;
				On(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, y + 2, 0));
				On(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 300, y + 40, 0));
				On(chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 300, y + 40, 0));
				Assert.Equal(new[] { nUpper + 40, nLower - 40 }, new[] { (int)first.Height, (int)pane.Height });

				// a right-click on the line, then a move into the upper pane with no button held, leave the line where it was
				Rectangle rc = pane.Pane.Bounds;
				Point pt;
				using (Bitmap bitmap = Paint(chart))
					pt = Enumerable.Range(rc.Left + rc.Width / 2, rc.Width / 4).SelectMany(x => Enumerable.Range(rc.Top, rc.Height).Select(yLine => new Point(x, yLine)))
						.First(p => bitmap.GetPixel(p.X, p.Y).ToArgb() == Color.Blue.ToArgb());
				On(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, pt.X, pt.Y, 0));
				On(chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, pt.X, pt.Y, 0));
				On(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, pt.X, first.Pane.Bounds.Top + 20, 0));
				Assert.Equal(new[] { 1, 1 }, new[] { (int)first.ObjectCount, (int)pane.ObjectCount });

				pane.RemoveObject(line);
				Assert.Equal(0, pane.ObjectCount);
				chart.RemoveObject(pane);
				chart.UpdateCell();
				Settle(chart);
				Assert.Equal(1, chart.ChartPanes.Count);
				using (Bitmap bitmap = Paint(chart))
					Assert.Equal(0, Pixels(bitmap, Color.Blue));
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void TheCellMenuStepsThroughTheSymbolPages()
		{
			Bars(data, "ABC", 40, 10);
			Bars(data, "XYZ", 50, 100);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				AddPage(chart, "XYZ");
				chart.UpdateCell();
				Settle(chart);
				Assert.Equal("ABC", ((Tracker)chart.Tracker).DisplayInfo.Bars(0).Symbol.Ticker);

				ToolStripMenuItem cell = BasicCellsTests.Item(run.Main.MainMenuStrip.Items, "&Cell");
				foreach (string sStep in new[] { "&Next", "&Previous" })
				{
					cell.ShowDropDown();
					ToolStripMenuItem step = BasicCellsTests.Item(BasicCellsTests.Item(cell.DropDownItems, "&Page").DropDownItems, sStep);
					Assert.True(step.Enabled);
					step.PerformClick();
					cell.HideDropDown();
					Settle(chart);
					IBars bars = ((Tracker)chart.Tracker).DisplayInfo.Bars(0);
					Assert.Equal(sStep == "&Next" ? new[] { 1.0, 50, 108 } : new[] { 0.0, 40, 18 }, new[] { (double)chart.PageIndex, bars.BarsFilled, bars.Close(0) });
				}
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void TheRightClickMenuShowsThePagesAndStepsThem()
		{
			Bars(data, "ABC", 40, 10);
			Bars(data, "XYZ", 50, 100);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				AddPage(chart, "XYZ");
				On(chart, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, 100, 100, 0));
				ContextMenuStrip menu = (ContextMenuStrip)Get(run.Window, "m_menu");
				ToolStripMenuItem page = BasicCellsTests.Item(menu.Items, "&Page");
				Assert.Same(menu, page.GetCurrentParent());
				page.ShowDropDown();
				BasicCellsTests.Item(page.DropDownItems, "&Next").PerformClick();
				menu.Close();
				Assert.Equal(1, (int)chart.PageIndex);
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void ThePageKeysStepTheChartShownAfterEditWorkspaceOK()
		{
			Bars(data, "ABC", 40, 10);
			Bars(data, "XYZ", 50, 100);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				AddPage(chart, "XYZ");
				ToolStripMenuItem cell = BasicCellsTests.Item(run.Main.MainMenuStrip.Items, "&Cell");
				cell.ShowDropDown();
				cell.HideDropDown();
				run.Main.ShowWorkspace();
				Settle(chart);
				Control canvas = Canvas(chart);
				foreach (Keys key in new[] { Keys.F9, Keys.F9 | Keys.Shift, Keys.F9 })
				{
					object[] args = { Message.Create(canvas.Handle, 0x100, (IntPtr)(int)Keys.F9, IntPtr.Zero), key };
					Assert.True((bool)typeof(Control).GetMethod("ProcessCmdKey", Any).Invoke(canvas, args));
					Assert.Equal(key == Keys.F9 ? 1 : 0, (int)chart.PageIndex);
				}
				dynamic other = run.NewChart();
				AddPage(other, "XYZ");
				dynamic[] charts = { chart, other };
				for (int n = 0; n < 2; n++)
				{
					canvas = Canvas(charts[n]);
					canvas.FindForm().Activate();
					object[] args = { Message.Create(canvas.Handle, 0x100, (IntPtr)(int)Keys.F9, IntPtr.Zero), n == 0 ? Keys.F9 | Keys.Shift : Keys.F9 };
					typeof(Control).GetMethod("ProcessCmdKey", Any).Invoke(canvas, args);
				}
				Assert.Equal(0, (int)chart.PageIndex);
				Assert.Equal(1, (int)other.PageIndex);
			}
		}

		[Fact]
		public void AfterANewStartThePageKeysStepTheChartLastClickedAlsoRightAfterAPageIsAdded()
		{
			Bars(data, "ABC", 40, 10);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				AddPage(run.NewChart(), "ABC");
				run.Window.AddCell(PSSDK.PluginManager.FindPluginItem(PluginType.Cell, PluginNames.ChartCell));
				run.Main.SaveAll();
			}
			using (Run run = new Run(fixture.Folder, null, null))
			{
				dynamic[] charts = ((WindowObject)PSSDK.ClientManager.Workspace.GetObject(0)).Table.RootStrip.Children
					.OfType<CydaRo.Client.CellTables.CellItem>().Select(i => i.Cell).OrderByDescending(c => ((dynamic)c).ChartSymbolPages.Count).ToArray();
				Action<int> click = n => On(charts[n], "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 100, 100, 0));
				Action<int, Keys> press = (n, key) =>
				{
					Control canvas = Canvas(charts[n]);
					object[] args = { Message.Create(canvas.Handle, 0x100, (IntPtr)(int)Keys.F9, IntPtr.Zero), key };
					typeof(Control).GetMethod("ProcessCmdKey", Any).Invoke(canvas, args);
				};
				click(0);
				press(0, Keys.F9);
				Assert.Equal(1, (int)charts[0].PageIndex);

				// the second chart clicked, a page added in its settings, OK, F9
				click(1);
				BasicCellsTests.Press(d =>
				{
					((ToolStrip)Get(BasicCellsTests.Find<Control>(d, c => c.GetType().Name == "OS"), "pieceTools")).Items["newToolStripButton"].PerformClick();
					return d.AcceptButton;
				}, () => run.Window.EditCell());
				press(1, Keys.F9);
				Assert.Equal(new[] { 1, 1 }, charts.Select(c => (int)c.PageIndex));

				click(0);
				press(0, Keys.F9 | Keys.Shift);
				Assert.Equal(new[] { 0, 1 }, charts.Select(c => (int)c.PageIndex));
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void TheBarUnderTheMouseIsReportedToTheTrackerCell()
		{
			Bars(data, "ABC", 40, 10);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				run.Window.AddCell(PSSDK.PluginManager.FindPluginItem(PluginType.Cell, "Tracker"));
				ITrackerOwner tracker = (ITrackerOwner)run.Window.FocusItem.Cell;
				Settle(chart);
				Paint(chart).Dispose();
				Control canvas = Canvas(chart);
				int nBarWidth = (int)Get(Get(canvas, "m_chartStack"), "TotalBarSize");
				int[] bars = new int[2];
				for (int n = 0; n < 2; n++)
				{
					Point pt = new Point(canvas.Width / 2 - n * 5 * nBarWidth, canvas.Height / 2);
					Cursor.Position = canvas.PointToScreen(pt);
					On(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, pt.X, pt.Y, 0));
					bars[n] = tracker.Bar;
				}
				Assert.Same(chart.Tracker, tracker.Tracker);
				Assert.InRange(bars[0], 1, 34);
				Assert.Equal(bars[0] + 5, bars[1]);
				Assert.Equal(bars[1], chart.Bar);
				Assert.Equal(10 + (39 - bars[1]) % 10 + ((39 - bars[1]) % 2 == 0 ? 1 : -1), tracker.Tracker.DisplayInfo.Bars(0).Close(tracker.Bar));
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void TheSettingsDialogAddsAPaneThatUndoTakesAwayAndRedoPutsBack()
		{
			Bars(data, "ABC", 40, 10);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				int nInDialog = 0;
				EventHandler idle = null;
				idle = delegate
				{
					Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
					if (dialog == null)
						return;
					Application.Idle -= idle;
					ToolStrip paneTools = (ToolStrip)Get(BasicCellsTests.Find<Control>(dialog, c => c.GetType().Name == "OS"), "paneTools");
					paneTools.Items["newToolStripButton"].PerformClick();
					nInDialog = chart.ChartPanes.Count;
					dialog.AcceptButton.PerformClick();
				};
				ToolStripItemCollection edit = BasicCellsTests.Item(run.Main.MainMenuStrip.Items, "&Edit").DropDownItems;
				Func<string[]> steps = () => edit.Cast<ToolStripItem>().Take(2).Select(i => i.Enabled + " " + i.Text).ToArray();
				string[] before = steps();
				Application.Idle += idle;
				run.Window.EditCell();
				Assert.Equal(2, nInDialog);
				Assert.Equal(2, chart.ChartPanes.Count);
				string[] done = steps();
				run.Main.Undo();
				Assert.Equal(1, chart.ChartPanes.Count);
				Assert.Equal(new[] { before[0], done[0].Replace("True &Undo", "True &Redo") }, steps());
				run.Main.Redo();
				Assert.Equal(2, chart.ChartPanes.Count);
				Assert.Equal(done, steps());
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void AnOverlaysTickInItsPanesListHidesAndShowsItWithAnUndoStepEach()
		{
			Bars(data, "ABC", 40, 10);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				foreach (bool bEnabled in new[] { false, true })
				{
					int nStep = 0;
					EventHandler idle = null;
					idle = delegate
					{
						Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
						CellGrid panes = (top != null && nStep != 1) ? (CellGrid)Get(BasicCellsTests.Find<Control>(top, c => c.GetType().Name == "OS"), "panesGrid") : null;
						if (panes != null && nStep++ == 0)
							panes.GetType().GetMethod("OnKeyDown", Any, null, new[] { typeof(KeyEventArgs) }, null).Invoke(panes, new object[] { new KeyEventArgs(Keys.Return) });
						else if (panes != null)
						{
							Application.Idle -= idle;
							top.AcceptButton.PerformClick();
						}
						else if (top != null)
						{
							// the left button pressed and let go on the candlestick's tick
							Control overlays = (Control)Get(top, "chartItemList");
							foreach (int nMessage in new[] { 0x201, 0x202 })
								typeof(Control).GetMethod("WndProc", Any).Invoke(overlays, new object[] { Message.Create(overlays.Handle, nMessage, (IntPtr)(0x202 - nMessage), (IntPtr)(12 << 16 | 8)) });
							nStep++;
							top.AcceptButton.PerformClick();
						}
					};
					Application.Idle += idle;
					run.Window.EditCell();
					Settle(chart);
					Assert.Equal(bEnabled, ((Overlay)chart.ChartPanes[0].Overlays[0]).Enabled);
					using (Bitmap bitmap = Paint(chart))
						Assert.Equal(bEnabled, Pixels(bitmap, Color.Red) > 0);
				}
				run.Main.Undo();
				Assert.False(((Overlay)chart.ChartPanes[0].Overlays[0]).Enabled);
				Assert.Empty(Errors());
			}
		}

		/// <summary>The symbols the drop-down of a symbol row offers once its symbol-list button has picked the first list.</summary>
		static string[] PickSymbolList(PropertyList list, int nRow)
		{
			list.ActiveRowIndex = nRow;
			SymbolCell symbol = ((SymbolPropertyItem)list.GetItem(nRow)).SymbolCell;
			symbol.GetType().GetMethod("EditSymbolList", Any).Invoke(symbol, null);
			return ((System.Collections.IEnumerable)Get(symbol.CreateDropDown(), "m_items")).Cast<object>().Select(o => (string)Get(o, "Name")).ToArray();
		}

		[Fact]
		public void TheSettingsSymbolListButtonsPickAListWhoseSymbolsTheDropDownsOffer()
		{
			Bars(data, "ABC", 40, 10);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				((SymbolListObject)ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.SymbolList, "Symbols")).Tickers = "ABC XYZ";
				CellPlugin chart = run.NewChart();
				chart.Activate();
				string[] onData = null, onPage = null;
				int nStep = 0;
				EventHandler idle = null;
				idle = delegate
				{
					Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
					if (top != null && top.GetType().Name == "ObjectRebindView")
						top.AcceptButton.PerformClick();
					else if (top != null && nStep == 0)
					{
						nStep = 1;
						onData = PickSymbolList(BasicCellsTests.Find<PropertyList>(top, l => l.Parent.GetType().Name == "ChartCellPropertyListForm"), 1);
						((ObjectItem)BasicCellsTests.Find<CellGrid>(top, g => g.GetType().Name == "IS").GetRow(0)).EditCell(null);
						Application.Idle -= idle;
						top.AcceptButton.PerformClick();
					}
					else if (top != null && nStep == 1 && top.GetType() == typeof(Form))
					{
						nStep = 2;
						onPage = PickSymbolList(BasicCellsTests.Find<PropertyList>(top, l => true), 0);
						top.AcceptButton.PerformClick();
					}
				};
				Application.Idle += idle;
				run.Window.EditCell();
				Assert.Equal(new[] { "ABC", "XYZ" }, onData.Take(2));
				Assert.Equal(new[] { "ABC", "XYZ" }, onPage.Take(2));
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void TheChartsIntervalBoxLoadsTheBarsOfTheIntervalChosen()
		{
			Bars(data, "ABC", 40, 10);
			string minutes = Path.Combine(fixture.Folder, "Minutes");
			Directory.CreateDirectory(minutes);
			File.WriteAllLines(Path.Combine(minutes, "ABC.txt"), new[] { "01/02/2020,10:00,12,13,11,12.5,300", "01/02/2020,10:05,12.5,14,12,13.5,400" });
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic fives = ((dynamic)((ProviderObject)((WorkspaceObject)PSSDK.ClientManager.Workspace).DataSource).Provider).CreateObject(null);
				fives.Interval = new Interval(IntervalUnits.Minutes, 5);
				fives.RootPath = minutes;
				AsciiProviderTests.Set(fives.CreateObject(fives.GetObject(1)), "Type", "Time");
				dynamic chart = run.NewChart();
				run.NewChart();

				// the user picks 5 Minutes in the first chart's interval box while the other chart is the active one
				IntervalCellControl box = ((dynamic)Get(Get(((CellPlugin)chart).Control, "m_dataTools"), "cellInterval")).ICC;
				BasicCellsTests.Raise(box, "OnGotFocus", EventArgs.Empty);
				box.IntervalData.Interval = new Interval(IntervalUnits.Minutes, 5);
				box.IntervalCell.Changed();
				Settle(chart);
				IBars bars = ((Tracker)chart.Tracker).DisplayInfo.Bars(0);
				Assert.Equal(new Interval(IntervalUnits.Minutes, 5).ToString(), bars.Interval.ToString());
				Assert.Equal(new[] { 2, 13.5 }, new[] { bars.BarsFilled, bars.Close(0) });

				// then types Daily into the box's text and presses Enter
				BasicCellsTests.Raise(box, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, box.Height / 2, 0));
				TextBox text = BasicCellsTests.Find<TextBox>(box, t => true);
				text.Text = "Daily";
				BasicCellsTests.Raise(text, "OnKeyDown", new KeyEventArgs(Keys.Return));
				Settle(chart);
				bars = ((Tracker)chart.Tracker).DisplayInfo.Bars(0);
				Assert.Equal(new[] { Interval.Daily.ToString(), "40" }, new[] { bars.Interval.ToString(), bars.BarsFilled.ToString() });
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void TheChartItsPanesOverlaysAndPagesAreSavedWithTheWorkspace()
		{
			Bars(data, "ABC", 40, 10);
			Bars(data, "XYZ", 50, 100);
			using (Run run = new Run(fixture.Folder, data, "ABC"))
			{
				dynamic chart = run.NewChart();
				dynamic pane = Create(chart, chart.ChartPanes[0]);
				PSSDK.PluginManager.SetPlugin(((Overlay)pane.Overlays[0]).OverlayPlugin, 0, PSSDK.PluginManager.FindPluginItem(PluginType.Value, "Add"));
				AddPage(chart, "XYZ");
				chart.UpdateCell();
				Settle(chart);
				run.Main.SaveAll();
				Assert.Empty(Errors());
			}
			using (Run run = new Run(fixture.Folder, null, null))
			{
				WindowObject window = (WindowObject)PSSDK.ClientManager.Workspace.GetObject(0);
				dynamic chart = Run.Show(window.Table.RootStrip.GetCellPlugin(CellPluginStyle.None, null, false, false));
				Assert.Equal(2, chart.ChartPanes.Count);
				Assert.Equal("Candlestick", ((Overlay)chart.ChartPanes[0].Overlays[0]).OverlayPlugin.Item.Name);
				Assert.Equal("Add", ((Overlay)chart.ChartPanes[1].Overlays[0]).OverlayPlugin.GetPlugin(0).Item.Name);
				Assert.Equal(2, chart.ChartSymbolPages.Count);
				Assert.Equal("XYZ", chart.ChartSymbolPages[1].ChartSymbol.SymbolText);
				Assert.Equal(40, ((Tracker)chart.Tracker).DisplayInfo.Bars(0).BarsFilled);
				Assert.Empty(Errors());
			}
		}

		[Fact]
		public void WithoutBarsTheChartShowsWhyAndDrawsNone()
		{
			Bars(data, "ABC", 40, 10);
			using (Run run = new Run(fixture.Folder, data, "NONE"))
			{
				string sStatus;
				dynamic chart = run.NewChart();
				IDisplayInfo display = ((Tracker)chart.Tracker).DisplayInfo;
				Assert.Equal("NONE", display.BarsName(0, true, false, out sStatus));
				Assert.Equal(PSAnalyticsException.GetMessageFormat(PSAnalyticsExceptionCode.DataNotAvailable), sStatus);
				Assert.Equal(new PSSDKException(PSSDKExceptionCode.FileNotFound, Path.Combine(data, "NONE.txt")).Message, Errors().Single());
				using (Bitmap bitmap = Paint(chart))
					Assert.Equal(0, Pixels(bitmap, Color.Green) + Pixels(bitmap, Color.Red));

				((WorkspaceObject)PSSDK.ClientManager.Workspace).DataSource = null;
				chart = run.NewChart();
				display = ((Tracker)chart.Tracker).DisplayInfo;
				Assert.Null(display.Bars(0));
				display.BarsName(0, true, false, out sStatus);
				Assert.Equal("Data not available", sStatus);
				using (Bitmap bitmap = Paint(chart))
					Assert.Equal(0, Pixels(bitmap, Color.Green) + Pixels(bitmap, Color.Red));
			}
		}
	}
}
