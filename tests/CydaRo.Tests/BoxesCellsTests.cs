using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using A;
using CydaRo.Client;
using CydaRo.Client.CellTables;
using CydaRo.Client.Objects;
using CydaRo.Client.Plugins;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>The quote sheet and block chart cells of GALNENIA.Cells.Boxes, added to a window of the program as its Cell menu does.</summary>
	[Collection("Client")]
	public class BoxesCellsTests : IDisposable
	{
		const string QuoteSheet = "Quote Sheet", BlockChart = "Block Chart";
		readonly ClientFixture fixture;
		MainForm form;

		public BoxesCellsTests(ClientFixture fixture)
		{
			this.fixture = fixture;
			fixture.Clear();
			Start();
		}

		void Start()
		{
			form = new MainForm(fixture.Folder);
			Program.Start(form);
			form.Show();
		}

		/// <summary>Releases the data the cells asked the provider for while it is there, then stops.</summary>
		void Stop()
		{
			IWorkspaceObject workspace = PSSDK.ClientManager.Workspace;
			for (int i = 0; i < workspace.ObjectCount; i++)
				foreach (CellItem item in ((WindowObject)workspace.GetObject(i)).Table.RootStrip.Children.OfType<CellItem>())
				{
					CellPlugin cell = item.Cell as CellPlugin;
					IObjectParent<SymbolSectionsPage> pages = cell as IObjectParent<SymbolSectionsPage>;
					for (int n = 0; pages != null && n < pages.ObjectCount; n++)
						for (GridRowCollection rows = pages.GetObject(n).Rows; rows.RowCount > 0; )
							rows.RemoveRow(0).Dispose();
					cell.Dispose();
				}
			Program.Stop();
			form.Dispose();
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>A workspace reading daily bars from text files ("ABC 10 11": two closes of ABC) for its list of symbols, and a window of it.</summary>
		WindowForm Desk(string tickers, params string[] closes)
		{
			ObjectLibrary library = ClientEnvironment.ObjectManager;
			MarketObject market = library.CreateObject(null, ObjectType.Market, "Stocks") as MarketObject;
			string day = "0,114,2,78,0,96";
			market.Schedule = new[] { day, day, day, day, day, day, day };
			ProviderObject files = library.CreateObject(null, ObjectType.Provider, "Files") as ProviderObject;
			string folder = Path.Combine(fixture.Folder, "Daily");
			Directory.CreateDirectory(folder);
			foreach (string[] fields in closes.Select(c => c.Split(' ')))
				File.WriteAllLines(Path.Combine(folder, fields[0] + ".txt"), fields.Skip(1).Select((c, n) => "01/2" + (n + 5) + "/2024,1,9,1," + c + ",100").ToArray());
			((dynamic)files.Provider).GetObject(0).RootPath = folder;
			SymbolListObject list = library.CreateObject(null, ObjectType.SymbolList, "Watch") as SymbolListObject;
			list.ObjectRefList[0].Object = market;
			list.Tickers = tickers;
			WorkspaceObject workspace = PSSDK.ClientManager.Workspace as WorkspaceObject;
			workspace.Interval = Interval.Daily;
			workspace.Symbol = null;
			workspace.SymbolText = "ABC";
			workspace.DataSource = files;
			form.NewWindow();
			return form.MdiChildren[0] as WindowForm;
		}

		/// <summary>Adds the cell as the Cell menu does, its page showing the symbol list, its last column the closes (or its default, Net %).</summary>
		static CellPlugin Add(WindowForm window, string name, bool bNetPercent = false)
		{
			window.AddCell(PSSDK.PluginManager.FindPluginItem(PluginType.Cell, name));
			CellPlugin cell = window.FocusItem.Cell as CellPlugin;
			Page(cell).SymbolSections[0].ObjectRefList[0].Object = ClientEnvironment.ObjectManager.GetObject(ObjectType.SymbolList, "Watch");
			IObjectParent<Overlay> overlays = (IObjectParent<Overlay>)cell;
			if (!bNetPercent)
			{
				overlays.RemoveObject(overlays.GetObject(overlays.ObjectCount - 1));
				overlays.CreateObject(null);
			}
			cell.UpdateDataLink();
			return cell;
		}

		static SymbolSectionsPage Page(CellPlugin cell)
		{
			return ((dynamic)cell).SelectedPage;
		}

		/// <summary>The symbol rows of the cell's page: the ticker and each column's text, once the cell drew what its data source gave.</summary>
		static List<string[]> Rows(CellPlugin cell)
		{
			List<string[]> rows = null;
			Stopwatch watch = Stopwatch.StartNew();
			do
			{
				PSSDK.BroadcastMessage(MessageCode.UpdateUI, null);
				((Control)cell.Control).Refresh();
				Application.DoEvents();
				GridRowCollection page = Page(cell).Rows;
				int columns = ((IObjectParent<Overlay>)cell).ObjectCount;
				rows = Enumerable.Range(0, page.RowCount).Select(n => page.GetRow(n) as SymbolRow).Where(r => r != null)
					.Select(r => new[] { r.Ticker }.Concat(Enumerable.Range(0, columns).Select(c => r.GetCellData(c).DisplayText)).ToArray()).ToList();
				Thread.Sleep(20);
			}
			while (rows.Any(r => r.Contains(string.Empty)) && watch.ElapsedMilliseconds < 5000);
			return rows;
		}

		static void Click(Control control, System.Drawing.Point point)
		{
			BasicCellsTests.Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
		}

		static string LinkedTicker(CellPlugin cell)
		{
			return ((DataLinkOwner)cell.SelfDataLink).Link.GetSymbol(0, false).Ticker;
		}

		static ToolStripButton SortButton(CellPlugin chart)
		{
			return (ToolStripButton)((Control)chart.Control).Controls.OfType<ToolStrip>().Single().Items[2];
		}

		/// <summary>The block chart of the workspace's first window, as the program shows it now.</summary>
		static CellPlugin ShownBlockChart()
		{
			return ((WindowObject)PSSDK.ClientManager.Workspace.GetObject(0)).Table.RootStrip.Children.OfType<CellItem>().Select(i => (CellPlugin)i.Cell).Single(c => c.Item.Name == BlockChart);
		}

		[Fact]
		public void QuoteSheetFillsARowForEachSymbolAndAColumnForEachOverlay()
		{
			CellPlugin sheet = Add(Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18"), QuoteSheet);
			Assert.Equal(new[] { new[] { "ABC", "ABC", "11.00" }, new[] { "XYZ", "XYZ", "18.00" } }, Rows(sheet));

			CellGrid grid = ((Control)sheet.Control).Controls[0].Controls.OfType<CellGrid>().Single();
			System.Drawing.Rectangle bounds;
			Click(grid, new System.Drawing.Point(40, Enumerable.Range(0, grid.Height).First(y => grid.GetRowFromPoint(new System.Drawing.Point(40, y), out bounds) == 2)));
			Assert.Equal("XYZ", LinkedTicker(sheet));
		}

		[Fact]
		public void QuoteSheetSortsItsRowsByTheSortOverlayAndPutsThemBackWhenItStops()
		{
			CellPlugin sheet = Add(Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18"), QuoteSheet);
			Rows(sheet);
			OverlaySort sort = ((IObjectParent<OverlaySort>)sheet).CreateObject(null);
			sort.Overlay = ((IObjectParent<Overlay>)sheet).GetObject(1);
			sort.SortOrder = SortOrder.Descending;
			((dynamic)sheet).Sort = true;
			sheet.UpdateDataLink();
			Assert.Equal(new[] { "XYZ", "ABC" }, Rows(sheet).Select(r => r[0]));
			GridRowCollection page = Page(sheet).Rows;
			Assert.Equal(new[] { "XYZ", "ABC" }, Enumerable.Range(0, page.RowCount).Select(page.GetRow).OfType<SymbolRow>().OrderBy(r => r.Top).Select(r => r.Ticker));

			sort.Enabled = false;
			sheet.UpdateDataLink();
			Assert.Equal(new[] { "ABC", "XYZ" }, Rows(sheet).Select(r => r[0]));
		}

		[Fact]
		public void SortOrderPageChoosesTheOverlayToSortBy()
		{
			CellPlugin sheet = Add(Desk("ABC", "ABC 10 11"), QuoteSheet);
			((IObjectParent<OverlaySort>)sheet).CreateObject(null);
			PluginUserControl form = (PluginUserControl)sheet.CreateForm();
			form.Plugin = sheet;
			form.UpdateData(false);
			OverlaySortList list = BasicCellsTests.Find<OverlaySortList>(form, l => true);
			System.Drawing.Rectangle bounds;
			System.Drawing.Point cell = Enumerable.Range(0, 400).SelectMany(y => Enumerable.Range(0, 400).Select(x => new System.Drawing.Point(x, y)))
				.First(p => list.GetRowFromPoint(p, out bounds) == 0 && list.GetColumnFromPoint(p, out bounds) == 1);
			Click(list, cell);
			BasicCellsTests.Raise(list, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, cell.X, cell.Y, 0));
			form.UpdateData(true);
			Assert.Same(((IObjectParent<Overlay>)sheet).GetObject(1), ((IObjectParent<OverlaySort>)sheet).GetObject(0).Overlay);
			form.Dispose();
		}

		[Fact]
		public void BlockChartFillsABlockForEachSymbolAndPickingOneSetsItsSymbol()
		{
			CellPlugin chart = Add(Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18"), BlockChart);
			((dynamic)chart).ActiveOverlayIndex = 0;
			Assert.Equal(new[] { new[] { "ABC", "11.00" }, new[] { "XYZ", "18.00" } }, Rows(chart));

			UserControl blocks = ((Control)chart.Control).Controls[0].Controls.OfType<UserControl>().Single();
			Click(blocks, new System.Drawing.Point(blocks.Width - 2, 2));
			Assert.Equal("XYZ", LinkedTicker(chart));
		}

		[Fact]
		public void BlockChartSortedBeforeItsDataArrivesShowsItsBlocksInOrderAlsoAfterANewStart()
		{
			CellPlugin chart = Add(Desk("ABC XYZ", "ABC 10 30", "XYZ 20 18"), BlockChart);
			((dynamic)chart).ActiveOverlayIndex = 0;
			SortButton(chart).PerformClick();
			Rows(chart);
			Assert.Equal(new[] { "XYZ", "ABC" }, Rows(chart).Select(r => r[0]));
			form.SaveAll();
			Stop();
			Start();
			chart = ShownBlockChart();
			Rows(chart);
			Assert.Equal(new[] { "XYZ", "ABC" }, Rows(chart).Select(r => r[0]));
		}

		[Fact]
		public void ASortedBlockChartListsItsOverlaysByNameWithTheActiveOneChosenAfterANewStart()
		{
			CellPlugin chart = Add(Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18"), BlockChart, true);
			((IObjectParent<Overlay>)chart).CreateObject(null);
			((dynamic)chart).ActiveOverlayIndex = 1;
			SortButton(chart).PerformClick();
			form.SaveAll();
			Stop();
			Start();
			chart = ShownBlockChart();
			ToolStripComboBox overlays = (ToolStripComboBox)((Control)chart.Control).Controls.OfType<ToolStrip>().Single().Items[1];
			Assert.Equal(new[] { "Net %", "Close" }, overlays.Items.Cast<object>());
			Assert.Equal(1, overlays.SelectedIndex);
		}

		[Fact]
		public void ASortedBlockChartStaysSortedAfterEditWorkspaceOK()
		{
			CellPlugin chart = Add(Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18"), BlockChart, true);
			SortButton(chart).PerformClick();
			Rows(chart);
			Assert.Equal(new[] { "XYZ", "ABC" }, Rows(chart).Select(r => r[0]));
			BasicCellsTests.Press(d => d.AcceptButton, () => BasicCellsTests.Item(BasicCellsTests.Item(form.MainMenuStrip.Items, "&Edit").DropDownItems, "&Workspace...").PerformClick());
			chart = ShownBlockChart();
			Assert.True(SortButton(chart).Checked);
			Rows(chart);
			Assert.Equal(new[] { "XYZ", "ABC" }, Rows(chart).Select(r => r[0]));
		}

		[Theory]
		[InlineData(BlockChart, false)]
		[InlineData(QuoteSheet, true)]
		public void CancelOrOKInABoxCellsSettingsDisposesTheRowsItReplaces(string name, bool ok)
		{
			WindowForm window = Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18");
			CellPlugin cell = Add(window, name, true);
			Rows(cell);
			GridRowCollection rows = Page(cell).Rows;
			GridRow[] replaced = Enumerable.Range(0, rows.RowCount).Select(rows.GetRow).ToArray();
			Record.Exception(() => BasicCellsTests.Press(d => ok ? d.AcceptButton : d.CancelButton, window.EditCell));
			Assert.All(replaced, r => Assert.True(r.IsDisposed));
			Assert.Equal(new[] { "ABC", "XYZ" }, Rows(cell).Select(r => r[0]));
		}

		/// <summary>The view as the screen shows it.</summary>
		static System.Drawing.Bitmap Shown(Control view)
		{
			System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(view.Width, view.Height);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
				g.CopyFromScreen(view.PointToScreen(System.Drawing.Point.Empty), System.Drawing.Point.Empty, view.Size);
			return bitmap;
		}

		[Fact]
		public void AfterANewStartOnItsSecondPageTheBlockChartShowsTheFirstPageSortedWithItsOwnValues()
		{
			CellPlugin chart = Add(Desk("AXP IBM MSFT", "AXP 100 103", "IBM 100 98", "MSFT 100 100.1"), BlockChart, true);
			SortButton(chart).PerformClick();
			((ToolStripComboBox)SortButton(chart).Owner.Items[3]).SelectedIndex = 1;
			SymbolListObject list = (SymbolListObject)ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.SymbolList, "Two");
			list.ObjectRefList[0].Object = ClientEnvironment.ObjectManager.GetObject(ObjectType.Market, "Stocks");
			list.Tickers = "MSFT IBM";
			list.Modified = true;
			((IObjectParent<SymbolSectionsPage>)chart).CreateObject(null).SymbolSections[0].ObjectRefList[0].Object = list;
			((dynamic)chart).PageIndex = 1;
			form.SaveAll();
			Stop();
			Start();
			chart = ShownBlockChart();
			Rows(chart);
			UserControl blocks = ((Control)chart.Control).Controls[0].Controls.OfType<UserControl>().Single();
			((dynamic)chart).SelectedPage = ((IObjectParent<SymbolSectionsPage>)chart).GetObject(0);
			for (Stopwatch watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < 1000; Thread.Sleep(20))
			{
				PSSDK.BroadcastMessage(MessageCode.UpdateUI, null);
				Application.DoEvents();
			}
			System.Drawing.Bitmap shown = Shown(blocks);
			blocks.Refresh();
			System.Drawing.Bitmap whole = Shown(blocks);
			Assert.True(Enumerable.Range(0, shown.Width * shown.Height).All(n => shown.GetPixel(n % shown.Width, n / shown.Width) == whole.GetPixel(n % shown.Width, n / shown.Width)));
			Assert.Equal(new[] { new[] { "AXP", "3.00" }, new[] { "MSFT", "0.10" }, new[] { "IBM", "-2.00" } }, Rows(chart));
		}

		[Fact]
		public void NetPercentShowsEachSymbolsChangeFromItsPriorClose()
		{
			WindowForm window = Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18");
			foreach (string name in new[] { QuoteSheet, BlockChart })
				Assert.Equal(new[] { "10.00", "-10.00" }, Rows(Add(window, name, true)).Select(r => r.Last()));
		}

		/// <summary>The ticker of the bars the chart draws, once it has them.</summary>
		static string ChartTicker(CellPlugin chart)
		{
			((Control)chart.Control).Size = new System.Drawing.Size(600, 400);
			ChartCellTests.Settle(chart);
			return ((Tracker)((dynamic)chart).Tracker).DisplayInfo.Bars(0).Ticker;
		}

		/// <summary>Clicks the last block of the first window's block chart; the ticker the window's chart then draws.</summary>
		static string PickLastBlock()
		{
			List<CellPlugin> cells = ((WindowObject)PSSDK.ClientManager.Workspace.GetObject(0)).Table.RootStrip.Children.OfType<CellItem>().Select(i => (CellPlugin)i.Cell).ToList();
			CellPlugin blocks = cells.Single(c => c.Item.Name == BlockChart);
			((dynamic)blocks).ActiveOverlayIndex = 0;
			Rows(blocks);
			UserControl control = ((Control)blocks.Control).Controls[0].Controls.OfType<UserControl>().Single();
			Click(control, new System.Drawing.Point(control.Width - 2, 2));
			return ChartTicker(cells.Single(c => c.Item.Name == "Chart"));
		}

		[Fact]
		public void AChartLinkedToTheBlockChartShowsTheBlockPickedAlsoAfterANewStart()
		{
			WindowForm window = Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18");
			CellPlugin chart = (CellPlugin)window.FocusItem.Cell;
			IDataLink blocks = Add(window, BlockChart).SelfDataLink;
			blocks.Name = "Blocks";
			blocks.Linked = true;
			PluginUserControl data = (PluginUserControl)chart.CreateForm();
			data.Plugin = chart;
			data.UpdateData(false);
			PropertyList list = BasicCellsTests.Find<PropertyList>(data, l => l.Parent.GetType().Name == "ChartCellPropertyListForm");
			SymbolPropertyItem symbol = (SymbolPropertyItem)list.GetItem(1);
			symbol.SymbolData.DataLink = list.CellSelfLink(symbol.Cell).DataLinkManager.Find("Blocks");
			symbol.SymbolData.Text = "Blocks";
			symbol.UpdateData(true);
			data.Dispose();
			chart.UpdateDataLink();
			Assert.Equal("ABC", ChartTicker(chart));
			Assert.Equal("XYZ", PickLastBlock());
			form.SaveAll();
			Stop();
			Start();
			Assert.Equal("XYZ", PickLastBlock());
			Assert.Equal(new string[0], ChartCellTests.Errors());
		}

		[Fact]
		public void ABlockChartTakingANewControlGetsToolsOfItsOwnShowingItsActiveOverlay()
		{
			CellPlugin chart = Add(Desk("ABC", "ABC 10 11"), BlockChart, true);
			ICellPluginContainer container = chart.PluginContainer;
			Control old = (Control)chart.Control;
			chart.PluginContainer = null;
			old.Dispose();
			chart.PluginContainer = container;
			ToolStrip tools = ((Control)chart.Control).Controls.OfType<ToolStrip>().Single();
			Assert.False(tools.IsDisposed);
			Assert.Equal("Net %", tools.Items[1].Text);
		}

		[Fact]
		public void SymbolWithoutDataShowsNoValueAndAnEmptyListNoRows()
		{
			WindowForm window = Desk("ABC QQQ", "ABC 10 11");
			CellPlugin sheet = Add(window, QuoteSheet);
			Assert.Equal(new[] { new[] { "ABC", "ABC", "11.00" }, new[] { "QQQ", "QQQ", string.Empty } }, Rows(sheet));
			Assert.Contains(ChartCellTests.Errors(), e => e.Contains("QQQ.txt"));

			((SymbolListObject)ClientEnvironment.ObjectManager.GetObject(ObjectType.SymbolList, "Watch")).Tickers = string.Empty;
			sheet.UpdateCell();
			Assert.Empty(Rows(sheet));
		}

		[Fact]
		public void SettingsPagesEditTheCellsColors()
		{
			WindowForm window = Desk("ABC", "ABC 10 11");
			foreach (var page in new[] { new { Cell = QuoteSheet, Item = 2 }, new { Cell = BlockChart, Item = 0 } })
			{
				CellPlugin cell = Add(window, page.Cell);
				PluginUserControl form = (PluginUserControl)cell.CreateForm();
				form.Plugin = cell;
				form.UpdateData(false);
				PluginPropertyListForm colors = form.Controls.OfType<TabControl>().Single().TabPages[0].Controls.OfType<PluginPropertyListForm>().Single();
				((ColorPropertyItem)colors.GetItem(page.Item)).Color = System.Drawing.Color.Olive;
				form.UpdateData(true);
				Assert.Equal(System.Drawing.Color.Olive, ((dynamic)cell).BackColor);
				form.Dispose();
			}
		}

		[Fact]
		public void ExitPutsTheWindowsAwayWithTheirCellsControlsAndRows()
		{
			WindowForm window = Desk("ABC", "ABC 10 11");
			CellPlugin chart = (CellPlugin)window.FocusItem.Cell;
			CellPlugin[] boxes = { Add(window, QuoteSheet), Add(window, BlockChart) };
			GridRow[] rows = boxes.Select(c => Rows(c).Count > 0 ? Page(c).Rows : null).Select(r => r.GetRow(r.RowCount - 1)).ToArray();
			Control[] controls = boxes.Concat(new[] { chart }).Select(c => (Control)c.Control).ToArray();
			BasicCellsTests.Item(BasicCellsTests.Item(form.MainMenuStrip.Items, "&File").DropDownItems, "E&xit").PerformClick();
			Assert.All(controls, c => Assert.True(c.IsDisposed));
			Assert.All(rows, r => Assert.True(r.IsDisposed));
		}

		/// <summary>Adds the cell with a second page of the same symbol list, once its first page shows its rows.</summary>
		static CellPlugin AddWithTwoPages(WindowForm window, string name)
		{
			CellPlugin cell = Add(window, name, true);
			((IObjectParent<SymbolSectionsPage>)cell).CreateObject(null).SymbolSections[0].ObjectRefList[0].Object = ClientEnvironment.ObjectManager.GetObject(ObjectType.SymbolList, "Watch");
			Rows(cell);
			return cell;
		}

		/// <summary>The key sent to the main window, as a key press there reaches it.</summary>
		void Press(Keys key)
		{
			object[] args = { Message.Create(form.Handle, 0x100, (IntPtr)(int)Keys.F9, IntPtr.Zero), key };
			typeof(Form).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, args);
		}

		[Fact]
		public void ExitAfterAStepToAnotherPagePutsAwayTheRowsOfThePageLeft()
		{
			WindowForm window = Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18");
			ToolStripMenuItem menu = BasicCellsTests.Item(form.MainMenuStrip.Items, "&Cell");
			List<GridRow> left = new List<GridRow>();
			foreach (string name in new[] { QuoteSheet, BlockChart })
			{
				CellPlugin cell = AddWithTwoPages(window, name);
				GridRowCollection rows = Page(cell).Rows;
				left.AddRange(Enumerable.Range(0, rows.RowCount).Select(rows.GetRow));
				menu.ShowDropDown();
				menu.DropDownItems.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.ShortcutKeys == Keys.F9).PerformClick();
				menu.HideDropDown();
				Assert.Equal(1, (int)((dynamic)cell).PageIndex);
			}
			BasicCellsTests.Item(BasicCellsTests.Item(form.MainMenuStrip.Items, "&File").DropDownItems, "E&xit").PerformClick();
			Assert.All(left, r => Assert.True(r.IsDisposed));
		}

		[Fact]
		public void F9AndShiftF9OneAfterTheOtherStepTheTwoPageCellLastClicked()
		{
			WindowForm window = Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18");
			foreach (string name in new[] { QuoteSheet, BlockChart })
			{
				CellPlugin cell = AddWithTwoPages(window, name);
				Click(((Control)cell.Control).Controls[0].Controls.Cast<Control>().Last(), new System.Drawing.Point(2, 2));
				foreach (Keys key in new[] { Keys.F9, Keys.F9 | Keys.Shift })
				{
					Press(key);
					Assert.Equal(key == Keys.F9 ? 1 : 0, (int)((dynamic)cell).PageIndex);
				}
			}
		}

		[Fact]
		public void F9AfterTheChartsRightClickMenuStepsTheCellClickedNextAndLeavesTheChart()
		{
			WindowForm window = Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18");
			dynamic chart = window.FocusItem.Cell;
			ChartCellTests.AddPage(chart, "XYZ");
			((CellPlugin)chart).ShowCellContextMenu(System.Drawing.Point.Empty);
			((ContextMenuStrip)ChartCellTests.Get(window, "m_menu")).Close();
			CellPlugin cell = AddWithTwoPages(window, BlockChart);
			Click(((Control)cell.Control).Controls[0].Controls.Cast<Control>().Last(), new System.Drawing.Point(2, 2));
			Press(Keys.F9);
			Assert.Equal(new[] { 1, 0 }, new[] { (int)((dynamic)cell).PageIndex, (int)chart.PageIndex });
		}

		[Fact]
		public void CellsAreSavedWithTheWorkspaceAndShownAgain()
		{
			WindowForm window = Desk("ABC XYZ", "ABC 10 11", "XYZ 20 18");
			CellPlugin sheet = Add(window, QuoteSheet);
			((dynamic)sheet).LockColumns = true;
			Add(window, BlockChart);
			form.SaveAll();
			Assert.Equal(new string[0], ChartCellTests.Errors());
			Stop();
			Start();

			WindowObject loaded = PSSDK.ClientManager.Workspace.GetObject(0) as WindowObject;
			Assert.Equal(3, loaded.Table.RootStrip.ChildCount);
			CellPlugin restored = loaded.Table.RootStrip.Children.OfType<CellItem>().Select(i => i.Cell as CellPlugin).Single(c => c.Item.Name == QuoteSheet);
			Assert.True(((dynamic)restored).LockColumns);
			Assert.Equal(new[] { new[] { "ABC", "ABC", "11.00" }, new[] { "XYZ", "XYZ", "18.00" } }, Rows(restored));
		}

		[Fact]
		public void QuoteSheetUpdatesAsQuotesArriveFromTheFeed()
		{
			string data = Path.Combine(fixture.Folder, "Feed"), directory = Environment.CurrentDirectory;
			Directory.CreateDirectory(data);
			File.WriteAllLines(Path.Combine(data, "ABC.daily.txt"), new[] { "2025-03-13,100,101,99,100,1000", "2025-03-14,100,101,99,110,1000" });
			File.WriteAllLines(Path.Combine(data, "ABC.quotes.txt"), new[] { "2025-03-14 10:00:00,120.5,10,120.4,120.6,5,5", "2025-03-14 10:00:01,121.5,10,121.4,121.6,5,5" });
			IQFeedProgramTests.UseFeed(data);
			try
			{
				WindowForm window = Desk("ABC");
				ProviderObject feed = new ProviderObject();
				PSSDK.PluginManager.SetPlugin(feed, 0, PSSDK.PluginManager.FindPluginItem(PluginType.Provider, "IQFeed"));
				ClientEnvironment.ObjectManager.InsertObject(null, feed, null);
				((WorkspaceObject)PSSDK.ClientManager.Workspace).DataSource = feed;
				CellPlugin sheet = Add(window, QuoteSheet);
				Stopwatch watch = Stopwatch.StartNew();
				while (Rows(sheet)[0][2] != "121.50" && watch.Elapsed.TotalSeconds < 30)
					continue;
				Assert.Equal(new[] { new[] { "ABC", "ABC", "121.50" } }, Rows(sheet));
			}
			finally
			{
				Environment.CurrentDirectory = directory;
				Environment.SetEnvironmentVariable("IQCONNECT_DATA", null);
			}
		}

		/// <summary>A view as the quote sheet and block chart are to their update batcher: its handle made on this thread, the rows it redraws.</summary>
		sealed class BatchedView : Control, IUpdateBatcherTarget
		{
			public readonly List<object> Redrawn = new List<object>();
			public string JB { get { return "View"; } }
			public void PD() { }
			public void QD() { }
			public bool RD(object item) { Redrawn.Add(item); return true; }
			public bool SD() { Redrawn.Add(null); return true; }
		}

		[Fact]
		public void RowUpdatesFromTheFeedsThreadAreRedrawnOnceABatchIsFull()
		{
			using (BatchedView view = new BatchedView())
			{
				Assert.NotEqual(IntPtr.Zero, view.Handle);
				UpdateBatcher batcher = new UpdateBatcher(view);
				Thread feed = new Thread(() => { for (int i = 0; i < UpdateBatcher.DefaultFlushThreshold; i++) batcher.Add("Row " + i); });
				feed.Start();
				feed.Join();
				for (Stopwatch watch = Stopwatch.StartNew(); view.Redrawn.Count == 0 && watch.ElapsedMilliseconds < 1000; Thread.Sleep(20))
					Application.DoEvents();
				Assert.Equal(Enumerable.Range(0, UpdateBatcher.DefaultFlushThreshold).Select(i => "Row " + i), view.Redrawn);
			}
		}
	}
}
