using System;
using System.Drawing;
using System.Windows.Forms;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// Hosts the content control of a cell view with the scroll bars its scroll area needs.
	/// The horizontal position is passed on negated, as an auto-scroll position is.
	/// </summary>
	public class CellViewHost : UserControl
	{
		private readonly HScrollBar m_hScrollBar = new HScrollBar();
		private readonly VScrollBar m_vScrollBar = new VScrollBar();
		private Control m_content;
		private Size m_scrollArea = Size.Empty;

		public event ScrollEventHandler HScrollPositionChanged;
		public event ScrollEventHandler VScrollPositionChanged;

		public CellViewHost()
		{
			m_hScrollBar.Dock = DockStyle.Bottom;
			m_hScrollBar.Visible = false;
			m_hScrollBar.Scroll += delegate(object sender, ScrollEventArgs e)
			{
				if (HScrollPositionChanged != null)
					HScrollPositionChanged(this, new ScrollEventArgs(e.Type, -e.OldValue, -e.NewValue));
			};
			m_vScrollBar.Dock = DockStyle.Right;
			m_vScrollBar.Visible = false;
			m_vScrollBar.Scroll += delegate(object sender, ScrollEventArgs e)
			{
				if (VScrollPositionChanged != null)
					VScrollPositionChanged(this, e);
			};
			Controls.Add(m_vScrollBar);
			Controls.Add(m_hScrollBar);
		}

		public Control Content
		{
			get { return m_content; }
			set
			{
				if (m_content != null)
					Controls.Remove(m_content);
				m_content = value;
				if (m_content != null)
				{
					m_content.Dock = DockStyle.Fill;
					Controls.Add(m_content);
					m_content.BringToFront();
				}
			}
		}

		public Size CustomScrollArea
		{
			get { return m_scrollArea; }
			set { m_scrollArea = value; }
		}

		public HScrollBar HScrollBar
		{
			get { return m_hScrollBar; }
		}

		public VScrollBar VScrollBar
		{
			get { return m_vScrollBar; }
		}

		/// <summary>
		/// Shows the scroll bars the scroll area needs; returns <b>true</b> when one was shown or hidden.
		/// </summary>
		public bool UpdateScrollBars()
		{
			Size page = (m_content != null) ? m_content.ClientSize : ClientSize;
			bool bHScroll = m_scrollArea.Width > page.Width;
			bool bVScroll = m_scrollArea.Height > page.Height;
			bool bChanged = (bHScroll != m_hScrollBar.Visible) || (bVScroll != m_vScrollBar.Visible);
			SetScrollBar(m_hScrollBar, bHScroll, m_scrollArea.Width, page.Width);
			SetScrollBar(m_vScrollBar, bVScroll, m_scrollArea.Height, page.Height);
			return bChanged;
		}

		private static void SetScrollBar(ScrollBar scrollBar, bool bVisible, int nArea, int nPage)
		{
			scrollBar.Visible = bVisible;
			if (!bVisible)
				return;
			scrollBar.Minimum = 0;
			scrollBar.LargeChange = Math.Max(1, nPage);
			scrollBar.Maximum = Math.Max(0, nArea - 1);
			scrollBar.Value = Math.Min(scrollBar.Value, Math.Max(0, nArea - nPage));
		}
	}
}
