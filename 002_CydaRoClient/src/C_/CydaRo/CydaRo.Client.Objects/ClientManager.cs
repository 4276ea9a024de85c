using System;
using System.ComponentModel;
using System.Xml.Serialization;

using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Undo;
using CydaRo.SDK.Charting;
using CydaRo.SDK.MessageLog;
using A;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// Manages the contents of a loaded and active CydaRo client.
	/// </summary>
	[Serializable]
	public sealed class ClientManager : DisposableObject, IClientManager, IMessageHandler
	{
		/// <summary>
		/// Whether has been changed since save/load.
		/// </summary>
		private bool m_bModified = false;

		/// <summary>
		/// Whether to show the WorkspaceObject tree in the WorkspaceDisplayPlugin.
		/// </summary>
		private bool m_bShowObjectTree = false;

		/// <summary>
		/// The current loaded and active WorkspaceObject.
		/// </summary>
		private WorkspaceObject m_workspace = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ClientManager()
			: base()
		{
		}

		/// <summary>
		/// Load contents form a client .xml file.
		/// </summary>
		public void LoadClient()
		{
			// Any failure, whether an exception, no manager, or a file without a workspace, falls
			// back to a new empty workspace. Errors are shown, not rethrown.
			bool bSucceeded = false;
			try
			{
				ObjectLibrary objectLibrary = PSSDK.ObjectLibrary as ObjectLibrary;
				bool bModified;
				string sName = ClientName;
				string sFolder = objectLibrary.GetFolder(LibraryFolder.Root);
				ClientManager manager = objectLibrary.LoadObject(sFolder, sName, out bModified,
					IH.sLoadingWorkspace, true) as ClientManager;
				if (manager != null && manager.m_workspace != null)
				{
					// The client counts as modified if the load reported changes or any library
					// object still carries the Modified style.
					m_bModified = (bModified
						|| objectLibrary.HasStyle(NamedObjectStyle.Modified, true));
					m_bShowObjectTree = manager.m_bShowObjectTree;
					Workspace = manager.m_workspace;
					// The workspace now belongs to this manager. Detaching it keeps disposal of
					// the loaded manager from disposing it.
					manager.m_workspace = null;
					bSucceeded = true;
				}
			}
			catch (Exception e)
			{
				PSSDK.ShowError(e);
			}
			if (!bSucceeded)
				ResetWorkspace();
		}

		#region IClientManager Members

		/// <summary>
		/// Create a custom box chart.
		/// </summary>
		/// <param name="instance"></param>
		/// <returns></returns>
		public IBoxChart CreateBoxChart(OverlayInstance instance)
		{
			OverlayPlugin plugin = instance.OverlayPlugin;
			if (plugin != null && plugin.PaneType == ChartPaneType.Box)
			{
				if (plugin.HasBars)
					return new Client.Charting.TimeBoxChart(null);
				return new Client.Charting.BoxChart(null);
			}
			return null;
		}

		/// <summary>
		/// Create client class implementation of IDisplayInfo.
		/// </summary>
		/// <param name="bRealTimeSession">Whether a real-time or historical session.</param>
		/// <param name="bHistoricalBars">Whether historical.</param>
		/// <param name="bAnalyzing">Wether we are analyzing a bar.</param>
		/// <returns>The created helpeer class object.</returns>
		public IDisplayInfo CreateDisplayInfo(bool bRealTimeSession,
			bool bHistoricalBars, bool bAnalyzing)
		{
			return new DisplayInfo(bRealTimeSession, bHistoricalBars, bAnalyzing);
		}

		#endregion

		#region IMessageHandler Members

		/// <summary>
		/// See +IMessageHandler.OnMessage.
		/// </summary>
		/// <param name="code"></param>
		/// <param name="m"></param>
		/// <returns></returns>
		public MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			MessageResult result = null;

			// The workspace gets the first chance at a message and the object library the second.
			// Null means unhandled.
			if (m_workspace != null)
			{
				result = m_workspace.OnMessage(code, m);
				if (result != null)
					return result;
			}
			ObjectLibrary objectLibrary = PSSDK.ObjectLibrary as ObjectLibrary;
			result = objectLibrary.OnMessage(code, m);
			if (result != null)
				return result;

			return null;
		}
		#endregion

		/// <summary>
		/// +Dispose managed objects.
		/// </summary>
		protected override bool PerformDisposeOperation()
		{
			bool result = base.PerformDisposeOperation();
			if (result && m_workspace != null)
			{
				// Workspaces held by the library are left to it; only a standalone workspace is
				// disposed here.
				if (!m_workspace.InLibrary)
					m_workspace.Dispose();
				m_workspace = null;
			}
			return result;
		}

		/// <summary>
		/// +The default loaded and active WorkspaceObject in the CydaRo client.
		/// </summary>
		[System.ComponentModel.DefaultValue(null)]
		public IWorkspaceObject DefaultWorkspace
		{
			get
			{
				// This property and DefaultWorkspaceName complement each other. A standalone
				// workspace is exposed as an object, a library one by its nested name, so at most
				// one is non-default. Null or empty values leave the workspace unchanged.
				if (m_workspace != null && !m_workspace.InLibrary)
					return m_workspace;
				return null;
			}
			set
			{
				if (value != null)
					this.Workspace = value;
			}
		}

		/// <summary>
		/// +The default loaded and active WorkspaceObject name.
		/// </summary>
		[System.ComponentModel.DefaultValue("")]
		public string DefaultWorkspaceName
		{
			get
			{
				if (m_workspace != null && m_workspace.InLibrary)
					return m_workspace.NestedName;
				return String.Empty;
			}
			set
			{
				if (!String.IsNullOrEmpty(value))
				{
					ObjectLibrary objectLibrary = PSSDK.ObjectLibrary as ObjectLibrary;
					this.Workspace = objectLibrary.GetObject(
						ObjectType.Workspace, value) as IWorkspaceObject;
				}
			}
		}

		/// <summary>
		/// +Name used for default client file.
		/// </summary>
		private string ClientName
		{
			// The same root-folder file name is used by both LoadClient and SaveAll.
			get { return IH.sClient+global::A.ObjectLibrary.FileExtension; }
		}

		/// <summary>
		/// The message log used for log errors and other message directed to users.
		/// </summary>
		public IMessageLog MessageLog
		{
			get { return ClientEnvironment.Messages; }
		}

		/// <summary>
		/// Has been changed since save/load.
		/// </summary>
		[XmlIgnore]
		public bool Modified
		{
			get { return m_bModified; }
			set
			{
				m_bModified = value;

				// Setting true marks the parented workspace once and broadcasts only on that
				// transition. Setting false clears the Modified style across the library and
				// broadcasts a change with a null object.
				if (value)
				{
					// See CydaRo.SDK.Messages.ObjectMessageArgs.
					if (m_workspace != null && m_workspace.Parent != null && !m_workspace.Modified)
					{
						m_workspace.Modified = true;
						PSSDK.BroadcastMessage(MessageCode.ObjectModified,
							new ObjectMessageArgs(m_workspace));
					}
				}
				else
				{
					ObjectLibrary objectLibrary = PSSDK.ObjectLibrary as ObjectLibrary;
					if (objectLibrary != null)
					{
						if (objectLibrary.HasStyle(NamedObjectStyle.Modified, true))
							objectLibrary.SetStyle(NamedObjectStyle.Modified, false, true);
					}
					PSSDK.BroadcastMessage(MessageCode.ObjectChanged,
						new ObjectChangedMessageArgs(null, true));
				}
			}
		}

		/// <summary>
		/// +The object library containing all linked CydaRo objects.
		/// </summary>
		public IObjectLibrary ObjectLibrary
		{
			get { return ClientEnvironment.ObjectManager; }
		}

		/// <summary>
		/// +Folder in which client plugins are stored.
		/// </summary>
		public string PluginsFolder
		{
			get { return AC.C(IH.sPluginsFolder); }
		}

		/// <summary>
		/// Whether to show the WorkspaceObject tree in the WorkspaceDisplayPlugin.
		/// </summary>
		public bool ShowObjectTree
		{
			get { return m_bShowObjectTree; }
			set { m_bShowObjectTree = value; }
		}

		/// <summary>
		/// +The default loaded and active WorkspaceObject in the CydaRo client.
		/// </summary>
		[System.ComponentModel.ReadOnly(true)]
		public IWorkspaceObject Workspace
		{
			get { return m_workspace; }
			set
			{
				// The previous workspace is deactivated first so only one is active. A workspace
				// that already has a parent keeps it.
				if (m_workspace != null)
					m_workspace.Active = false;
				m_workspace = value as WorkspaceObject;
				if (m_workspace != null)
				{
					if (m_workspace.Parent == null)
						m_workspace.Parent = this;
					m_workspace.Active = true;
				}
			}
		}

		/// <summary>
		/// Reset the current workspace to a new empty workspace.
		/// </summary>
		public void ResetWorkspace()
		{
			Workspace = PSSDK.ObjectLibrary.CreateObject(null, ObjectType.Workspace, null) as IWorkspaceObject;
		}

		/// <summary>
		/// Set a new workspace object.
		/// </summary>
		/// <param name="workspace"></param>
		public void SetWorkspace(IWorkspaceObject workspace)
		{
			// A value that is not a WorkspaceObject ends up as a null workspace through the
			// setter's cast.
			Workspace = workspace as WorkspaceObject;
		}

		/// <summary>
		/// See +PSSDK.SaveAll.
		/// </summary>
		public void SaveAll()
		{
			try
			{
				ObjectLibrary objectLibrary = PSSDK.ObjectLibrary as ObjectLibrary;
				if (objectLibrary == null)
					throw new PSSDKException(PSSDKExceptionCode.InvalidOperation);

				objectLibrary.HasStyle(NamedObjectStyle.Modified, true);
				objectLibrary.SaveObjects();

				// Library objects are saved even when the SDK is inactive. The client file is
				// written only when it is active.
				if (!PSSDK.IsActive())
					return;

				// Finally, let's save things.
				string sFolder = objectLibrary.GetFolder(LibraryFolder.Root);
				// Modified is cleared only if the client file saved and no library object still
				// has the Modified style.
				if (objectLibrary.SaveObject(this, sFolder, ClientName, true,
					IH.sSavingWorkspace)
					&& !objectLibrary.HasStyle(NamedObjectStyle.Modified, true))
					Modified = false;
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false);
				PSSDK.ShowError(e);
			}
		}
	}
}
