using System;
using System.IO;
using A;
using CydaRo.Client.CellTables;
using CydaRo.Client.Objects;
using CydaRo.SDK;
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

		static int Errors()
		{
			MessageFilter filter = new MessageFilter();
			filter.RequiredStyle = MessageStyle.Error;
			using (IVirtualCollection<IMessage> errors = ClientEnvironment.Messages.GetMessages(filter))
				return errors.Count;
		}
	}
}
