using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using A;
using CydaRo.Client.Controls;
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
	/// <summary>The basic cells part (GALNENIA.Cells.Basic) as the program runs it: its cells in a window, its object editor on Edit > Workspace.</summary>
	[Collection("Client")]
	public class BasicCellsTests : IDisposable
	{
		readonly ClientFixture fixture;
		MainForm form;

		public BasicCellsTests(ClientFixture fixture)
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

		void Restart()
		{
			form.SaveAll();
			Dispose();
			Start();
		}

		public void Dispose()
		{
			Program.Stop();
			form.Dispose();
		}

		/// <summary>A cell of the part added to a new window as the Cell menu adds it.</summary>
		CellPlugin AddCell(string name)
		{
			form.NewWindow();
			WindowForm window = (WindowForm)form.ActiveMdiChild;
			window.AddCell(PSSDK.PluginManager.FindPluginItem(PluginType.Cell, name));
			Application.DoEvents();
			return (CellPlugin)window.FocusItem.Cell;
		}

		internal static T Find<T>(Control root, Func<T, bool> match) where T : Control
		{
			foreach (Control child in root.Controls)
			{
				T found = (child is T && match((T)child)) ? (T)child : Find(child, match);
				if (found != null)
					return found;
			}
			return null;
		}

		internal static ToolStripMenuItem Item(ToolStripItemCollection items, string text)
		{
			return items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
		}

		/// <summary>Does what opens a modal dialog, and presses the dialog's button as soon as it is shown.</summary>
		internal static void Press(Func<Form, IButtonControl> button, Action open)
		{
			EventHandler idle = delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (dialog != null)
					button(dialog).PerformClick();
			};
			Application.Idle += idle;
			try
			{
				open();
			}
			finally
			{
				Application.Idle -= idle;
			}
		}

		internal static void Raise(Control control, string handler, EventArgs e)
		{
			typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
			Application.DoEvents();
		}

		[Fact]
		public void ProviderFilesItsEightItemsWhereTheClientLooksThemUp()
		{
			PluginItem[] items = {
				PSSDK.PluginManager.FindPluginItem(PluginType.Cell, "Message Log"),
				PSSDK.PluginManager.FindPluginItem(PluginType.Cell, PluginNames.ObjectManagerCell),
				PSSDK.PluginManager.FindPluginItem(PluginType.Cell, "Tracker"),
				PSSDK.PluginManager.FindPluginItem(PluginType.ObjectEdit, PluginNames.ObjectEditor),
				PSSDK.PluginManager.FindPluginItem(PluginType.ScreenItem, PluginNames.ConditionScreenItem),
				PSSDK.PluginManager.FindPluginItem(PluginType.ScreenItem, "Value Screen Item"),
				PSSDK.PluginManager.FindPluginItem(PluginType.SignalItem, PluginNames.ConditionSignalItem),
				PSSDK.PluginManager.FindPluginItem(PluginType.SignalItem, "Value Signal Item") };
			Assert.All(items, item => Assert.Equal("GALNENIA.Cells.Basic", item.Type.Assembly.GetName().Name));
		}

		[Fact]
		public void WorkspaceEditorSavesAChangeThatUndoAndRedoTakeBackAndPutBack()
		{
			WorkspaceObject workspace = (WorkspaceObject)PSSDK.ClientManager.Workspace;
			int spacing = workspace.CellSpacingSize;
			Assert.Equal(Color.Blue, ((SolidBrush)workspace.CellSpacing.SelectionBrush).Color);
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "ObjectSettingsForm");
				if (dialog == null || !dialog.Visible)
					return;
				timer.Stop();
				PropertyList list = Find<PropertyList>(dialog, l => l.ParentObject == workspace && l.GetItem(0).Property == "CellSpacingSize");
				IntPropertyItem item = (IntPropertyItem)list.GetItem(0);
				item.Value = spacing + 3;
				list.CellChanged(item.Cell, CellChangeStyle.Value);
				list = Find<PropertyList>(dialog, l => l.ParentObject == workspace && l.GetItem(0).Property == "CellSelectionColor");
				ColorPropertyItem color = (ColorPropertyItem)list.GetItem(0);
				color.Color = Color.Black;
				list.CellChanged(color.Cell, CellChangeStyle.Color);
				((Button)dialog.AcceptButton).PerformClick();
			};
			timer.Start();
			Item(Item(form.MainMenuStrip.Items, "&Edit").DropDownItems, "&Workspace...").PerformClick();
			timer.Dispose();
			Assert.Equal(spacing + 3, workspace.CellSpacingSize);
			Assert.Equal(Color.Black, ((SolidBrush)workspace.CellSpacing.SelectionBrush).Color);
			form.Undo();
			Assert.Equal(spacing, workspace.CellSpacingSize);
			form.Redo();
			Assert.Equal(spacing + 3, workspace.CellSpacingSize);

			Restart();
			Assert.Equal(spacing + 3, ((WorkspaceObject)PSSDK.ClientManager.Workspace).CellSpacingSize);
			Assert.Empty(ChartCellTests.Errors());
		}

		[Fact]
		public void WorkspaceShownAgainAfterItsEditorKeepsTheWindowsAsTheyAre()
		{
			AddCell("Message Log");
			form.ActiveMdiChild.WindowState = FormWindowState.Maximized;
			Press(d => d.AcceptButton, () => Item(Item(form.MainMenuStrip.Items, "&Edit").DropDownItems, "&Workspace...").PerformClick());
			Restart();
			Assert.Equal(FormWindowState.Maximized, form.MdiChildren.Single().WindowState);
			Assert.Equal(2, ((WindowObject)PSSDK.ClientManager.Workspace.GetObject(0)).Table.RootStrip.ChildCount);
		}

		[Fact]
		public void ObjectManagerCreatesRenamesAndDeletesLibraryObjectsForGood()
		{
			CellPlugin cell = AddCell(PluginNames.ObjectManagerCell);
			Item(((ToolStripMenuItem)cell.Menu.Items[0]).DropDownItems, "Symbol List").PerformClick();
			Application.DoEvents();
			NamedObject list = ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.SymbolList);
			TextBox name = Find<TextBox>((Control)cell.Control, b => b.Name == "nameBox");
			Assert.Equal(list.Name, name.Text);
			name.Text = "Banks";
			Raise(name, "OnLeave", EventArgs.Empty);
			Assert.Equal("Banks", list.Name);

			Restart();
			Assert.NotNull(ClientEnvironment.ObjectManager.GetObject(ObjectType.SymbolList, "Banks"));
			cell = AddCell(PluginNames.ObjectManagerCell);
			TreeView tree = Find<TreeView>((Control)cell.Control, t => true);
			tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "Banks");
			Raise(tree, "OnKeyDown", new KeyEventArgs(Keys.Delete));
			Assert.Null(ClientEnvironment.ObjectManager.GetObject(ObjectType.SymbolList, "Banks"));
			Assert.DoesNotContain(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == "Banks");

			Restart();
			Assert.Null(ClientEnvironment.ObjectManager.GetObject(ObjectType.SymbolList, "Banks"));
			Assert.Empty(ChartCellTests.Errors());
		}

		[Fact]
		public void ObjectManagerShownAgainAfterTheWorkspaceEditorAddsANewObjectToItsTree()
		{
			AddCell(PluginNames.ObjectManagerCell);
			Press(d => d.AcceptButton, () => Item(Item(form.MainMenuStrip.Items, "&Edit").DropDownItems, "&Workspace...").PerformClick());
			CydaRo.Client.CellTables.CellStrip cells = ((WindowObject)PSSDK.ClientManager.Workspace.GetObject(0)).Table.RootStrip;
			CellPlugin cell = Enumerable.Range(0, cells.ChildCount).Select(i => ((CydaRo.Client.CellTables.CellItem)cells.Children[i]).Cell as CellPlugin).Single(c => c.Item.Name == PluginNames.ObjectManagerCell);
			Item(((ToolStripMenuItem)cell.Menu.Items[0]).DropDownItems, "Symbol List").PerformClick();
			Application.DoEvents();
			Assert.Single(Find<TreeView>((Control)cell.Control, t => true).Nodes[0].Nodes);
			Assert.Empty(ChartCellTests.Errors());
		}

		[Fact]
		public void ObjectManagerKeepsADescriptionOfTheObjectLibraryAsAStepUndoTakesBack()
		{
			CellPlugin cell = AddCell(PluginNames.ObjectManagerCell);
			TextBox note = Find<TextBox>((Control)cell.Control, b => b.Name == "noteBox");
			note.Text = "Mine";
			Raise(note, "OnLeave", EventArgs.Empty);
			Assert.Equal("Mine", ClientEnvironment.ObjectManager.Description);
			form.Undo();
			Assert.Equal("", ClientEnvironment.ObjectManager.Description);
			Raise(note, "OnLeave", EventArgs.Empty);
			Assert.Empty(ChartCellTests.Errors());
		}

		[Fact]
		public void ObjectManagerKeepsThePluginChosenForAProviderAsAStepUndoTakesBack()
		{
			CellPlugin cell = AddCell(PluginNames.ObjectManagerCell);
			Item(((ToolStripMenuItem)cell.Menu.Items[0]).DropDownItems, "Provider").PerformClick();
			Application.DoEvents();
			ProviderObject provider = (ProviderObject)ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.Provider);
			PluginComboBox plugins = Find<PluginComboBox>((Control)cell.Control, b => b.PluginType == PluginType.Provider);
			Assert.Equal(PluginNames.ASCIIProvider, plugins.Text);
			plugins.SelectedItem = plugins.Items.Cast<PluginItem>().Single(i => i.Name == "IQFeed");
			Application.DoEvents();
			form.Undo();
			Assert.Equal("GALNENIA.Providers.ASCII", provider.Provider.GetType().Assembly.GetName().Name);
			form.Redo();

			form.SaveAll();
			Assert.Contains("GALNENIA.Providers.IQFeed", File.ReadAllText(Path.Combine(fixture.Folder, "Library", "User", "Provider.xml")));
			Assert.Empty(ChartCellTests.Errors());
		}

		[Fact]
		public void ObjectManagerGivesEachNewMarketANameOfItsOwnAndKeepsThem()
		{
			CellPlugin cell = AddCell(PluginNames.ObjectManagerCell);
			ToolStripMenuItem market = Item(((ToolStripMenuItem)cell.Menu.Items[0]).DropDownItems, "Market");
			market.PerformClick();
			market.PerformClick();
			Application.DoEvents();
			string[] names = ClientEnvironment.ObjectManager.Children.Where(o => o.ObjectType == ObjectType.Market).Select(o => o.Name).ToArray();
			Assert.Equal(2, names.Distinct(StringComparer.OrdinalIgnoreCase).Count());

			Restart();
			Assert.All(names, name => Assert.NotNull(ClientEnvironment.ObjectManager.GetObject(ObjectType.Market, name)));
		}

		/// <summary>Types a name into an object manager's Name box and leaves it, as a user renames the object shown.</summary>
		static void Rename(CellPlugin objectManager, string newName)
		{
			TextBox name = Find<TextBox>((Control)objectManager.Control, b => b.Name == "nameBox");
			name.Text = newName;
			Raise(name, "OnLeave", EventArgs.Empty);
		}

		/// <summary>An object manager added to a new window, and a new object of the type made through its Object menu.</summary>
		CellPlugin ObjectManagerWithNew(string type)
		{
			CellPlugin cell = AddCell(PluginNames.ObjectManagerCell);
			Item(((ToolStripMenuItem)cell.Menu.Items[0]).DropDownItems, type).PerformClick();
			Application.DoEvents();
			return cell;
		}

		[Fact]
		public void ObjectManagerRenamesAnObjectInLetterCaseOnly()
		{
			CellPlugin cell = ObjectManagerWithNew("Market");
			Rename(cell, "NYSE");
			form.SaveAll();
			Rename(cell, "nyse");
			form.SaveAll();
			Assert.Equal("nyse", ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.Market).Name);
			Assert.Equal(new[] { "nyse.xml" }, Directory.GetFiles(Path.Combine(fixture.Folder, "Library", "User"), "*.xml").Select(Path.GetFileName));
			Assert.Empty(ChartCellTests.Errors());
		}

		[Fact]
		public void ASecondObjectManagerShowsARenameAndKeepsIt()
		{
			CellPlugin second = AddCell(PluginNames.ObjectManagerCell);
			CellPlugin first = ObjectManagerWithNew("Symbol List");
			Rename(first, "Banks");
			TreeView tree = Find<TreeView>((Control)second.Control, t => true);
			Assert.Contains(tree.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == "Banks");
			TextBox name = Find<TextBox>((Control)second.Control, b => b.Name == "nameBox");
			Assert.Equal("Banks", name.Text);
			Raise(name, "OnLeave", EventArgs.Empty);
			Assert.Equal("Banks", ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.SymbolList).Name);
		}

		[Fact]
		public void UndoAndRedoOfARenameRelabelTheObjectInEveryObjectManager()
		{
			CellPlugin second = AddCell(PluginNames.ObjectManagerCell);
			CellPlugin cell = ObjectManagerWithNew("Symbol List");
			TreeView tree = Find<TreeView>((Control)cell.Control, t => true);
			string oldName = tree.SelectedNode.Text;
			Rename(cell, "Banks");
			form.Undo();
			Assert.Equal(oldName, tree.SelectedNode.Text);
			Assert.Equal(oldName, Find<TreeView>((Control)second.Control, t => true).SelectedNode.Text);
			Assert.Equal(oldName, Find<TextBox>((Control)second.Control, b => b.Name == "nameBox").Text);
			form.Redo();
			Assert.Equal("Banks", tree.SelectedNode.Text);
		}

		[Theory]
		[InlineData("")]
		[InlineData("TAKEN")]
		public void ObjectKeepsItsNameWhenGivenAnEmptyOrTakenOne(string newName)
		{
			ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.Market, "Taken");
			CellPlugin cell = AddCell(PluginNames.ObjectManagerCell);
			Item(((ToolStripMenuItem)cell.Menu.Items[0]).DropDownItems, "Symbol List").PerformClick();
			Application.DoEvents();
			NamedObject list = ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.SymbolList);
			string oldName = list.Name;
			TextBox name = Find<TextBox>((Control)cell.Control, b => b.Name == "nameBox");
			name.Text = newName;
			Raise(name, "OnLeave", EventArgs.Empty);
			Assert.Equal(oldName, list.Name);
			Assert.Single(ChartCellTests.Errors());
		}

		/// <summary>A message log cell added to a new window, after "Disk full" and then "Connected" are logged in the styles given; its grid and its menu.</summary>
		CellGrid MessageLog(MessageStyle first, MessageStyle second, out ToolStripItemCollection menu)
		{
			CellPlugin cell = AddCell("Message Log");
			PSSDK.AddMessage("Disk full", "Quotes", first);
			PSSDK.AddMessage("Connected", "IQFeed", second);
			Application.DoEvents();
			menu = ((ToolStripMenuItem)cell.Menu.Items[0]).DropDownItems;
			return Find<CellGrid>((Control)cell.Control, g => true);
		}

		[Fact]
		public void MessageLogCellListsNewMessagesFiltersThemByStyleAndClears()
		{
			ToolStripItemCollection menu;
			CellGrid grid = MessageLog(MessageStyle.Error, MessageStyle.Information, out menu);
			Assert.Equal(2, grid.RowCount);
			Item(menu, "Error").PerformClick();
			Assert.Equal(1, grid.RowCount);
			Item(menu, "&Clear").PerformClick();
			Assert.Equal(0, grid.RowCount);
			Assert.Equal(0, ClientEnvironment.Messages.RowCount);
		}

		[Fact]
		public void MessageLogHidesItsOnlyStyleWhenUncheckedAndShowsItChecked()
		{
			ToolStripItemCollection menu;
			CellGrid grid = MessageLog(MessageStyle.Error, MessageStyle.Error, out menu);
			Item(menu, "Error").PerformClick();
			Assert.Equal(0, grid.RowCount);
			Item(menu, "Error").PerformClick();
			Assert.Equal(2, grid.RowCount);
		}

		[Fact]
		public void MessageLogAfterClearKeepsShowingANewMessageWhenItsStyleIsTickedAgain()
		{
			ToolStripItemCollection menu;
			CellGrid grid = MessageLog(MessageStyle.Error, MessageStyle.Error, out menu);
			Item(menu, "&Clear").PerformClick();
			PSSDK.AddMessage("Disk full", "Quotes", MessageStyle.Error);
			Application.DoEvents();
			Item(menu, "Error").PerformClick();
			Item(menu, "Error").PerformClick();
			Assert.Equal(1, grid.RowCount);
		}

		[Fact]
		public void MessageLogListsTheNewestMessageFirst()
		{
			ToolStripItemCollection menu;
			CellGrid grid = MessageLog(MessageStyle.Information, MessageStyle.Information, out menu);
			Assert.Equal("Connected", ((MessageRow)grid.GetRow(0)).Message.Message);
			Item(menu, "Warning").PerformClick();
			Assert.Equal("Connected", ((MessageRow)grid.GetRow(0)).Message.Message);
		}

		[Fact]
		public void TrackerCellIsTheTrackerOwnerAChartOfItsWindowFinds()
		{
			CellPlugin tracker = AddCell("Tracker");
			CydaRo.Client.CellTables.CellStrip cells = ((WindowObject)PSSDK.ClientManager.Workspace.GetObject(0)).Table.RootStrip;
			CellPlugin chart = Enumerable.Range(0, cells.ChildCount).Select(i => ((CydaRo.Client.CellTables.CellItem)cells.Children[i]).Cell as CellPlugin).Single(c => c != tracker);
			ITrackerOwner owner = chart.GetNearestCell(CellPluginStyle.Tracker) as ITrackerOwner;
			Assert.Same(tracker, owner);
			Tracker tracked = new Tracker(true);
			owner.Tracker = tracked;
			Assert.Same(tracked, ((ITrackerOwner)tracker.Control).Tracker);
		}

		[Fact]
		public void AClickInAnyBasicCellMakesItTheActiveCell()
		{
			form.NewWindow();
			WindowForm window = (WindowForm)form.ActiveMdiChild;
			CellPlugin chart = (CellPlugin)window.FocusItem.Cell;
			foreach (string name in new[] { "Message Log", PluginNames.ObjectManagerCell, "Tracker" })
			{
				window.AddCell(PSSDK.PluginManager.FindPluginItem(PluginType.Cell, name));
				CellPlugin cell = (CellPlugin)window.FocusItem.Cell;
				chart.ActivateCell();
				Control view = (Control)cell.Control;
				Raise(Find<Control>(view, c => c is CellGrid || c is TreeView) ?? view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
				Assert.Same(cell, window.FocusItem.Cell);
			}
		}

		[Fact]
		public void CancelInACellsSettingsLogsNoError()
		{
			form.NewWindow();
			Exception cancel = Record.Exception(() => Press(d => d.CancelButton, ((WindowForm)form.ActiveMdiChild).EditCell));
			PSSDK.ShowError(cancel);
			Assert.Empty(ChartCellTests.Errors());
		}

		/// <summary>A plug-in of the plug-in manager's slot with its values, as the library reads one (null leaves a value out).</summary>
		internal static Plugin ItemPlugin(PluginType type, string name, params Input[] values)
		{
			Plugin plugin = (Plugin)Activator.CreateInstance(PSSDK.PluginManager.FindPluginItem(type, name).Type);
			if (plugin is IPluginListParent)
			{
				PluginList list = new PluginList((IPluginListParent)plugin);
				plugin.GetType().GetProperty("ChildPlugins").SetValue(plugin, list);
				for (int i = 0; i < values.Length; i++)
					if (values[i] != null)
						list[i] = values[i];
			}
			return plugin;
		}

		/// <summary>Gives the values of a screen or signal item's plug-in, the first one as its condition.</summary>
		static void SetValues(object item, params Input[] values)
		{
			Plugin plugin = ((IPluginParent)item).GetPlugin(0);
			PluginList list = (PluginList)plugin.GetType().GetProperty("ChildPlugins").GetValue(plugin);
			for (int i = 0; i < values.Length; i++)
				list[i] = values[i];
		}

		/// <summary>The results of a screen or signal for three bars, computed as the client computes the object's series.</summary>
		static double[] Results(IEvaluator evaluator)
		{
			ISeries results = null;
			int bars = 3;
			if (!Series.Fill(ref results, typeof(DoubleSeries), new Evaluation(false), ref bars, evaluator, 0))
				return new double[0];
			return Enumerable.Range(0, results.Filled).Select(i => results.GetAsDouble(i)).ToArray();
		}

		[Fact]
		public void ScreenAndSignalWeighTheBarsWhereTheirConditionsHold()
		{
			ObjectLibrary library = ClientEnvironment.ObjectManager;
			ScreenObject screen = (ScreenObject)library.CreateObject(null, ObjectType.Screen, "Weights");
			SetValues(screen.GetObject(0), new Input(true, 1, 0, 1), new Input(false, 10, 20, 30));
			IScreenItem screenItem = screen.CreateObject(null);
			PSSDK.PluginManager.SetPlugin((IPluginParent)screenItem, 0, PSSDK.PluginManager.FindPluginItem(PluginType.ScreenItem, "Value Screen Item"));
			SetValues(screenItem, new Input(false, 50, 50, 50));
			Assert.Equal(new[] { 30.0, 25, 40 }, Results(screen));

			SignalObject signal = (SignalObject)library.CreateObject(null, ObjectType.Signal, "Sentiment");
			SetValues(signal.GetObject(0), new Input(true, 1, 0, 1), new Input(false, 40, 40, 40));
			ISignalItem signalItem = signal.CreateObject(null);
			PSSDK.PluginManager.SetPlugin((IPluginParent)signalItem, 0, PSSDK.PluginManager.FindPluginItem(PluginType.SignalItem, "Value Signal Item"));
			SetValues(signalItem, new Input(false, 20, 20, 20));
			Assert.Equal(new[] { 30.0, 20, 30 }, Results(signal));
		}

		[Theory]
		[InlineData(ObjectType.Screen)]
		[InlineData(ObjectType.Signal)]
		public void ScreenAndSignalShowASecondAndAThirdItemAndKeepThem(ObjectType type)
		{
			CellPlugin cell = ObjectManagerWithNew(type.ToString());
			NamedObject parent = ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == type);
			ToolStripMenuItem insert = Item(Item(cell.Menu.Items, type.ToString()).DropDownItems, "Insert Item");
			insert.PerformClick();
			insert.PerformClick();
			Assert.Equal(3, Find<ObjectItemList>((Control)cell.Control, l => l.Object == parent && l.Parent.Text == "Items").RowCount);
			Assert.Empty(ChartCellTests.Errors());

			Restart();
			parent = ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == type);
			Assert.Equal(3, parent is ScreenObject ? ((ScreenObject)parent).ObjectCount : ((SignalObject)parent).ObjectCount);
		}

		[Fact]
		public void SignalShowsTwoNewInputsAndAfterANewStartSelectsWithoutError()
		{
			CellPlugin cell = ObjectManagerWithNew("Signal");
			ToolStripMenuItem insert = Item(Item(cell.Menu.Items, "Signal").DropDownItems, "Insert Input");
			insert.PerformClick();
			insert.PerformClick();

			Restart();
			cell = AddCell(PluginNames.ObjectManagerCell);
			TreeView tree = Find<TreeView>((Control)cell.Control, t => true);
			tree.SelectedNode = tree.Nodes[0].Nodes[0];
			Application.DoEvents();
			NamedObject signal = ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.Signal);
			Assert.Equal(2, Find<ObjectItemList>((Control)cell.Control, l => l.Object == signal && l.Parent.Text == "Inputs").RowCount);
			Assert.Empty(ChartCellTests.Errors());
		}

		/// <summary>Presses the left button on a grid's first row at x, types the text into the box the press opens and presses Enter.</summary>
		static void TypeInFirstRow(CellGrid grid, int x, string text)
		{
			Raise(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0));
			TextBox box = Find<TextBox>(grid, b => true);
			box.Text = text;
			Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
		}

		[Fact]
		public void SignalInputRenamedInItsNameCellKeepsTheNameAfterANewStart()
		{
			CellPlugin cell = ObjectManagerWithNew("Signal");
			Item(Item(cell.Menu.Items, "Signal").DropDownItems, "Insert Input").PerformClick();
			SignalObject signal = (SignalObject)ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.Signal);
			ObjectItemList inputs = Find<ObjectItemList>((Control)cell.Control, l => l.Object == signal && l.Parent.Text == "Inputs");
			((TabControl)inputs.Parent.Parent).SelectedTab = (TabPage)inputs.Parent;
			Application.DoEvents();
			TypeInFirstRow(inputs, 5, "len");

			Restart();
			signal = (SignalObject)ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.Signal);
			Assert.NotNull(signal.InputManager.FindInput("len"));
			Assert.Empty(ChartCellTests.Errors());
		}

		[Fact]
		public void ScreenItemShortNameTypedInItsSettingsIsKeptAfterANewStart()
		{
			CellPlugin cell = ObjectManagerWithNew("Screen");
			ScreenObject screen = (ScreenObject)ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.Screen);
			ObjectItemList items = Find<ObjectItemList>((Control)cell.Control, l => l.Object == screen && l.Parent.Text == "Items");
			Press(d =>
			{
				PropertyList list = Find<PropertyList>(d, l => true);
				TypeInFirstRow(list, list.Width / 2, "Rising");
				return d.AcceptButton;
			}, () => items.EditCell(null));

			Restart();
			screen = (ScreenObject)ClientEnvironment.ObjectManager.Children.Single(o => o.ObjectType == ObjectType.Screen);
			Assert.Equal("Rising", ((ScreenItem)screen.GetObject(0)).ShortName);
			Assert.Empty(ChartCellTests.Errors());
		}

		[Fact]
		public void ScreenItemWithNoValueLeavesTheScreenWithoutResult()
		{
			ScreenItem item = new ScreenItem();
			item.SetPlugin(0, ItemPlugin(PluginType.ScreenItem, PluginNames.ConditionScreenItem, new Input(true, 1, 0, 1), null));
			item.Enabled = true;
			ScreenObject screen = new ScreenObject();
			screen.Items = new PSList<IScreenItem> { item };
			Assert.Empty(Results(screen));
		}
	}
}
