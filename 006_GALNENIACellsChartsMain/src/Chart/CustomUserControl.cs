using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.SDK.Controls;

namespace GALNENIA.Cells.Charts.Chart
{
	/// <summary>
	/// A control whose content may be larger than itself: the scroll bars of its scroll container show the part drawn.
	/// </summary>
	public class CustomUserControl : UserControl
	{
		private IScrollContainer m_scrollContainer;
		private bool m_bAllowScroll = true;
		private bool m_bAllowLink = true;

		public CustomUserControl()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.Selectable, true);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), XmlIgnore]
		public IScrollContainer ScrollContainer
		{
			get { return m_scrollContainer; }
			set { m_scrollContainer = value; }
		}

		[DefaultValue(true)]
		public bool AllowScroll
		{
			get { return m_bAllowScroll; }
			set { m_bAllowScroll = value; }
		}

		/// <summary>
		/// Gets or sets whether a click makes the data link of this control the active one.
		/// </summary>
		[DefaultValue(true)]
		public bool AllowLink
		{
			get { return m_bAllowLink; }
			set { m_bAllowLink = value; }
		}

		public VScrollBar VScrollBar
		{
			get { return (m_scrollContainer != null) ? m_scrollContainer.VScrollBar : null; }
		}

		public virtual int MaxHeight
		{
			get { return 0; }
		}

		public virtual int MaxWidth
		{
			get { return 0; }
		}

		public int MaximumHScroll
		{
			get { return Math.Max(0, MaxWidth - ClientSize.Width); }
		}

		public virtual int GetHSmallChange(int nWidth)
		{
			return 1;
		}

		/// <summary>
		/// Called when the horizontal scroll position changed; returns <b>true</b> when handled.
		/// </summary>
		public virtual bool OnHScrollPositionChanged(ScrollEventArgs e)
		{
			return false;
		}

		public virtual bool OnVScrollPositionChanged(ScrollEventArgs e)
		{
			Invalidate();
			return true;
		}

		/// <summary>
		/// Gives the scroll container the size of the content; returns <b>true</b> when a scroll bar was shown or hidden.
		/// </summary>
		public bool UpdateScroll(bool bRedraw)
		{
			if (m_scrollContainer == null)
				return false;
			m_scrollContainer.CustomScrollArea = m_bAllowScroll ? new Size(MaxWidth, MaxHeight) : Size.Empty;
			bool bChanged = m_scrollContainer.UpdateScrollBars();
			if (bRedraw)
				Invalidate();
			return bChanged;
		}

		public void UpdateHScroll(bool bRedraw, int nPosition)
		{
			HScrollBar scrollBar = (m_scrollContainer != null) ? m_scrollContainer.HScrollBar : null;
			if (scrollBar == null || !scrollBar.Visible)
				return;
			scrollBar.SmallChange = Math.Max(1, GetHSmallChange(ClientSize.Width));
			scrollBar.Value = Math.Max(scrollBar.Minimum, Math.Min(nPosition, scrollBar.Maximum - scrollBar.LargeChange + 1));
			if (bRedraw)
				Invalidate();
		}
	}
}
