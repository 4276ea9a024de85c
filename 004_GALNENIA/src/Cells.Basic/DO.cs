using System;
using System.Windows.Forms;

using App.Interop;
using CydaRo.Client;
using CydaRo.Data;
using CydaRo.SDK;
using CydaRo.SDK.MessageLog;
using CydaRo.SDK.Plugins;

namespace A
{
	/// <summary>
	/// Message log cell control: the message log's entries, newest first, shown as they are added
	/// and filtered by message style.
	/// </summary>
	internal class DO : CellUserControl, IRecordListener
	{
		private static readonly MessageStyle[] s_styles = { MessageStyle.Error, MessageStyle.Warning, MessageStyle.Alert, MessageStyle.Information, MessageStyle.Action, MessageStyle.Other };
		private GALNENIA.Cells.Basic.MessageLog.MessageLogCell m_cell;
		private readonly MessageGrid m_grid = new MessageGrid();
		private readonly MessageFilter m_filter = new MessageFilter();
		private readonly ToolStripMenuItem m_menuItem;
		private CydaRo.Client.FEZAV.MessageLog m_log;

		public DO(GALNENIA.Cells.Basic.MessageLog.MessageLogCell cell)
		{
			m_cell = cell;
			m_grid.Dock = DockStyle.Fill;
			m_grid.Font = PSSDK.GetFont(FontType.MessageLog);
			m_grid.Filter = m_filter;
			Controls.Add(m_grid);

			m_menuItem = new ToolStripMenuItem(Resources.sMessageLogCell);
			ToolStripMenuItem clearItem = new ToolStripMenuItem("&Clear", null, OnClear);
			PSSDK.InitializeToolStripItem(clearItem, Resources.sMessageLogClearTip);
			m_menuItem.DropDownItems.Add(clearItem);
			m_menuItem.DropDownItems.Add(new ToolStripSeparator());
			foreach (MessageStyle style in s_styles)
			{
				ToolStripMenuItem styleItem = new ToolStripMenuItem(style.ToString(), null, OnStyle);
				styleItem.Tag = style;
				styleItem.Checked = true;
				m_menuItem.DropDownItems.Add(styleItem);
			}

			m_log = ClientEnvironment.Messages;
			if (m_log != null)
			{
				m_grid.DataSource = m_log;
				m_log.AddListener(this);
			}
			LoadMessages();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_log != null)
			{
				m_log.RemoveListener(this);
				m_log = null;
			}
			base.Dispose(disposing);
		}

		public override CellPlugin Cell
		{
			get { return m_cell; }
			set { m_cell = value as GALNENIA.Cells.Basic.MessageLog.MessageLogCell; }
		}

		public override MenuStrip Menu
		{
			get
			{
				MenuStrip menu = new MenuStrip();
				menu.Items.Add(m_menuItem);
				return menu;
			}
		}

		private void LoadMessages()
		{
			m_grid.DeleteAllRows();
			if (m_log != null)
			{
				using (IVirtualCollection<IMessage> messages = m_log.GetMessages(m_filter))
				{
					for (int nMessage = 0; nMessage < messages.Count; nMessage++)
						m_grid.AddRow(messages.MoveIndex(nMessage), false);
				}
			}
			m_grid.RefreshGrid();
		}

		private void AddMessage(DBRow row)
		{
			IMessage message = row as IMessage;
			if (m_filter.IsAllowed(message))
			{
				m_grid.AddRow(message, false);
				m_grid.RefreshGrid();
			}
		}

		private void OnClear(object sender, EventArgs e)
		{
			if (m_log != null)
				m_log.Clear();
			LoadMessages();
		}

		private void OnStyle(object sender, EventArgs e)
		{
			ToolStripMenuItem styleItem = (ToolStripMenuItem)sender;
			styleItem.Checked = !styleItem.Checked;
			MessageStyle style = (MessageStyle)styleItem.Tag;
			if (styleItem.Checked)
				m_filter.NotAllowedStyle &= ~style;
			else
				m_filter.NotAllowedStyle |= style;
			LoadMessages();
		}

		#region IRecordListener Members

		public void RowAdded(int index, DBRow row)
		{
			if (InvokeRequired)
				BeginInvoke(new Action<DBRow>(AddMessage), row);
			else
				AddMessage(row);
		}

		public void RowUpdated(int index, DBRow row)
		{
		}

		public void TableClosed()
		{
			if (InvokeRequired)
				BeginInvoke(new Action(m_grid.DeleteAllRows));
			else
				m_grid.DeleteAllRows();
		}

		public void TableDisposed()
		{
			m_log = null;
		}

		#endregion
	}
}
