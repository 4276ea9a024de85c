using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using A;
using CydaRo.Client.Objects;
using CydaRo.Client.Systems;
using CydaRo.Client.Undo;
using CydaRo.SDK;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;

namespace CydaRo
{
	/// <summary>
	/// The main window: hosts the plug-ins, keeps the undo list and shows the workspace's windows.
	/// </summary>
	public class MainForm : Form, IPluginHost, IUndoParent
	{
		private const string c_sName="CydaRo";
		private readonly UndoManager m_undo=new UndoManager();
		private readonly ToolStripStatusLabel m_status=new ToolStripStatusLabel();
		private readonly ToolStripMenuItem m_undoItem;
		private readonly ToolStripMenuItem m_redoItem;
		private readonly ToolStripMenuItem m_cellItem=new ToolStripMenuItem("&Cell");
		private bool m_bShutdown=false;
		private int m_nForm=0;
		private readonly string m_sApplicationPath;
		public MainForm(string sApplicationPath)
		{
			m_sApplicationPath=sApplicationPath;
			Text=c_sName;
			IsMdiContainer=true;
			Size=new Size(1024,768);
			MenuStrip menu=new MenuStrip();
			ToolStripMenuItem file=new ToolStripMenuItem("&File");
			file.DropDownItems.Add("&New window",null,(s,e)=>NewWindow());
			file.DropDownItems.Add(new ToolStripMenuItem("&Save",null,(s,e)=>SaveAll(),Keys.Control|Keys.S));
			file.DropDownItems.Add("E&xit",null,(s,e)=>Close());
			ToolStripMenuItem edit=new ToolStripMenuItem("&Edit");
			m_undoItem=new ToolStripMenuItem("&Undo",null,(s,e)=>Undo(),Keys.Control|Keys.Z);
			m_redoItem=new ToolStripMenuItem("&Redo",null,(s,e)=>Redo(),Keys.Control|Keys.Y);
			edit.DropDownItems.Add(m_undoItem);
			edit.DropDownItems.Add(m_redoItem);
			edit.DropDownItems.Add("&Workspace...",null,(s,e)=>EditWorkspace());
			ToolStripMenuItem cell=m_cellItem;
			cell.DropDownItems.Add(string.Empty);
			cell.DropDownOpening+=(s,e)=>FillCellMenu(cell.DropDownItems,ActiveMdiChild as WindowForm);
			menu.Items.AddRange(new ToolStripItem[] { file,edit,cell });
			MainMenuStrip=menu;
			StatusStrip status=new StatusStrip();
			status.Items.Add(m_status);
			Controls.Add(status);
			Controls.Add(menu);
			UpdateUndoItems();
		}
		public void ShowWorkspace()
		{
			StoreWindows();
			foreach(Form child in MdiChildren)
			{
				child.Dispose();
			}
			IWorkspaceObject workspace=PSSDK.ClientManager.Workspace;
			Text=PSString.JoinSpace(c_sName,workspace.Name);
			workspace.ForEachObject(w=>ShowWindow(w as WindowObject));
			FillCellMenu(m_cellItem.DropDownItems,ActiveMdiChild as WindowForm);
			ShowStatus(string.Empty);
		}
		public WindowObject NewWindow()
		{
			IWorkspaceObject workspace=PSSDK.ClientManager.Workspace;
			WindowObject window=workspace.CreateObject(null) as WindowObject;
			try
			{
				ShowWindow(window);
			}
			catch(Exception e)
			{
				workspace.RemoveObject(window);
				ShowError(e);
				return null;
			}
			Modified=true;
			return window;
		}
		public void SaveAll()
		{
			StoreWindows();
			PSSDK.ClientManager.SaveAll();
		}
		internal void OnWindowClosed(WindowForm form)
		{
			m_undo.RemoveTarget(form);
			UpdateUndoItems();
		}
		internal CellPlugin FindCell(WindowForm except,CellPluginStyle style)
		{
			foreach(Form child in MdiChildren)
			{
				WindowForm form=child as WindowForm;
				CellPlugin cell=(form != null && form != except) ? form.FindCell(style) : null;
				if(cell != null)
				{
					return cell;
				}
			}
			return null;
		}
		internal void FillCellMenu(ToolStripItemCollection items,WindowForm form)
		{
			// Under Mono the shortcut keys of items taken out of a menu still work: they are disabled here, and their cell enables them again as its menu is read
			foreach(ToolStripItem item in items)
			{
				ToolStripMenuItem parent=item as ToolStripMenuItem;
				for(int i=0;parent != null && parent.HasDropDownItems && i<parent.DropDownItems.Count;i++)
				{
					ToolStripMenuItem child=parent.DropDownItems[i] as ToolStripMenuItem;
					if(child != null && child.ShortcutKeys != Keys.None)
						child.Enabled=false;
				}
			}
			items.Clear();
			PSSDK.PluginManager.ForEachPlugin(PluginType.Cell,TypeStyles.Full,item=>items.Add(item.Name,null,(s,e)=>form.AddCell(item)).Enabled=form != null);
			items.Add(new ToolStripSeparator());
			items.Add("&Settings...",null,(s,e)=>form.EditCell()).Enabled=form != null && form.FocusItem != null;
			CellPlugin focus=(form != null && form.FocusItem != null) ? form.FocusItem.Cell as CellPlugin : null;
			MenuStrip menu=(focus != null) ? focus.Menu : null;
			if(menu != null)
			{
				ToolStripItem[] cellItems=new ToolStripItem[menu.Items.Count];
				menu.Items.CopyTo(cellItems,0);
				menu.Items.Clear();
				items.Add(new ToolStripSeparator());
				items.AddRange(cellItems);
			}
		}
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if(!e.Cancel)
			{
				SaveAll();
				m_bShutdown=true;
			}
		}
		private void EditWorkspace()
		{
			IWorkspaceObject workspace=PSSDK.ClientManager.Workspace;
			StoreWindows();
			PSSDK.ObjectLibrary.EditObject(this,workspace,workspace.ObjectTypeName,true);
			ShowWorkspace();
		}
		private void StoreWindows()
		{
			foreach(Form child in MdiChildren)
			{
				WindowForm form=child as WindowForm;
				if(form != null)
				{
					form.StoreBounds();
				}
			}
		}
		private void ShowWindow(WindowObject window)
		{
			WindowForm form=new WindowForm(this,window);
			form.MdiParent=this;
			form.Activated+=(s,e)=>FillCellMenu(m_cellItem.DropDownItems,form);
			form.Show();
			if(window.WindowState != FormWindowState.Normal)
			{
				form.WindowState=window.WindowState;
			}
		}
		internal void UpdateCellMenu(WindowForm form)
		{
			if(form == ActiveMdiChild)
			{
				FillCellMenu(m_cellItem.DropDownItems,form);
			}
		}
		public void Undo()
		{
			m_undo.Undo();
			UpdateUndoItems();
		}
		public void Redo()
		{
			m_undo.Redo();
			UpdateUndoItems();
		}
		private void UpdateUndoItems()
		{
			m_undoItem.Enabled=m_undo.CanUndo;
			m_undoItem.Text=PSString.JoinSpace("&Undo",m_undo.UndoMenuText);
			m_redoItem.Enabled=m_undo.CanRedo;
			m_redoItem.Text=PSString.JoinSpace("&Redo",m_undo.RedoMenuText);
		}

		#region IPluginHost Members

		public string ApplicationDescription
		{
			get { return c_sName; }
		}
		public string ApplicationName
		{
			get { return c_sName; }
		}
		public string ApplicationPath
		{
			get { return m_sApplicationPath; }
		}
		public bool IgnoreUndoError
		{
			get { return m_bShutdown; }
		}
		public bool InForm
		{
			get { return m_nForm > 0; }
		}
		public bool InShutdown
		{
			get { return m_bShutdown; }
		}
		public IUndo LastUndo
		{
			get
			{
				UndoManagerRequest request=m_undo.CurrentRequest;
				return (request != null) ? request.Request : null;
			}
		}
		public bool Modified
		{
			get { return ClientEnvironment.Modified; }
			set { ClientEnvironment.Modified=value; }
		}
		public void AddUndo(IUndo undo)
		{
			BaseUndo step=undo as BaseUndo;
			m_undo.Add(new UndoManagerRequest(undo,(step != null && step.Parent == this) ? null : ActiveMdiChild));
			UpdateUndoItems();
		}
		public AllowUndoType AllowUndo(IUndoParent parent)
		{
			if(m_undo.IsProcessingRequest)
			{
				return AllowUndoType.DontCommit;
			}
			Form form=(parent is Control) ? ((Control)parent).FindForm() : null;
			if(m_bShutdown || PSSDK.MaxUndoSteps <= 0 || parent == null || (form != null && form.Modal))
			{
				return AllowUndoType.None;
			}
			return AllowUndoType.Commit;
		}
		public MessageResult BroadcastMessage(MessageCode code,MessageArgs m)
		{
			MessageResult result=ClientEnvironment.ProcessMessage(code,m);
			IWorkspaceObject workspace=(PSSDK.ClientManager != null) ? PSSDK.ClientManager.Workspace : null;
			for(int i=0;result == null && workspace != null && i < workspace.ObjectCount;i++)
			{
				result=workspace.GetObject(i).OnMessage(code,m);
			}
			if(result == null && PSSDK.ClientManager != null && PSSDK.ObjectLibrary != null)
			{
				result=PSSDK.ClientManager.OnMessage(code,m);
			}
			return result;
		}
		public void EnterForm()
		{
			m_nForm++;
		}
		public string GetDefaultObjectName(ObjectType objectType,TypeStyles typeStyles)
		{
			WorkspaceObject workspace=(PSSDK.ClientManager != null) ? PSSDK.ClientManager.Workspace as WorkspaceObject : null;
			if(objectType == ObjectType.Provider && workspace != null && workspace.DataSource != null)
			{
				return workspace.DataSource.Name;
			}
			return string.Empty;
		}
		public void LeaveForm()
		{
			if(m_nForm > 0)
			{
				m_nForm--;
			}
		}
		public void RemoveUndo(IUndo undo)
		{
			m_undo.RemoveRequest(undo);
			UpdateUndoItems();
		}
		public void ShowError(Exception e)
		{
			if(PSSDKException.IsAborted(e))
			{
				return;
			}
			if(PSSDK.MessageLog != null)
			{
				PSSDK.AddMessage(e.Message,c_sName,MessageStyle.Error | MessageStyle.Application);
			}
			Trace(e.ToString());
			ShowStatus(e.Message);
		}
		public void ShowHelp(string sHelpFile,int nTopicId)
		{
			Help.ShowHelp(this,Path.Combine(ApplicationPath,sHelpFile),HelpNavigator.TopicId,nTopicId.ToString());
		}
		public void ShowStatus(string sMessage)
		{
			m_status.Text=sMessage;
		}
		public void Trace(string sMessage)
		{
			System.Diagnostics.Trace.WriteLine(sMessage);
		}

		#endregion

		#region IUndoParent Members

		public void ChangeObject(object o)
		{
		}
		public void UpdateObject(object o)
		{
			PSSDK.BroadcastMessage(MessageCode.ObjectChanged,new ObjectChangedMessageArgs(o,true));
			if(o == PSSDK.ClientManager.Workspace)
			{
				ShowWorkspace();
			}
		}

		#endregion
	}
}
