using System;
using System.Drawing;
using System.Windows.Forms;
using App.Interop;
using CydaRo.Controls;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;
using A;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// The control of a chart cell: its data tool strip over the chart canvas, with the scroll bars of the canvas.
	/// </summary>
	internal class ChartCellUserControl : PluginUserControl, ICellUserControl, IMessageHandler, IScrollContainer
	{
		private readonly ToolStripRegistry m_toolStrips;
		private readonly ChartDataToolStrip m_dataTools = new ChartDataToolStrip();
		private readonly ChartCanvas m_canvas = new ChartCanvas();
		private readonly CellViewHost m_host = new CellViewHost();
		private readonly ToolStripMenuItem m_nextPageMenuItem = new ToolStripMenuItem("&Next");
		private readonly ToolStripMenuItem m_prevPageMenuItem = new ToolStripMenuItem("&Previous");
		private readonly ToolStripMenuItem m_pageMenu = new ToolStripMenuItem("&Page");
		private ChartCell m_cell;
		private IDataLink m_baseDataLink;

		public ChartCellUserControl(ToolStripRegistry toolStrips)
		{
			SuspendLayout();
			m_toolStrips = toolStrips;
			m_toolStrips.SetItem(0, m_dataTools);
			m_dataTools.ChildFocused += delegate { if (m_cell != null) m_cell.Activate(); };
			m_canvas.CellWindow = this;
			m_canvas.ScrollContainer = this;
			m_host.Content = m_canvas;
			m_host.Dock = DockStyle.Fill;
			m_host.HScrollPositionChanged += delegate(object sender, ScrollEventArgs e) { m_canvas.OnHScrollPositionChanged(e); };
			m_host.VScrollPositionChanged += delegate(object sender, ScrollEventArgs e) { m_canvas.OnVScrollPositionChanged(e); };
			Controls.Add(m_host);
			Controls.Add(m_dataTools);

			m_nextPageMenuItem.ShortcutKeys = Keys.F9;
			m_nextPageMenuItem.Click += delegate { StepPage(1); };
			m_prevPageMenuItem.ShortcutKeys = Keys.F9 | Keys.Shift;
			m_prevPageMenuItem.Click += delegate { StepPage(-1); };
			m_pageMenu.DropDownItems.AddRange(new ToolStripItem[] { m_nextPageMenuItem, m_prevPageMenuItem });
			m_pageMenu.OwnerChanged += delegate { UpdatePageItems(); };
			ResumeLayout(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_canvas.Owner = null;
				m_pageMenu.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Cell

		public CellPlugin Cell
		{
			get { return m_cell; }
			set
			{
				m_cell = value as ChartCell;
				ApplyToolSettings();
				m_canvas.Owner = m_cell;
			}
		}

		public void EndDraw()
		{
			m_canvas.DestroyDrawingObjects();
		}

		public void InvalidateCell(bool bUpdate)
		{
			m_canvas.InvalidateCanvas(bUpdate);
		}

		public void UpdateCell()
		{
			if (m_cell != null)
				m_cell.UpdateBaseDataLink();
		}

		public void UpdateDataLink()
		{
			m_canvas.LinkChanged();
		}

		public void UpdateTracker()
		{
			m_canvas.UpdateTracking(true);
		}

		public MessageResult OnMessage(MessageCode code, MessageArgs args)
		{
			return m_canvas.OnMessage(code, args);
		}

		public ChartCanvas PlotInfo
		{
			get { return m_canvas; }
		}

		public MenuStrip Menu
		{
			get
			{
				UpdatePageItems();
				if (m_pageMenu.Owner != null)
					m_pageMenu.Owner.Items.Remove(m_pageMenu);
				MenuStrip menu = new MenuStrip();
				menu.Items.Add(m_pageMenu);
				return menu;
			}
		}

		private void StepPage(int nStep)
		{
			int nPage = m_cell.PageIndex + nStep;
			if (nPage >= 0 && nPage < m_cell.ChartSymbolPages.Count)
				m_cell.SelectedPage = m_cell.ChartSymbolPages[nPage];
			UpdatePageItems();
		}

		private void UpdatePageItems()
		{
			int nPage = (m_cell != null) ? m_cell.PageIndex : 0;
			int nPages = (m_cell != null) ? m_cell.ChartSymbolPages.Count : 0;
			bool bShown = m_pageMenu.Owner != null;
			m_nextPageMenuItem.Enabled = bShown && nPage + 1 < nPages;
			m_prevPageMenuItem.Enabled = bShown && nPage > 0;
		}

		public ToolStripSettings ToolSettings
		{
			get
			{
				ToolStripSettings settings = m_toolStrips.GetSettings(0);
				return (settings != null) ? settings : new ToolStripSettings();
			}
			set
			{
				m_toolStrips.SetSettings(0, value);
				ApplyToolSettings();
			}
		}

		private void ApplyToolSettings()
		{
			ToolStripSettings settings = m_toolStrips.GetSettings(0);
			if (settings == null)
				return;
			m_dataTools.Visible = settings.Visible;
			m_dataTools.Dock = m_dataTools.K(settings.DockStyle) ? settings.DockStyle : DockStyle.Top;
		}

		#endregion

		#region Canvas

		public bool Drawing { get; set; }

		public bool HaveFreezeRequest { get; set; }

		public bool InvalidatePending { get; set; }

		/// <summary>
		/// Set while a change makes its own undo step, so that no property undo starts inside it.
		/// </summary>
		public bool CydaRoFlag { get; set; }

		public bool CanTrack
		{
			get { return Drawing && Visible; }
		}

		public DataLinkManager DataLinkManager
		{
			get { return m_dataTools.DataLinkManager; }
			set { m_dataTools.DataLinkManager = value; }
		}

		public IDataLink BaseDataLink
		{
			get { return m_baseDataLink; }
			set
			{
				m_baseDataLink = value;
				m_dataTools.DataLink = value;
			}
		}

		public bool IsObjectReferenced(INamedObject o, bool bActiveOnly)
		{
			return (m_cell != null) && (o != null) && m_cell.IsObjectUsed(o, bActiveOnly);
		}

		public void RefreshCanvas(ChartCanvas canvas)
		{
			if (!InvalidatePending)
			{
				InvalidatePending = true;
				canvas.InvalidateCanvas(false);
			}
		}

		public void PrepareFullPaint()
		{
			m_canvas.DestroyDrawingObjects();
		}

		public override IUndo StartPropertyUndo(object o, string sMenuText)
		{
			return CydaRoFlag ? null : base.StartPropertyUndo(o, sMenuText);
		}

		public void OnCanvasMouseClick(MouseEventArgs e)
		{
			if (m_cell == null)
				return;
			m_cell.Activate();
			m_cell.ActivateCell();
			m_cell.OnMouseClick(e);
			if (e.Button == MouseButtons.Right)
				m_cell.ShowCellContextMenu(m_canvas.PointToScreen(e.Location));
		}

		public void OnCanvasDoubleClick(MouseEventArgs e)
		{
			if (m_cell != null)
			{
				m_cell.OnMouseDoubleClick(e);
				m_cell.EditCell();
			}
		}

		public void OnCanvasMouseEnter(EventArgs e)
		{
			if (m_cell != null)
				m_cell.OnMouseEnter(e);
		}

		public void OnCanvasMouseLeave(EventArgs e)
		{
			if (m_cell != null)
				m_cell.OnMouseLeave(e);
		}

		#endregion

		#region IScrollContainer

		public Size CustomScrollArea
		{
			get { return m_host.CustomScrollArea; }
			set { m_host.CustomScrollArea = value; }
		}

		public HScrollBar HScrollBar
		{
			get { return m_host.HScrollBar; }
		}

		public VScrollBar VScrollBar
		{
			get { return m_host.VScrollBar; }
		}

		public bool UpdateScrollBars()
		{
			return m_host.UpdateScrollBars();
		}

		#endregion
	}
}
