using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Drawing;
using ItemStyle = CydaRo.SDK.Plugins.TrackerItemStyle;
using GALNENIA.Cells.Basic.Tracker;

namespace Cells.Basic
{
	/// <summary>
	/// CellUserControl derived component for viewing TrackerCell.
	/// </summary>
	internal class TrackerView : CellUserControl, ITrackerOwner
	{
		#region Delegates
		private delegate bool CanScrollDelegate(ScrollType scrollType);
		private delegate void DoScrollDelegate(ScrollType scrollType);
		#endregion

		#region Fields
		private const string FormatCode = "1g";
		private TrackerCell m_cell;
		private TrackerDraw m_trackerDraw;
		private int m_nItemHeight;
		private int m_nLabelWidth;
		private int m_nValueWidth;
		private Tracker m_tracker;
		#endregion

		#region Intialization
		// Required designer variable
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// This constructor is provided soley for the sake of the VS Forms designer.
		/// Never construct a TrackerView by yourself.
		/// Instead, use TrackerCell.CreateView(), where TrackerCell
		/// is the cell on which your view will be based.
		/// </summary>
		public TrackerView()
		{
			// This call is required by the Windows.Forms Designer.
			this.SuspendLayout();
			InitializeComponent();
			this.ResumeLayout(true);
		}
		public TrackerView(TrackerCell cell)
		{
			// cell is the designer-component that describes *what* we are viewing
			Cell = cell; // this.Cell - initialize view
						 // 
						 // Required for Windows.Forms Class Composition Designer support
						 //
			this.SuspendLayout();
			InitializeComponent();
			// The font is set inside the suspended layout, and ResumeLayout(false) skips an
			// immediate layout pass.
			this.Font = PSSDK.GetFont(FontType.Label);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
		#endregion

		#region MethodsAndProperties
		private void BeginDraw(Graphics g)
		{
			try
			{
				InDraw = true;
				// Create our private draw object...
				m_trackerDraw = new TrackerDraw();
				m_trackerDraw.Graphics = g;
				m_trackerDraw.LabelBackColor = m_cell.LabelBackColor;
				m_trackerDraw.LabelTextColor = m_cell.LabelTextColor;
				m_trackerDraw.ValueBackColor = m_cell.ValueBackColor;
				m_trackerDraw.ValueTextColor = m_cell.ValueTextColor;
				m_trackerDraw.Font = this.Font;
			}
			catch (Exception ev)
			{
				// EndDraw clears InDraw and disposes the partly set up draw object, so a later
				// paint starts over with BeginDraw.
				EndDraw();
				throw ev;
			}
		}

		public override void EndDraw()
		{
			// Guarded by InDraw, so repeated calls do nothing.
			if (InDraw)
			{
				base.EndDraw();
				if (m_trackerDraw != null)
				{
					m_trackerDraw.Dispose();
					m_trackerDraw = null;
				}
				InDraw = false;
			}
		}
		/// <summary>
		/// Handles tracker OnPaint message.
		/// </summary>
		/// <param name="e">The PaintEventArgs.</param>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			if (Cell == null)
			{ return; }
			//
			Rectangle display = this.ClientRectangle;
			Rectangle paint = e.ClipRectangle;
			if (paint.IsEmpty)
			{ paint = display; }
			Rectangle clip = Rectangle.Intersect(display, paint);
			if (clip.IsEmpty)
			{ return; }

			#region Prepare for double-buffering:
			bool bPainted = false;
			Graphics gDest = e.Graphics;
			// use double-buffering to minimize jitter:
			Graphics gBack = PSSDK.StartOffscreenDraw(gDest, display);

			// Remember the current draw graphics so it can be restored:
			Graphics gOldDraw = (m_trackerDraw != null) ?
				m_trackerDraw.Graphics : null;
			#endregion

			try
			{
				// An open draw object is thrown away while editing, so BeginDraw below builds a
				// fresh one with the cell's current colors and font.
				if (InDraw == true && Editing == true)
				{
					EndDraw();
				}

				if (!InDraw)
				{
					BeginDraw(gBack);
				}
				else
				{
					// The open draw object is reused and pointed at the back buffer for this paint
					// only; the finally block restores its previous Graphics.
					m_trackerDraw.Graphics = gBack;
				}

				Rectangle displayrect = this.DisplayRectangle;
				m_trackerDraw.CellBounds = displayrect;
				m_trackerDraw.ClipBounds = clip;

				// Begin drawing the tracker:
				m_trackerDraw.IndentLevel = 0;
				m_trackerDraw.Top = displayrect.Top;

				int nClientWidth = this.ClientSize.Width;
				int nTotalWidth = m_nLabelWidth + m_nValueWidth;
				// With SizeToFit and the columns exactly filling the client width, the value
				// column is anchored to the right edge instead of following the label width.
				if (m_cell.SizeToFit && nTotalWidth == nClientWidth)
				{
					// User resized tracker exactly within ClientSize, 
					// so straddle middle of dividing line:
					// x..LLLLLLLLLLLLL.*.VVVVVVVVVVVVVVVVVVVV.x
					m_trackerDraw.ValueLeft = displayrect.Right - m_nValueWidth;
				}
				else
				{
					// User resized tracker is left-justified:
					//LLLLLLLLLLLLLL.VVVVVVVVVVVVVVVVVVVVVVVVV.
					m_trackerDraw.ValueLeft = displayrect.Left + m_nLabelWidth;
				}

				//----------------------------------------------
				// Paint any items that intersect the clipping rect
				TrackerItem item;
				IDisplayInfo displaylist;
				if (this.m_tracker != null &&
					this.m_tracker.Target != null &&
					this.m_tracker.RootItem != null)
				{
					displaylist = m_tracker.DisplayInfo;
					if (displaylist != null && displaylist.DataLink != null)
					{
						m_trackerDraw.DisplayInfo = displaylist;
						m_trackerDraw.Bar = m_tracker.Bar;
						m_trackerDraw.BarTime = m_tracker.BarTime;
						m_trackerDraw.DefaultHeight = m_nItemHeight;
						m_trackerDraw.DefaultValueWidth = m_nValueWidth;
						// Draw each item in tracker from Top to Bottom
						try
						{
							// Drawing starts at TopItem, while LayoutTracker measures from
							// RootItem. An exception from any item is swallowed so the background
							// fill and the buffer flip still run.
							for (item = m_tracker.TopItem; item != null; item = item.Next)
							{
								item.Draw(m_trackerDraw);
							}
						}
						catch
						{
						}
					}
				}

				// Fill any extra space below rows with background
				Rectangle fill;
				// Top starts at displayrect.Top, so if no rows were drawn the whole area below is
				// filled. The fill is split at ValueLeft into label and value backgrounds.
				if (m_trackerDraw.Top < clip.Bottom)
				{
					fill = displayrect;
					fill.Y = m_trackerDraw.Top;
					fill.Height = displayrect.Bottom - m_trackerDraw.Top;

					fill.Width = m_trackerDraw.ValueLeft - fill.X;
					gBack.FillRectangle(m_trackerDraw.LabelBackBrush, fill);

					fill.X = m_trackerDraw.ValueLeft;
					fill.Width = displayrect.Right - fill.X;
					gBack.FillRectangle(m_trackerDraw.ValueBackBrush, fill);
				}
				bPainted = true;
			}
			catch (Exception ev)
			{
				Canvas.DrawMessage(gBack, ev.Message, this.Font, display,
					m_cell.ValueTextColor, m_cell.ValueBackColor);
				// The error message now fills the back buffer, so this marks it as painted and the
				// plain fallback fill does not cover it.
				bPainted = true;
			}
			finally
			{
				if (m_trackerDraw != null)
				{
					// gBack is released by FinishOffscreenDraw, so the draw object must not keep
					// it. gOldDraw is null when BeginDraw created the object during this paint.
					m_trackerDraw.Graphics = gOldDraw; // re-establish...
				}
				// This is reached only when the error path itself failed; the buffer is still
				// filled so the flip never shows stale content.
				if (!bPainted)
				{
					Canvas.FillRectangle(gBack, m_cell.ValueBackColor, display);
				}

				// Flip the contents of the double-buffer, and release the buffer object:
				PSSDK.FinishOffscreenDraw(gDest, display, gBack);
			}

		}

		/// <summary>
		/// Handle OnPaintBackground message.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
		{
			// do nothing - let OnPaint clear the background to improve double-buffer speed
		}

		#region ---- Tracker properties ----
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Bar
		{
			get
			{
				return (m_tracker != null) ? m_tracker.Bar : 0;
			}
		}
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public DateTime BarTime
		{
			get
			{
				return (m_tracker != null) ? m_tracker.BarTime : DateTime.MinValue;
			}
		}

		/// <summary>
		/// Whether control can scroll in specified direction.
		/// </summary>
		public bool CanScroll(ScrollType scrollType)
		{
			// Both are checked because Cell reports m_cell, which is null for a non-TrackerCell.
			if (m_cell == null || Cell == null)
			{ return false; }
			return ScrollHelper.CanScroll(this, scrollType);
		}

		/// <summary>
		/// Scrolls control.
		/// </summary>
		public void DoScroll(ScrollType scrollType)
		{
			ScrollHelper.Scroll(this, scrollType);
		}

		public void SetBar(int nBar, DateTime timBar)
		{
			if (m_tracker != null)
			{
				// While drawing, only the new bar and time are pushed and a region is invalidated.
				// Unless HasItemStyle reports Numeric or Image, the label column is left out of
				// that region. Otherwise a full layout runs, and it invalidates on its own.
				if (InDraw)
				{
					m_trackerDraw.Bar = m_tracker.Bar;
					m_trackerDraw.BarTime = m_tracker.BarTime;
					Rectangle rectDisplay = this.DisplayRectangle;
					if (!HasItemStyle(ItemStyle.Numeric | ItemStyle.Image))
					{
						//LLLLLLLLLLLLLL.VVVVVVVVVVVVVVVVVVVVVVVVV.
						rectDisplay.X += m_nLabelWidth;
						rectDisplay.Width -= m_nLabelWidth;
					}
					rectDisplay.Intersect(this.ClientRectangle);
					if (!rectDisplay.IsEmpty)
					{
						Invalidate(rectDisplay);
					}
				}
				else
				{
					LayoutTracker();
				}
			}
		}

		/// <summary>
		/// The associated tracker, which supports dynamic-updates to the tracker component.
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Tracker Tracker
		{
			get
			{
				return m_tracker;
			}
			set
			{
				m_tracker = value;
				// A new tracker changes column widths and row heights, so layout is redone at
				// once.
				LayoutTracker();
			}
		}
		#endregion

		#region ---- CellUserControl overrides ----
		public override CellPlugin Cell
		{
			get
			{
				return m_cell;
			}
			set
			{
				// cell is the designer-component that describes *what* we are viewing
				m_cell = value as TrackerCell;
			}
		}

		public int ItemHeight
		{
			get
			{
				return m_nItemHeight;
			}
			set
			{
				m_nItemHeight = value;
			}
		}
		public int LabelWidth
		{
			get
			{
				return m_nLabelWidth;
			}
			set
			{
				m_nLabelWidth = value;
			}
		}

		public int ValueWidth
		{
			get
			{
				return m_nValueWidth;
			}
			set
			{
				m_nValueWidth = value;
			}
		}
		/// <summary>
		/// Determines when keystrokes should be processed here,
		/// or within panel and buttons and other child controls
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			return ScrollHelper.IsInputKey(keyData) || base.IsInputKey(keyData);
		}

		/// <summary>
		/// Called when the user presses a key while the control has focus.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			try
			{
				// See if ScrollHelper handled the key
				ScrollHelper.OnKeyDown(this, e);
				if (!e.Handled)
				{
					base.OnKeyDown(e);
				}
			}
			catch
			{
				// keystroke probably requested scrolling to a row
				// that is not in the dataset...
			}
		}

		#endregion
		#endregion

		#region Implementation
		/// <summary>
		/// Returns true if the specified ItemStyle is included in the tracker.
		/// </summary>
		public bool HasItemStyle(ItemStyle item)
		{
			return (m_tracker != null && m_tracker.HasItemStyle(item));
		}


		/// <summary>
		/// Handles OnLayout message.
		/// </summary>
		/// <param name="e">The LayoutEventArgs.</param>
		/// <remarks>
		/// This message is processed when the control is created or resized.
		/// </remarks>
		protected override void OnLayout(System.Windows.Forms.LayoutEventArgs e)
		{
			// Always call the base to ensure LayoutTracker always gets last crack...
			base.OnLayout(e);
			// The base layout runs first so this tracker layout sees the final client size.
			LayoutTracker();
		}

		/// <summary>
		/// Handles resizing the tracker
		/// </summary>
		private void LayoutTracker()
		{
			if (this.m_cell == null) { return; }
			Graphics gDisplay = null;
			Graphics gOldDraw = (m_trackerDraw != null) ? m_trackerDraw.Graphics : null;
			try
			{
				gDisplay = CreateGraphics();
				if (!InDraw)
				{
					BeginDraw(gDisplay);
				}
				else
				{
					m_trackerDraw.Graphics = gDisplay;
				}

				Size client = new Size(0, 0);
				// The previous widths are kept so they can be restored when nothing measurable is
				// found, and so a change can be detected below.
				int nLabelWidth = m_nLabelWidth;
				int nValueWidth = m_nValueWidth;
				// This default row height is used only when there is no linked display data to
				// measure.
				m_nItemHeight = 12;
				m_nLabelWidth = 0;
				m_nValueWidth = 0;
				// As we finalize LabelWidth and ValueWidth, the minimum 
				// display width will be established...
				IDisplayInfo displaylist;
				if (this.m_tracker != null &&
					this.m_tracker.Target != null &&
					this.m_tracker.RootItem != null)
				{
					displaylist = m_tracker.DisplayInfo;
					if (displaylist != null && displaylist.DataLink != null)
					{
						m_trackerDraw.DisplayInfo = displaylist;
						m_trackerDraw.Bar = m_tracker.Bar;
						m_trackerDraw.BarTime = m_tracker.BarTime;
						// Estimate minimum vertical scrolling for visible items:
						client.Height = client.Height;
						// Measure width of widest label, and height of all items:
						Size size = Canvas.MeasureText(gDisplay, "village", this.Font);
						m_nItemHeight = size.Height;
						m_trackerDraw.DefaultHeight = m_nItemHeight;
						//
						int i, nLabelWidth2, nValueWidth2;
						int nMaxLabelWidth = 0;
						int nMaxValueWidth = 0;
						// Every item from RootItem counts: the widest label and widest value set
						// the columns, and the summed heights give the vertical scroll extent.
						for (TrackerItem item = m_tracker.RootItem; item != null; item = item.Next)
						{
							nLabelWidth2 = item.GetLabelWidth(m_trackerDraw);
							if (nMaxLabelWidth < nLabelWidth2)
							{ nMaxLabelWidth = nLabelWidth2; }

							nValueWidth2 = item.GetValueWidth(m_trackerDraw);
							if (nMaxValueWidth < nValueWidth2)
							{ nMaxValueWidth = nValueWidth2; }

							i = item.GetHeight(m_trackerDraw);
							client.Height += i;
						}
						// Establish minimum display width
						//LLLLLLLLLLLLL.VVVVVVVVVVVVVVVVVVVVVVVVV.
						if (nMaxLabelWidth > 0)
						{ m_nLabelWidth = nMaxLabelWidth; }
						if (nMaxValueWidth > 0)
						{ m_nValueWidth = nMaxValueWidth; }
						client.Width = m_nLabelWidth + m_nValueWidth;
					}
					else
					{
						m_trackerDraw.DisplayInfo = null;
					}
				}

				// The previous widths come back only when both measured widths are zero. If only
				// one is positive, the other stays zero.
				if (m_nLabelWidth == 0 && m_nValueWidth == 0)
				{
					m_nLabelWidth = nLabelWidth;
					m_nValueWidth = nValueWidth;
					client.Width = m_nLabelWidth + m_nValueWidth;
				}
				int nClientWidth = this.ClientSize.Width;
				// SizeToFit shrinks only the label column so the total fits the client width. For
				// example, client 200 with label 120 and value 110 gives label 90. nLabelWidth is
				// updated too, so this shrink alone does not trigger the scroll below.
				if (m_cell.SizeToFit && client.Width > nClientWidth)
				{
					client.Width = nClientWidth;
					nLabelWidth = m_nLabelWidth = nClientWidth - m_nValueWidth;
				}

				// Keep current scrolling parameters using new minimum size
				ScrollHelper.UpdateAutoScroll(this, client);

				// Test if we need to recorrect tracker scroll position while SizeToFit...
				if (nLabelWidth != m_nLabelWidth || nValueWidth != m_nValueWidth)
				{
					// After a SizeToFit clamp, client.Width equals the client width, so this
					// scroll happens only for content that was not clamped.
					if (client.Width > nClientWidth)
					{
						// Bump tracker horizontal scrollbar out of the way...
						//LLLLLLLLLLLLL.VVVVVVVVVVVVVVVVVVVVVVVVV.
						ScrollHelper.Scroll(this, ScrollType.Left | ScrollType.End);
					}
				}
			}
			catch
			{
				// no problem - we'll correct layout on last call...
			}
			finally
			{
				// Runs only if CreateGraphics succeeded. InDraw stays set after BeginDraw here, so
				// the draw object outlives this call with its old Graphics put back.
				if (gDisplay != null)
				{
					if (m_trackerDraw != null)
					{ m_trackerDraw.Graphics = gOldDraw; }
					gDisplay.Dispose();
				}
				// Draw our very best layout intention now
				Invalidate();
			}
		}

		#endregion
	}
}
