using System;
using System.IO;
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
using Xunit;

[assembly: PluginProvider("CydaRo.Tests.TestPlugins")]

namespace CydaRo.Tests
{
	/// <summary>Client tests share PSSDK's and ClientEnvironment's static state: they run one at a time, after the others.</summary>
	[CollectionDefinition("Client", DisableParallelization = true)]
	public class ClientCollection
	{
	}

	public class TestPlugins : IPluginProvider
	{
		public static readonly PluginItem Probe = new PluginItem(typeof(TestPlugins), PluginType.Value, "Test probe", 0L);

		public PluginItem[] Items { get { return new[] { Probe }; } }
		public Version Version { get { return PSSDK.Version; } }
	}

	/// <summary>A host as the program's main window is one: application folder, undo list, status.</summary>
	public sealed class TestHost : IPluginHost, IUndoParent
	{
		public readonly UndoManager Undo = new UndoManager();
		public string Status = string.Empty;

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
		public void ShowError(Exception e) { throw new Exception("ShowError: " + e.Message, e); }
		public void ShowHelp(string sHelpFile, int nTopicId) { }
		public void ShowStatus(string sMessage) { Status = sMessage; }
		public void Trace(string sMessage) { }
		public void ChangeObject(object o) { }
		public void UpdateObject(object o) { }
	}

	[Collection("Client")]
	public class ClientTests : IDisposable
	{
		readonly string folder = Path.Combine(Path.GetTempPath(), "CydaRoClientTests_" + Guid.NewGuid().ToString("N"));
		readonly TestHost host;

		public ClientTests()
		{
			Directory.CreateDirectory(folder);
			host = new TestHost(folder);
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
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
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
			PSSDK.ClientManager.SaveAll();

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
			// The loader reads plug-in assemblies from the plug-ins folder: this one is put there.
			string plugins = ClientEnvironment.ClientManager.PluginsFolder;
			Directory.CreateDirectory(plugins);
			File.Copy(typeof(TestPlugins).Assembly.Location, Path.Combine(plugins, "CydaRo.Tests.dll"));
			Stop();
			Start();

			PluginItem item = PSSDK.PluginManager.FindPluginItem(PluginType.Value, "Test probe");
			Assert.Equal("Test probe", item.Name);
			Assert.Equal(PluginType.Value, item.PluginType);
			Assert.Equal(typeof(TestPlugins).FullName, item.Type.FullName);
			PSSDKException e = Assert.Throws<PSSDKException>(() => PSSDK.PluginManager.FindPluginItem(PluginType.Cell, "Test probe"));
			Assert.Equal(PSSDKExceptionCode.PluginNotFound, e.Code);
		}

		[Fact]
		public void MessageIsRecordedAndReadBack()
		{
			using (MessageLog log = new MessageLog(folder, "Messages"))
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
	}
}
