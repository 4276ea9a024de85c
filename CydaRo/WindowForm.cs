using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using A;
using CydaRo.Client.CellTables;
using CydaRo.Client.Objects;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;

namespace CydaRo
{
	/// <summary>
	/// A window of the workspace: the host of its window object's cell table.
	/// </summary>
	public class WindowForm : Form, IPluginCellParent, IPluginEditParent
	{
		private readonly MainForm m_host;
		private readonly WindowObject m_window;
		private readonly CellTable m_table;
		private readonly CellTableBack m_back;
		private readonly ContextMenuStrip m_menu=new ContextMenuStrip();
		private readonly List<Control> m_removed=new List<Control>();
		public WindowForm(MainForm host,WindowObject window)
		{
			m_host=host;
			m_window=window;
			m_table=window.Table;
			Text=window.Name;
			if(!window.Bounds.IsEmpty)
			{
				StartPosition=FormStartPosition.Manual;
				Bounds=window.Bounds;
			}
			m_back=new CellTableBack(m_table);
			m_back.Dock=DockStyle.Fill;
			Controls.Add(m_back);
			m_table.CellTableParent=this;
			window.SetActive(true);
			m_table.SetBounds(ClientRectangle);
			m_menu.Closed+=(s,e)=>
			{
				m_host.FillCellMenu(m_menu.Items,null);
				m_host.UpdateCellMenu(this);
			};
		}
		public void AddCell(PluginItem item)
		{
			CellObject cell=PSSDK.ObjectLibrary.CreateObject(null,ObjectType.Cell,null) as CellObject;
			PSSDK.PluginManager.SetPlugin(cell,0,item);
			CellNode node=m_table.GetFocusNode(false);
			CellStrip target=node.Parent as CellStrip;
			ObjectClipUndo undo=ObjectClipUndo.Start(target,this,item.Name,true);
			m_table.AddSibling(undo,cell,target,CellStripType.Column,node);
			if(undo != null)
			{
				undo.Finish(true,false);
			}
			PSSDK.Modified=true;
		}
		public void EditCell()
		{
			CellItem item=m_table.FocusItem;
			if(item != null)
			{
				item.EditCell();
			}
		}
		public CellPlugin FindCell(CellPluginStyle style)
		{
			return (m_table.RootStrip != null) ? m_table.RootStrip.GetCellPlugin(style,null,false,false) : null;
		}
		public void StoreBounds()
		{
			m_window.WindowState=WindowState;
			m_window.Bounds=(WindowState == FormWindowState.Normal) ? Bounds : RestoreBounds;
		}
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			if(m_table != null)
			{
				m_table.SetBounds(ClientRectangle);
			}
		}
		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			e.Control.BringToFront();
			m_removed.Remove(e.Control);
		}
		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			m_removed.Add(e.Control);
		}
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			if(!e.Cancel && e.CloseReason == CloseReason.UserClosing && !m_host.InShutdown)
			{
				m_window.SetActive(false);
				PSSDK.ClientManager.Workspace.RemoveObject(m_window);
				PSSDK.Modified=true;
			}
		}
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				m_window.SetActive(false);
				m_table.CellTableParent=null;
				m_host.OnWindowClosed(this);
				m_back.Dispose();
				m_menu.Dispose();
				foreach(Control control in m_removed)
				{
					if(control.Parent == null)
					{
						control.Dispose();
					}
				}
			}
			base.Dispose(disposing);
		}

		#region IPluginCellParent Members

		public Control Control
		{
			get { return this; }
		}
		public CellItem FocusItem
		{
			get { return m_table.FocusItem; }
			set
			{
				m_table.FocusItem=value;
				m_host.UpdateCellMenu(this);
			}
		}
		public Rectangle TableBounds
		{
			get { return ClientRectangle; }
		}
		public bool TableNeedsFixing
		{
			get { return !m_table.Fixed; }
			set { m_table.Fixed=!value; }
		}
		public CellPlugin CreatePlugin(ICellPluginContainer container,CellPluginStyle style)
		{
			return m_host.FindCell(this,style);
		}
		public void EnsureVisible(CellItem item)
		{
			Activate();
			FocusItem=item;
		}
		public void ForceItemDraw(CellItem ci)
		{
			InvalidateItem(ci);
		}
		public void InvalidateCells(bool bGetData,CellMult mult)
		{
			if(bGetData)
			{
				m_table.UpdateTable();
			}
			Invalidate(true);
		}
		public void InvalidateCells(bool bGetData,CellMultPair mults)
		{
			InvalidateCells(bGetData,mults.Second);
		}
		public void InvalidateItem(CellItem item)
		{
			Invalidate(item.Bounds,true);
		}
		public void ShowContextMenu(Point location)
		{
			m_host.FillCellMenu(m_menu.Items,this);
			PSSDK.ShowContextMenu(location,m_menu);
		}
		public void BeginEdit(bool enable,CellMoveUndo item)
		{
			m_table.UnStoreMove(enable,item);
		}
		public void EndEdit(bool enable,CellSizeUndo item)
		{
			m_table.UnStoreWidth(enable,item);
		}
		public void UndoClip(bool bInsert,ObjectClipUndo undo)
		{
			m_table.UnStoreClip(bInsert,undo);
		}
		public MessageResult OnMessage(MessageCode code,MessageArgs m)
		{
			return m_table.OnMessage(code,m);
		}

		#endregion

		#region IPluginEditParent Members

		public IUndo StartPluginUndo(IPluginParent parent,string sMenuText,PluginType pluginType,int nIndex)
		{
			return ObjectItemUndo.Start(parent,parent.GetPlugin(nIndex),this,sMenuText,true);
		}
		public IUndo StartPropertyUndo(object o,string sMenuText)
		{
			return ObjectUndo.Start(o as ISettableObject,this,sMenuText,true,false);
		}
		public void FinishPropertyUndo(IUndo undo,bool bCommit,bool bRestore)
		{
			if(undo != null)
			{
				undo.Finish(bCommit,bRestore);
			}
			if(bCommit)
			{
				PSSDK.Modified=true;
			}
			EditPropertyUpdate();
		}
		public void EditPropertyUpdate()
		{
			m_table.UpdateTable();
			Invalidate(true);
			m_host.UpdateCellMenu(this);
		}
		public void ChangeObject(object o)
		{
			m_table.ChangeObject(o);
		}
		public void UpdateObject(object o)
		{
			m_table.UpdateObject(o);
		}

		#endregion
	}
}
