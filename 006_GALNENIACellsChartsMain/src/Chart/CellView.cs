using System;
using System.Windows.Forms;
using App.Interop;
using CydaRo.Controls;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// A view of a cell: the host of its content with scroll bars, the tool strips of its cell view and its symbol pages.
	/// </summary>
	public class CellView : UserControl
	{
		private readonly CellViewHost m_host = new CellViewHost();
		private readonly SymbolPageHost m_pageHost;
		private readonly ToolStripRegistry m_toolStrips = new ToolStripRegistry(1);
		private ICellView m_cellView;
		private CellPlugin m_cell;
		private bool m_bRefreshingView;

		public CellView()
		{
			m_pageHost = new SymbolPageHost(this);
			m_host.Dock = DockStyle.Fill;
			Controls.Add(m_host);
		}

		protected CellViewHost ViewHost
		{
			get { return m_host; }
		}

		protected SymbolPageHost PageHost
		{
			get { return m_pageHost; }
		}

		protected Control ContentControl
		{
			get { return m_host.Content; }
			set { m_host.Content = value; }
		}

		public ICellView CView
		{
			get { return m_cellView; }
			set { m_cellView = value; }
		}

		protected bool CanDraw
		{
			get { return m_cell != null && Visible; }
		}

		public bool RefreshingView
		{
			get { return m_bRefreshingView; }
			set { m_bRefreshingView = value; }
		}

		public virtual CellPlugin Cell
		{
			get { return m_cell; }
			set { m_cell = value; }
		}

		public virtual MenuStrip MenuStrip
		{
			get { return null; }
		}

		public virtual ISymbolPage SelectedSymbolPage
		{
			get { return null; }
			set { }
		}

		public virtual void ForEachSymbolPage(Action<ISymbolPage> action)
		{
		}

		public virtual void EndDraw()
		{
			m_bRefreshingView = false;
		}

		public virtual void InvalidateCell(bool bUpdate)
		{
			m_host.Invalidate(true);
			if (bUpdate)
				m_host.Update();
		}

		public virtual void UpdateCell()
		{
			EndDraw();
			InvalidateCell(false);
		}

		/// <summary>
		/// Marks the view to be refreshed with the menus of its cell.
		/// </summary>
		protected void UpdateSettingsMenu()
		{
			m_bRefreshingView = true;
		}

		protected Control ExtendedNonclientToolStrip(int nIndex)
		{
			return (m_cellView != null) ? m_cellView.GetControlAt(nIndex) : null;
		}

		protected ToolStripSettings GetToolStripSettings(int nIndex, bool bCreate)
		{
			ToolStripSettings settings = m_toolStrips.GetSettings(nIndex);
			if (settings == null && bCreate)
			{
				settings = new ToolStripSettings();
				m_toolStrips.SetSettings(nIndex, settings);
			}
			return settings;
		}

		protected void SetToolStripSettings(int nIndex, ToolStripSettings settings)
		{
			m_toolStrips.SetSettings(nIndex, settings);
		}

		protected void NextPage(object sender, EventArgs e)
		{
			m_pageHost.Advance(1);
		}

		protected void PrevPage(object sender, EventArgs e)
		{
			m_pageHost.Advance(-1);
		}
	}
}
