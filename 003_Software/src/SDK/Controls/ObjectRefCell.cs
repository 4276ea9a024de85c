using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	public class ObjectRefCell : ComboBoxCell
	{
		/// <summary>
		/// Static, so one hot spot is shared by every ObjectRefCell instead of being kept per cell.
		/// </summary>
		private static hotSpot m_hotSpot;

		public ObjectRefCell()
		{
		}

		public ObjectRefCell(CellStyle style) : base(style)
		{
		}
	
		/// <summary>
		/// Called when the cell should draw its contents
		/// </summary>
		/// <param name="cellDraw">This is useful when drawing this cell and
		/// all of the default rendering information can be obtained from it.</param>
		public override void Draw(CellDraw cellDraw)
		{
			// First make sure this cell is actually in the clip bounds
			// before going through the hoops of drawing it...
			ObjectRefCellData data = this.ObjectRefData;

			// Make sure the cell's bounds are in sync with what we know
			data.Bounds = cellDraw.CellBounds;

			// RectFromHotSpot reads data.Bounds, so the bounds must be updated above before any
			// spot is measured.
			Rectangle rcCell = data.Bounds;
			if (rcCell.IntersectsWith(cellDraw.ClipBounds))
			{
				Graphics graphics = cellDraw.Graphics;
				Font font = this.Font;
				bool bFocused = cellDraw.Focused;
				bool bDisabled = !cellDraw.Enabled;
				// A focused cell with no hot spot shows Display as hot so the focus cue has
				// somewhere to appear.
				if (bFocused && m_hotSpot == hotSpot.None)
				{
					m_hotSpot = hotSpot.Display;
				}

				bool bHot;
				Rectangle rect;

				// Draw the display text and focus rectangle
				Rectangle rcText = RectFromHotSpot(hotSpot.Display);
				// Everything right of the text belongs to the buttons: drop, object and edit, each
				// present or not.
				Rectangle rcButtons = new Rectangle(
					rcText.Right, rcCell.Top,
					rcCell.Right - rcText.Right, rcCell.Height);

				if (rcText.IntersectsWith(cellDraw.ClipBounds))
				{
					// Fill the space between the text and the drop button
					int nBorder = SystemInformation.BorderSize.Width;

					// The separator sits one border width inside the text area, and the text is
					// narrowed so it cannot paint over it.
					Canvas.DrawLine(graphics, cellDraw.ActiveBackColor,
						rcText.Right - nBorder, rcText.Top,
						rcText.Right - nBorder, rcText.Bottom);

					rcText.Width -= nBorder;

					bHot = (m_hotSpot == hotSpot.Display);
					// Display is highlighted only while the cell has focus and Display is the hot
					// spot.
					LegendCellData.Draw(graphics,
						data.LinkColor, data.DisplayText, rcText,
						Font, this.StringFormat, 
						cellDraw.ActiveTextBrush, cellDraw.ActiveBackBrush,
						!bDisabled, bHot && bFocused,
						SingleLine);
				}

				if (rcButtons.IntersectsWith(cellDraw.ClipBounds))
				{
					// Draw the buttons
					bool bPressed = Cell.Pressed && (Cell._dropData == this.Data);

					// Draw the drop button
					if (!NoLinks)
					{
						rect = RectFromHotSpot(hotSpot.Drop);
						// Drawn pressed only while the shared drop state belongs to this cell's
						// data.
						Canvas.DrawDropDownButton(graphics,
							rect,
							bPressed, bDisabled || !SpotEnabled(hotSpot.Drop));
					}

					// Draw the edit button
					if (!NoEditButton)
					{
						rect = RectFromHotSpot(hotSpot.Edit); 
						bHot = (m_hotSpot == hotSpot.Edit);
						Canvas.DrawButton(graphics,
							PSSDK.Condensed,
							font, StringAlignment.Center,
							rect,
							bDisabled || !SpotEnabled(hotSpot.Edit),
							bHot && bFocused, bHot && bPressed);
					}

					// Draw the bitmap button
					rect = RectFromHotSpot(hotSpot.Object); 
					// The object button is always drawn, whatever NoLinks and NoEditButton say.
					bHot = (m_hotSpot == hotSpot.Object);
					Canvas.DrawButton(graphics,
						this.ObjectBitmap,
						rect,
						bDisabled || !SpotEnabled(hotSpot.Object),
						bHot && bFocused, bHot && bPressed);
				
					// Color the area above the bitmap button
					if (rcButtons.Top < rect.Top)
					{
						Rectangle rect2 = new Rectangle(
							rcButtons.Left, rcButtons.Top,
							rcButtons.Width, rect.Top - rcButtons.Top);
						Canvas.FillControlRectangle(graphics, rect2, bDisabled, false);
					}

					// Color the area below the bitmap button
					if (rcButtons.Bottom > rect.Bottom)
					{
						Rectangle rect2 = new Rectangle(
							rcButtons.Left, rect.Bottom,
							rcButtons.Width, rcButtons.Bottom - rect.Bottom);
						Canvas.FillControlRectangle(graphics, rect2, bDisabled, false);
					}
				}
			}
		}
		
		/// <summary>
		/// Called when a combobox item is being drawn
		/// </summary>
		public override void DrawItem(CellDraw cellDraw)
		{
			// Not used
		}

		/// <summary>
		/// Spots run left to right as Display, Drop, Object, Edit. With a 16-wide bitmap, a 17-wide
		/// drop and a 200-wide cell at 0: Display 0-135, Drop 135-152, Object 152-176, Edit
		/// 176-200. Hidden Drop or Edit spots come back empty.
		/// </summary>
		private Rectangle RectFromHotSpot(hotSpot spot)
		{
			ObjectRefCellData data = this.ObjectRefData;
			Rectangle rcCell = data.Bounds;
			Rectangle rcSpot = Rectangle.Empty;

			// N.B. If this is changed, make sure to change ButtonWidth
			Size sizeBit = this.ObjectBitmapSize;
			// The 8 pixel padding must match ButtonWidth, ButtonHeight and CreateDropDown.
			int nEditButtonSize = sizeBit.Width + 8;
			int nDropWidth = NoLinks ? 0 : this.DropSize.Width;
			int nEditWidth = NoEditButton ? 0 : nEditButtonSize;
			switch (spot)
			{
				case hotSpot.Display:
					// This is really just a measurement
					rcSpot.X = rcCell.Left;
					rcSpot.Y = rcCell.Top;
					// Display takes exactly the cell width less ButtonWidth.
					rcSpot.Width = rcCell.Width - (nDropWidth + nEditButtonSize + nEditWidth);
					rcSpot.Height = rcCell.Height;
					break;
				case hotSpot.Drop:
					// This is really just a measurement
					if (nDropWidth > 0)
					{
						rcSpot.X = rcCell.Right - (nDropWidth + nEditButtonSize + nEditWidth);
						rcSpot.Y = rcCell.Top;
						rcSpot.Width = nDropWidth;
						rcSpot.Height = rcCell.Height;
					}
					break;
				case hotSpot.Object:
					rcSpot.X = rcCell.Right - (nEditButtonSize + nEditWidth);
					rcSpot.Y = rcCell.Top;
					rcSpot.Width = nEditButtonSize;
					rcSpot.Height = rcCell.Height;
					break;
				case hotSpot.Edit:
					if (nEditWidth > 0)
					{
						rcSpot.X = rcCell.Right - nEditWidth;
						rcSpot.Y = rcCell.Top;
						rcSpot.Width = nEditWidth;
						rcSpot.Height = rcCell.Height;
					}
					break;
			}
			return rcSpot;
		}

		protected override Rectangle GetParseRect(Rectangle rcCell)
		{
			return RectFromHotSpot(hotSpot.Display);
		}

		private void InvalidateSpotRect(hotSpot spot)
		{
			Rectangle rect = RectFromHotSpot(spot);
			// Hidden spots are empty and need no repaint.
			if (!rect.IsEmpty)
			{
				Invalidate(rect, false);
			}
		}

		public override IDropDownControl CreateDropDown()
		{
			ObjectRefCellData data = this.ObjectRefData;
			IDataLink self = this.SelfLink;
			DataLinkManager links = (self != null) ? self.DataLinkManager : null;

			// Let the editor know what the current link manager is
			data.LinkManager = links;

			// Adjust the width, this is really lame!!!
			// All the columns & rows take the last display width into account and I don't want to change that
			// to do so would be stupid. So we'll make a room for the buttons and adjust the width to be smaller
			Size size = this.ObjectBitmapSize;
			int nButtonSize = size.Width + 8;
			// The shared drop rectangles shrink by two button widths, 48 pixels for a 16-wide
			// bitmap, to make room for the buttons.
			Cell._dropCellRect.Width -= nButtonSize*2;
			Cell._dropBounds.Width -= nButtonSize*2;

			// Create the drop down
			CydaRo.SDK.Internal.ObjectRefListBox lbox = new CydaRo.SDK.Internal.ObjectRefListBox(this, Cell._dropCellRect.Width, Cell._dropCellRect.Height);
			lbox.InitializeUpdate(false);

			// Free text without a link stays selectable as the first item.
			if (!string.IsNullOrEmpty(data.DisplayText) && data.DataLink == null)
			{
				// Add the current text
				lbox.AppendItem(data.DisplayText);
			}

			if (!NoLinks)
			{
				// Add the default link
				lbox.AppendItem(CydaRo.SDK.Links.DataLink.Default);

				// Add the other link names avoiding circular references
				if (!DefaultLinkOnly && links != null)
				{
					IDataLink link = null;
					LinkResolution resolution = data.LinkResolution;
					int nLinks = links.Count;
					for (int nLink = 0; nLink < nLinks; nLink++)
					{
						link = links[nLink];
						if (!link.IsLinkedTo(resolution, self))
						{
							lbox.AppendItem(link);
						}
					}
				}
			}

			return lbox;
		}

		public override void EndEdit(bool bCommit)
		{
			if (this.Editing)
			{
				// Commit any changes
				ObjectRefCellData data = this.ObjectRefData;
				if (bCommit && IsModified)
				{
					// Committing typed text replaces any link, so the text rules from then on.
					data.DataLink = null;
				}
			}
			base.EndEdit(bCommit);
		}

		// N.B. The purpose of this method is to give a more contiguous look to the active area
		protected override Rectangle GetDropListRect(Rectangle rcCell)
		{
			return RectFromHotSpot(hotSpot.Drop);
		}	
	
		protected override bool OnLaunchDropDown()
		{
			ObjectRefCellData data = this.ObjectRefData;
			ComboBoxEditor editor = new ComboBoxEditor(this);
			DataLinkItem selection = editor.EditValue(this.Parent as IServiceProvider, data) as DataLinkItem;
			// Nothing is changed or reported when the same link is picked again; true means the
			// link changed.
			if (selection != null && data.DataLink != selection.DataLink)
			{
				// Set the value, to select the object
				data.DataLink = selection.DataLink;

				// Notify the grid of the change
				Changed();
				return true;
			}
			return false;
		}
	
		private hotSpot HotAreaFromPoint(out Rectangle rect, Point pt)
		{
			ObjectRefCellData data = this.ObjectRefData;
			if (data.Bounds.Contains(pt))
			{
				// Check each of the labels.
				hotSpot spot;
				// Steps through the enum one value at a time, so the values from Display to Edit
				// must be consecutive.
				for (int i = (int)hotSpot.Display; i <= (int)hotSpot.Edit; i++)
				{
					spot = (hotSpot)i;
					rect = RectFromHotSpot(spot);
					if (rect.Contains(pt))
					{
						// A point over a disabled spot yields None rather than trying the later
						// spots.
						if (!SpotEnabled(spot))
						{
							break;
						}
						return spot;
					}
				}
			}
			rect = Rectangle.Empty;
			return hotSpot.None;
		}

		private bool SpotEnabled(hotSpot spot)
		{
			bool ret = false;
			ObjectRefCellData data = this.ObjectRefData;
			if (data != null)
			{
				// Without data nothing is enabled; otherwise Display and Object need only an
				// enabled, writable cell, and None is never enabled.
				ret = (Enabled && !ReadOnly);
				if (ret)
				{
					switch (spot)
					{
						case hotSpot.Display:
						case hotSpot.Object:
							break;
						case hotSpot.Drop:
							ret = !NoLinks;
							break;
						case hotSpot.Edit:
							ret = data.AllowEdit;
							break;
						default:
							ret = false;
							break;
					}
				}
			}
			return ret;
		}
		
		public override ObjectInstanceData CreateData()
		{
			return new ObjectRefCellData();
		}

		public override bool AllowDrop
		{
			get { return (!NoLinks && base.AllowDrop); }
		}

		public int ButtonHeight
		{
			get { return ObjectBitmapSize.Height + 8; }
		}

		public int ButtonWidth
		{
			get
			{
				// N.B. If this is changed, make sure to change RectFromHotSpot
				Size size = this.ObjectBitmapSize;
				int nEditButtonSize = size.Width + 8;
				int nDropWidth = NoLinks ? 0 : this.DropSize.Width;
				int nEditWidth = NoEditButton ? 0 : nEditButtonSize;
				return nDropWidth + nEditButtonSize + nEditWidth;
			}
		}

		public Bitmap ObjectBitmap
		{
			get 
			{
				ObjectRefCellData cell = this.ObjectRefData;
				return (cell != null) ? cell.ObjectBitmap : null;
			}
		}

		public Size ObjectBitmapSize
		{
			get
			{
				ObjectRefCellData cell = this.ObjectRefData;
				return (cell != null) ? cell.ObjectBitmapSize : new Size(0, 0);
			}
		}

		public ObjectRefCellData ObjectRefData
		{
			get 
			{
				return this.Data as ObjectRefCellData;
			}
		}

		public override int GetMinHeight(Graphics graphics, IDisplayInfo info, int nWidth)
		{
			ObjectRefCellData data = this.ObjectRefData;
			int nBorderSize = SystemInformation.BorderSize.Width;

			// N.B. If this changes, be sure to change ButtonWidth...
			int nButtonWidth = this.ButtonWidth;
			// The text gets what is left after the buttons, the border and 4 pixels of padding.
			nWidth -= nButtonWidth + nBorderSize + 4;
			Size size = Canvas.MeasureText(graphics, data.DisplayText, Font,
				SingleLine ? int.MaxValue : nWidth, this.StringFormat);
			int nButtonHeight = this.ButtonHeight;
			int nHeight = size.Height + 4;

			// Don't compress smaller than the button height
			if (nHeight < nButtonHeight)
			{
				// With a 16-high bitmap no row is shorter than 24 pixels.
				nHeight = nButtonHeight;
			}

			return nHeight;
		}

		public override int GetMinWidth(Graphics graphics, IDisplayInfo info)
		{
			ObjectRefCellData data = this.ObjectRefData;
			// To generate a width we need to be tricky...
			int nBorderSize = SystemInformation.BorderSize.Width;

			// N.B. If this changes, be sure to change ButtonWidth...
			int nButtonWidth = this.ButtonWidth;

			// Leaves 10 pixels for text besides the buttons, border and padding.
			int nWidth = 10 + nButtonWidth + nBorderSize + 4;
			return nWidth;
		}

		public override bool IsInputKey(Keys keyData)
		{
			// Requires no other special handling
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Space:
				case Keys.Return:
					// Claimed here so these keys reach OnKeyDown instead of moving between cells.
					return true;
			}
			return base.IsInputKey(keyData);
		}
	
		/// <summary>
		/// Moves toward Display on the left or Object on the right. If no enabled spot lies that
		/// way, it wraps from the opposite end back toward the current spot. If none is found, the
		/// hot spot stays put and false is returned.
		/// </summary>
		private bool ScrollHotSpot(bool bLeft)
		{
			bool ret = false;
			if (m_hotSpot != hotSpot.None)
			{
				hotSpot to;
				int nDir;
				if (bLeft)
				{
					nDir = -1;
					to = hotSpot.Display;
				}
				else
				{
					nDir = 1;
					to = hotSpot.Object;
				}

				hotSpot from = m_hotSpot;
				while (from != to)
				{
					// Relies on consecutive enum values between Display and Object.
					from = (hotSpot)((int)from + nDir);
					if (SpotEnabled(from))
					{
						ret = true;
						break;
					}
				}
				if (!ret)
				{
					// Start over...
					if (bLeft)
					{
						from = hotSpot.Object;
					}
					else
					{
						from = hotSpot.Display;
					}
					while (from != m_hotSpot)
					{
						if (SpotEnabled(from))
						{
							ret = true;
							break;
						}
						from = (hotSpot)((int)from + nDir);
					}
				}
				if (ret)
				{
					InvalidateSpotRect(m_hotSpot);
					m_hotSpot = from;
					InvalidateSpotRect(m_hotSpot);
					Control parent = ParentControl;
					// Repaints at once; ParentControl is non-null here because OnKeyDown checks it
					// before calling.
					parent.Update();
				}
			}
			return ret;
		}

		public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
		{
			Control ctrl = ParentControl;
			bool bProcessKey = (ctrl != null && !this.Editing && Enabled && !ReadOnly);
			if (bProcessKey)
			{
				ObjectRefCellData data = this.ObjectRefData;
				if (m_hotSpot == hotSpot.None)
				{
					m_hotSpot = hotSpot.Display;
				}
				bool bFocused = this.Focus;
				switch (e.KeyCode)
				{
					case Keys.Space:
						// Must have focus
						if (bFocused && OnHotKey(m_hotSpot, true))
						{
							e.Handled = true;
						}
						break;
					case Keys.Return:
						if (!bFocused)
						{
							// Return without focus always acts on Display, which opens the picker.
							m_hotSpot = hotSpot.Display;
						}
						if (OnHotKey(m_hotSpot, true))
						{
							e.Handled = true;
						}
						break;
					case Keys.Left:
						// Must have focus or this will happen for some of the arrow keys even if we aren't active
						if (bFocused && ScrollHotSpot(true))
						{
							e.Handled = true;
						}
						break;
					case Keys.Right:
						// Must have focus or this will happen for some of the arrow keys even if we aren't active
						if (bFocused && ScrollHotSpot(false))
						{
							e.Handled = true;
						}
						break;
				}
			}
			if (!e.Handled)
			{
				// Keys not handled here still reach the base cell.
				base.OnKeyDown(rcCell, e);
			}
		}

		public override void OnMouseDoubleClick(Rectangle rcCell, MouseEventArgs e)
		{
			Control parent = ParentControl;
			// Double click picks only when links are off and the object button is usable; any edit
			// is committed first.
			if (parent != null && e.Button == MouseButtons.Left && Enabled && NoLinks && SpotEnabled(hotSpot.Object))
			{
				// What if it's being edited?
				EndEdit(true);
				Rectangle unused;
				hotSpot spot = HotAreaFromPoint(out unused, e.Location);
				if (spot == hotSpot.Display)
				{
					Pick();
				}
			}
		}

		/// <summary>
		/// Process mouse down events
		/// </summary>
		public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
		{
			bool bHandled = false;
			Control parent = ParentControl;
			if (parent != null && e.Button == MouseButtons.Left && !this.Editing && Enabled && !ReadOnly)
			{
				// Capture is released first and taken back only for a button press below.
				parent.Capture = false;
				ObjectRefCellData data = this.ObjectRefData;

				// Switch the hot area
				hotSpot hotOld = m_hotSpot;
				Rectangle rect;
				hotSpot hotNew = HotAreaFromPoint(out rect, e.Location);
				if (SpotEnabled(hotNew))
				{
					m_hotSpot = hotNew;
				}
				else
				{
					m_hotSpot = hotSpot.None;
				}
				if (m_hotSpot != hotOld)
				{
					// Redraw the new & old areas
					InvalidateSpotRect(hotOld);
					InvalidateSpotRect(m_hotSpot);
					parent.Update();
				}

				// Only Object and Edit are pressed here and capture the mouse so the release comes
				// back to this cell; Display and Drop are left to the base cell.
				if (m_hotSpot != hotSpot.Display && m_hotSpot != hotSpot.Drop && m_hotSpot != hotSpot.None)
				{
					IsPressed(true, rect);

					parent.Capture = true;

					// We handled it...
					bHandled = true;
				}
			}

			if (!bHandled)
			{
				base.OnMouseDown(rcCell, e);
			}
		}

		public override void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
		{
			Control ctrl = ParentControl;
			if (ctrl != null && ctrl.Capture && !Editing && Enabled && m_hotSpot != hotSpot.None && m_hotSpot != hotSpot.Display)
			{
				// Check the hit area
				Rectangle rect;
				hotSpot hot = HotAreaFromPoint(out rect, e.Location);
				if (m_hotSpot == hot)
				{
					// While captured, the button shows pressed only when the pointer is over it.
					IsPressed(true, rect);
				}
				else if (m_hotSpot != hotSpot.None)
				{
					rect = RectFromHotSpot(m_hotSpot);
					IsPressed(false, rect);
				}
			}
			else
			{
				base.OnMouseMove(rcCell, e);
			}
		}

		public override void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
		{
			Control parent = ParentControl;
			if (parent != null && parent.Capture && e.Button == MouseButtons.Left && !Editing)
			{
				// Updates the pressed state for the release point first, so the action fires only
				// when the mouse is let go over the button.
				OnMouseMove(rcCell, e);

				// Free the parent
				parent.Capture = false;

				// Send the message
				if (Cell.Pressed)
				{
					Rectangle rect = RectFromHotSpot(m_hotSpot);
					IsPressed(false, rect);
					OnHotKey(m_hotSpot, false);
				}
			}
			else
			{
				base.OnMouseUp(rcCell, e);
			}
		}
		
		// A hot key indicates that an action has been done that requires action on our part...
		private bool OnHotKey(hotSpot spot, bool bKey)
		{
			if (SpotEnabled(spot))
			{
				if (bKey)
				{
					// Keyboard use flashes the Object or Edit button as pressed, since no mouse
					// press drew it.
					switch (spot)
					{
						case hotSpot.Object:
						case hotSpot.Edit:
							Rectangle rect = RectFromHotSpot(spot);
							base.DrawEditButton(true, rect);
							break;
					}
				}
				switch (spot)
				{
					case hotSpot.Display:
						// From the keyboard Display always opens the picker; from the mouse, only
						// when the text cannot be parsed.
						if (bKey || !AllowParse)
						{
							// Show the picker if not parsable
							Pick();
							return true;
						}
						break;
					case hotSpot.Edit:
						Edit();
						return true;
					case hotSpot.Object:
						Pick();
						return true;
				}
			}
			// False means no action ran, so the caller leaves the event unhandled.
			return false;
		}
	}
}
