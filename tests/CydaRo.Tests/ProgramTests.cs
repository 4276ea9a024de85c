using System;
using System.IO;
using System.Windows.Forms;
using A;
using CydaRo.Client.CellTables;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using Xunit;

namespace CydaRo.Tests
{
	[Collection("Client")]
	public class ProgramTests
	{
		readonly ClientFixture fixture;

		public ProgramTests(ClientFixture fixture)
		{
			this.fixture = fixture;
		}

		[Fact]
		public void TheProgramStartsOnANewWorkspaceAndLoadsWhatItSaved()
		{
			foreach (string folder in Directory.GetDirectories(fixture.Folder))
				if (folder != fixture.Plugins)
					Directory.Delete(folder, true);
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Messages.*"))
				File.Delete(file);

			using (MainForm first = new MainForm(fixture.Folder))
			{
				Program.Start(first);
				Assert.Equal(0, PSSDK.ClientManager.Workspace.ObjectCount);
				WindowObject window = first.NewWindow();
				Assert.NotNull(window);
				window.Name = "Quotes";
				Assert.Equal(1, window.Table.RootStrip.ChildCount);
				(first.MdiChildren[0] as WindowForm).AddCell(PSSDK.PluginManager.FindPluginItem(PluginType.Cell, PluginNames.ChartCell));
				Assert.Equal(2, window.Table.RootStrip.ChildCount);
				first.Undo();
				Assert.Equal(1, window.Table.RootStrip.ChildCount);
				first.Redo();
				Assert.Equal(2, window.Table.RootStrip.ChildCount);
				first.SaveAll();
				Assert.Equal(0, Errors());
				Program.Stop();
			}
			using (MainForm second = new MainForm(fixture.Folder))
			{
				Program.Start(second);
				IWorkspaceObject workspace = PSSDK.ClientManager.Workspace;
				Assert.Equal(1, workspace.ObjectCount);
				Assert.Equal("Quotes", workspace.GetObject(0).Name);
				Assert.Equal(2, (workspace.GetObject(0) as WindowObject).Table.RootStrip.ChildCount);
				Assert.Single(second.MdiChildren);
				Assert.Equal(0, Errors());
				Program.Stop();
			}
		}

		[Fact]
		public void AfterAnAddedCellIsUndoneCellsAreAddedAndRedoPutsItBackWhereItWas()
		{
			fixture.Clear();
			using (MainForm main = new MainForm(fixture.Folder))
			{
				Program.Start(main);
				WindowObject window = main.NewWindow();
				WindowForm form = (WindowForm)main.MdiChildren[0];
				PluginItem log = PSSDK.PluginManager.FindPluginItem(PluginType.Cell, "Message Log");
				form.AddCell(log);
				object added = window.Table.RootStrip[0];
				System.Windows.Forms.Control control = (System.Windows.Forms.Control)((CellItem)added).CellControl;
				main.Undo();
				main.Redo();
				Assert.Same(added, window.Table.RootStrip[0]);
				main.Undo();
				form.AddCell(log);
				Assert.Equal(2, window.Table.RootStrip.ChildCount);
				Assert.Equal(0, Errors());
				form.Dispose();
				Assert.True(control.IsDisposed);
				Program.Stop();
			}
		}

		[Fact]
		public void NewWindowWhileAWindowIsMaximizedOpensMaximizedInFront()
		{
			fixture.Clear();
			using (ChartCellTests.Run run = new ChartCellTests.Run(fixture.Folder, null, null))
			{
				run.Main.NewWindow();
				WindowForm first = run.Window;
				first.WindowState = FormWindowState.Maximized;
				BasicCellsTests.Item(BasicCellsTests.Item(run.Main.MainMenuStrip.Items, "&File").DropDownItems, "&New window").PerformClick();
				Assert.Equal(2, run.Main.MdiChildren.Length);
				Assert.NotSame(first, run.Window);
				Assert.Equal(FormWindowState.Maximized, run.Window.WindowState);
			}
		}

		[Fact]
		public void UndoWorkspaceAfterItsEditorPutsTheEarlierIntervalBackInTheChartAndRedoTheNewOne()
		{
			fixture.Clear();
			string data = Path.Combine(fixture.Folder, "Daily"), minutes = Path.Combine(fixture.Folder, "Minutes");
			Directory.CreateDirectory(data);
			Directory.CreateDirectory(minutes);
			ChartCellTests.Bars(data, "ABC", 40, 10);
			File.WriteAllLines(Path.Combine(minutes, "ABC.txt"), new[] { "01/02/2020,10:00,12,13,11,12.5,300", "01/02/2020,10:05,12.5,14,12,13.5,400" });
			using (ChartCellTests.Run run = new ChartCellTests.Run(fixture.Folder, data, "ABC"))
			{
				WorkspaceObject workspace = (WorkspaceObject)PSSDK.ClientManager.Workspace;
				dynamic fives = ((dynamic)((ProviderObject)workspace.DataSource).Provider).CreateObject(null);
				fives.Interval = new Interval(IntervalUnits.Minutes, 5);
				fives.RootPath = minutes;
				AsciiProviderTests.Set(fives.CreateObject(fives.GetObject(1)), "Type", "Time");
				run.NewChart();
				ToolStripItemCollection edit = BasicCellsTests.Item(run.Main.MainMenuStrip.Items, "&Edit").DropDownItems;
				BasicCellsTests.Press(d =>
				{
					PropertyList list = BasicCellsTests.Find<PropertyList>(d, l => l.ParentObject == workspace && l.GetItem(3) is IntervalPropertyItem);
					IntervalPropertyItem item = (IntervalPropertyItem)list.GetItem(3);
					item.IntervalData.Interval = fives.Interval;
					list.CellChanged(item.Cell, CellChangeStyle.Value);
					return d.AcceptButton;
				}, () => BasicCellsTests.Item(edit, "&Workspace...").PerformClick());
				foreach (string sStep in new[] { "&Undo Workspace", "&Redo Workspace" })
				{
					BasicCellsTests.Item(edit, sStep).PerformClick();
					CellPlugin chart = (CellPlugin)((CellItem)((WindowObject)workspace.GetObject(0)).Table.RootStrip[0]).Cell;
					ChartCellTests.Settle(chart);
					IBars bars = ((Tracker)((dynamic)chart).Tracker).DisplayInfo.Bars(0);
					Assert.Equal(sStep == "&Undo Workspace" ? "Daily 40" : "5 Minutes 2", bars.Interval + " " + bars.BarsFilled);
				}
				Assert.Equal(0, Errors());
			}
		}

		static int Errors()
		{
			MessageFilter filter = new MessageFilter();
			filter.RequiredStyle = MessageStyle.Error;
			using (IVirtualCollection<IMessage> errors = ClientEnvironment.Messages.GetMessages(filter))
				return errors.Count;
		}
	}
}
