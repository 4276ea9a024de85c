using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using A;
using CydaRo.Client;
using CydaRo.Client.FEZAV;
using CydaRo.Client.Objects;
using CydaRo.Client.Systems;
using CydaRo.Client.Undo;
using CydaRo.SDK;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;
using Microsoft.CSharp;
using Xunit;

namespace CydaRo.Tests
{
	/// <summary>
	/// One application folder for the client tests, its plug-ins folder holding the built plug-in parts and
	/// Future.dll, compiled here: an item that asks for a newer SDK.
	/// They keep one path for the whole run, as a plug-in assembly is loaded once per process.
	/// </summary>
	public sealed class ClientFixture : IDisposable
	{
		const string Source = @"
using System;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;
[assembly: PluginProvider(""Probe.Provider"")]
namespace Probe
{
	public class Provider : IPluginProvider
	{
		public PluginItem[] Items { get { return new[] { Cell.Probe }; } }
		public Version Version { get { return new Version(VERSION); } }
	}
	[Serializable]
	public class Cell : CellPlugin
	{
		public static readonly PluginItem Probe = new PluginItem(typeof(Cell), PluginType.Cell, ""NAME"", 0L);
		public override PluginItem Item { get { return Probe; } }
		public override bool Evaluate(Evaluation evaluation) { return true; }
		public override void GetUsage(Usage usage) { }
		protected override ICellUserControl CreateNewControl() { return null; }
	}
}";

		public readonly string Folder = Path.Combine(Path.GetTempPath(), "CydaRoClientTests_" + Guid.NewGuid().ToString("N"));
		public readonly string Plugins;
		/// <summary>bin/Plugins, where the plug-in parts build: the fixture's plug-ins folder gets a copy.</summary>
		public static readonly string BuiltPlugins = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../bin/Plugins"));

		public ClientFixture()
		{
			PSSDK.PluginHost = new TestHost(Folder);
			using (ClientManager manager = new ClientManager())
				Plugins = manager.PluginsFolder;
			PSSDK.PluginHost = null;
			Directory.CreateDirectory(Plugins);
			foreach (string file in Directory.Exists(BuiltPlugins) ? Directory.GetFiles(BuiltPlugins, "*.dll") : new string[0])
				File.Copy(file, Path.Combine(Plugins, Path.GetFileName(file)));
			Version version = PSSDK.Version;
			Compile("Future", "Future", version.Major + ", " + (version.Minor + 1));
		}

		/// <summary>Leaves the folder as a new install finds it, and no message log beside the tests.</summary>
		public void Clear()
		{
			foreach (string folder in Directory.GetDirectories(Folder))
				if (folder != Plugins)
					Directory.Delete(folder, true);
			foreach (string file in Directory.GetFiles(Folder))
				File.Delete(file);
			foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Messages.*"))
				File.Delete(file);
		}

		void Compile(string name, string item, string version)
		{
			CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", typeof(PSSDK).Assembly.Location }, Path.Combine(Plugins, name + ".dll"));
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, Source.Replace("NAME", item).Replace("VERSION", version));
			Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : null);
		}

		public void Dispose()
		{
			if (Directory.Exists(Folder))
				Directory.Delete(Folder, true);
		}
	}

	/// <summary>Client tests share PSSDK's and ClientEnvironment's static state: they run one at a time, after the others.</summary>
	[CollectionDefinition("Client", DisableParallelization = true)]
	public class ClientCollection : ICollectionFixture<ClientFixture>
	{
	}

	/// <summary>A host as the program's main window is one: application folder, undo list, errors, status.</summary>
	public sealed class TestHost : IPluginHost, IUndoParent
	{
		public readonly UndoManager Undo = new UndoManager();
		public readonly List<Exception> Errors = new List<Exception>();

		public TestHost(string path) { ApplicationPath = path; }

		public string ApplicationDescription { get { return "CydaRo"; } }
		public string ApplicationName { get { return "CydaRo"; } }
		public string ApplicationPath { get; private set; }
		public bool IgnoreUndoError { get { return false; } }
		public bool InForm { get { return false; } }
		public bool InShutdown { get { return false; } }
		public IUndo LastUndo { get { return Undo.CurrentRequest != null ? Undo.CurrentRequest.Request : null; } }
		public bool Modified { get { return ClientEnvironment.Modified; } set { ClientEnvironment.Modified = value; } }
		public void AddUndo(IUndo undo) { Undo.Add(new UndoManagerRequest(undo, null)); }
		public AllowUndoType AllowUndo(IUndoParent parent) { return Undo.IsProcessingRequest ? AllowUndoType.DontCommit : AllowUndoType.Commit; }
		public MessageResult BroadcastMessage(MessageCode code, MessageArgs m) { return PSSDK.ClientManager != null ? PSSDK.ClientManager.OnMessage(code, m) : null; }
		public void EnterForm() { }
		public string GetDefaultObjectName(ObjectType objectType, TypeStyles typeStyles) { return string.Empty; }
		public void LeaveForm() { }
		public void RemoveUndo(IUndo undo) { Undo.RemoveRequest(undo); }
		public void ShowError(Exception e) { Errors.Add(e); }
		public void ShowHelp(string sHelpFile, int nTopicId) { }
		public void ShowStatus(string sMessage) { }
		public void Trace(string sMessage) { }
		public void ChangeObject(object o) { }
		public void UpdateObject(object o) { }
	}

	[Collection("Client")]
	public class ClientTests : IDisposable
	{
		readonly ClientFixture fixture;
		readonly TestHost host;

		public ClientTests(ClientFixture fixture)
		{
			this.fixture = fixture;
			host = new TestHost(fixture.Folder);
			foreach (string folder in Directory.GetDirectories(fixture.Folder))
				if (folder != fixture.Plugins)
					Directory.Delete(folder, true);
			foreach (string file in Directory.GetFiles(fixture.Folder))
				File.Delete(file);
			Start();
		}

		void Start()
		{
			PSSDK.PluginHost = host;
			ClientEnvironment.Initialize(ClientType.FullSupport);
			PSSDK.SetActive(true);
		}

		void Stop()
		{
			PSSDK.SetActive(false);
			ClientEnvironment.Shutdown();
			PSSDK.PluginHost = null;
		}

		public void Dispose()
		{
			Stop();
			Assert.Empty(host.Errors);
		}

		[Fact]
		public void WorkspaceWithAWindowIsSavedAndLoadedBack()
		{
			ObjectLibrary library = ClientEnvironment.ObjectManager;
			Assert.Same(library, PSSDK.ObjectLibrary);
			IWorkspaceObject workspace = library.CreateObject(null, ObjectType.Workspace, "Desk") as IWorkspaceObject;
			WindowObject window = workspace.CreateObject(null) as WindowObject;
			window.Name = "Quotes";
			ClientEnvironment.ClientManager.SetWorkspace(workspace);
			PSSDK.Modified = true;
			PSSDK.ClientManager.SaveAll();
			Assert.False(PSSDK.Modified);

			Stop();
			Start();

			IWorkspaceObject loaded = PSSDK.ClientManager.Workspace;
			Assert.NotSame(workspace, loaded);
			Assert.Equal("Desk", loaded.Name);
			Assert.Equal(1, loaded.ObjectCount);
			Assert.Equal("Quotes", loaded.GetObject(0).Name);
			Assert.NotNull(ClientEnvironment.ObjectManager.GetObject(ObjectType.Workspace, "Desk"));
		}

		[Fact]
		public void PluginItemIsFoundByTypeAndName()
		{
			PluginItem item = PSSDK.PluginManager.FindPluginItem(PluginType.Cell, PluginNames.ChartCell);
			Assert.Equal(PluginNames.ChartCell, item.Name);
			Assert.Equal(PluginType.Cell, item.PluginType);
			Assert.Equal("GALNENIA.Cells.Charts.Chart.ChartCell", item.Type.FullName);
		}

		[Fact]
		public void MessageIsRecordedAndReadBack()
		{
			Assert.Same(ClientEnvironment.Messages, PSSDK.MessageLog);
			using (MessageLog log = new MessageLog(fixture.Folder, "Messages"))
			{
				log.AddMessage("Disk full", "Quotes", MessageStyle.Error);
				IVirtualCollection<IMessage> messages = log.GetMessages(new MessageFilter());
				Assert.Equal(1, messages.Count);
				IMessage message = messages.MoveFirst();
				Assert.Equal("Disk full", message.Message);
				Assert.Equal("Quotes", message.Context);
				Assert.Equal(MessageStyle.Error, message.Style);
			}
		}

		[Fact]
		public void ObjectChangeIsUndoneAndRedone()
		{
			WorkspaceObject workspace = PSSDK.ClientManager.Workspace as WorkspaceObject;
			ObjectUndo undo = ObjectUndo.Start(workspace, host, "Edit workspace", false, false);
			workspace.ExprLevels = 5;
			undo.Finish(true, true);
			Assert.Same(undo, PSSDK.LastUndo);
			Assert.Equal("Edit workspace", host.Undo.UndoMenuText);

			host.Undo.Undo();
			Assert.Equal(2, workspace.ExprLevels);
			Assert.True(host.Undo.CanRedo);
			host.Undo.Redo();
			Assert.Equal(5, workspace.ExprLevels);
		}

		[Fact]
		public void PluginAskingForANewerSdkIsNotLoaded()
		{
			PSSDKException e = Assert.Throws<PSSDKException>(() => PSSDK.PluginManager.FindPluginItem(PluginType.Cell, "Future"));
			Assert.Equal(PSSDKExceptionCode.PluginNotFound, e.Code);
			Assert.Equal("The plug-in Future of type " + PSSDK.PluginManager.GetPluginTypeName(PluginType.Cell) + " was not found.", e.Message);
		}

		[Fact]
		public void LibraryNamesAreUniqueWhateverTheirCase()
		{
			ObjectLibrary library = ClientEnvironment.ObjectManager;
			library.CreateObject(null, ObjectType.Workspace, "Desk");
			PSSDKException e = Assert.Throws<PSSDKException>(() => library.CreateObject(null, ObjectType.Window, "DESK"));
			Assert.Equal(PSSDKExceptionCode.NameNotUnique, e.Code);
		}

		[Fact]
		public void CancelledChangeIsRestoredAndLeavesNothingToUndo()
		{
			WorkspaceObject workspace = PSSDK.ClientManager.Workspace as WorkspaceObject;
			ObjectUndo undo = ObjectUndo.Start(workspace, host, "Edit workspace", false, false);
			workspace.ExprLevels = 5;
			undo.Finish(false, true);
			Assert.Equal(2, workspace.ExprLevels);
			Assert.False(host.Undo.CanUndo);
			Assert.Null(PSSDK.LastUndo);
		}

		[Fact]
		public void ChangeMadeWithUndoTurnedOffIsKeptAndLeavesNothingToUndo()
		{
			WorkspaceObject workspace = PSSDK.ClientManager.Workspace as WorkspaceObject;
			workspace.MaxUndoSteps = 0;
			ObjectUndo undo = ObjectUndo.Start(workspace, host, "Edit workspace", false, false);
			workspace.ExprLevels = 5;
			undo.Finish(true, true);
			Assert.Equal(5, workspace.ExprLevels);
			Assert.False(host.Undo.CanUndo);
		}

		[Fact]
		public void PasteReadsACopiedIntervalButNoOtherTypes()
		{
			ProviderObject provider = ClientEnvironment.ObjectManager.CreateObject(null, ObjectType.Provider, "Files") as ProviderObject;
			object interval = ((dynamic)provider.Provider).GetObject(0);
			DataFormats.Format format = DataFormats.GetFormat(interval.GetType().FullName);
			PSSDK.SetClipboardData(interval, format, PSSDK.ApplicationName, PSSDK.Version);
			object pasted = PSSDK.GetClipboardData(null, format, PSSDK.ApplicationName, PSSDK.Version, false);
			Assert.Equal(interval.GetType(), pasted.GetType());
			Assert.Equal(6, ((dynamic)pasted).ObjectCount);

			PSSDK.SetClipboardData(new SortedSet<string> { "AXP" }, format, PSSDK.ApplicationName, PSSDK.Version);
			PSSDKException e = Assert.Throws<PSSDKException>(() => PSSDK.GetClipboardData(null, format, PSSDK.ApplicationName, PSSDK.Version, false));
			Assert.Equal(PSSDKExceptionCode.CantPaste, e.Code);
		}
	}
}
