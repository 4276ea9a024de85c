/*
 * Lays out a grid cell as a text or color area, followed on the right by an optional color drop
 * button and edit, copy and paste buttons. It routes painting, mouse and keyboard input to those
 * areas. Draw records the cell bounds in the PluginCellData, and PluginRect derives every area
 * from them, so hit tests and invalidation follow the last painted position. The static pluginArea
 * field marks the area that has focus or is being pressed. PluginEnabled decides which areas
 * accept input, and ClickPluginArea turns a click or key into Edit, Copy or Paste.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;

using CydaRo.SDK.Plugins;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Displays a plugin property as a color or as text, with edit, copy and paste buttons.
	/// </summary>
	public class PluginCell : ColorCell
	{
		public const CellStyle DefaultStyle = CellStyle.None;

		/// <summary>
		/// Static, so one current area is shared by every PluginCell; None means no area is
		/// current.
		/// </summary>
		private static PluginArea pluginArea;

		//
		// Ctors
		//
		public PluginCell()
			: base(PluginCell.DefaultStyle)
		{
			this.AllowTransparent = true;
		}

		public PluginCell(CellStyle style)
			: base(style)
		{
			this.AllowTransparent = true;
		}

		//
		// Public methods
		//

		public override void Draw(CellDraw cellDraw)
		{
			PluginCellData pcd = this.PluginData;
			// The bounds must be stored first because PluginRect, called below and by the mouse
			// handlers, reads them from the data.
			pcd.Bounds = cellDraw.CellBounds;
			Rectangle rcCell = pcd.Bounds;

			if (rcCell.IntersectsWith(cellDraw.ClipBounds))
			{
				Graphics g = cellDraw.Graphics;
				Font font = this.Font;
				bool focused = cellDraw.Focused;
				bool disabled = !cellDraw.Enabled;

				// Focus arriving with no current area selects the text area, so that it shows the
				// focus rectangle and receives Return and Space.
				if (focused && pluginArea == PluginArea.None)
				{
					// The cell itself has the focus
					pluginArea = PluginArea.Cell;
				}

				// Draw the main cell
				Rectangle rcAttr = this.PluginRect(PluginArea.Cell);

				// Everything to the right of the text area; it decides whether the buttons need
				// painting and which strips to fill above and below them.
				Rectangle rcButtons = new Rectangle(
					rcAttr.Right, rcCell.Top,
					rcCell.Right - rcAttr.Right,
					rcCell.Height);

				if (rcAttr.IntersectsWith(cellDraw.ClipBounds))
				{
					bool editing = this.Editing; // common flag
					if (this.HasOwnerDraw)
					{
						// Display custom drawing
						this.OnDrawCell(cellDraw, rcAttr);
					}
					else if (pcd.HasColor)
					{
						// Display color instead of text
						ColorListItem.Draw(g,
							ActiveColor, pcd.DisplayText, rcAttr,
							font, cellDraw.ActiveTextColor, cellDraw.ActiveBackColor,
							cellDraw.Enabled && this.Enabled, false);
					}
					else
					{
						bool selected = cellDraw.Selected;

						// While editing, the selection highlight is turned off for this paint and
						// restored at the end of the branch.
						if (selected)
						{
							if (editing)
								cellDraw.Selected = false;
						}

						// The last border-width column of the area is painted as a separator and
						// then removed from the text background.
						int bw = SystemInformation.BorderSize.Width;
						// Draw separator
						g.FillRectangle(cellDraw.ActiveBackBrush,
							rcAttr.Right - bw,
							rcAttr.Top,
							bw,
							rcAttr.Height);

						// Draw background
						rcAttr.Width -= bw;
						g.FillRectangle(cellDraw.ActiveBackBrush, rcAttr);

						// Display text
						//
						string sValue = pcd.DisplayText;
						if (!string.IsNullOrEmpty(sValue))
						{
							StringFormat format = Canvas.WrappingFormat;
							Rectangle rc = CalcParseRect(g, rcAttr, format);
							Canvas.DrawText(g, sValue, font, rc,
								format, cellDraw.ActiveTextBrush);
						}

						cellDraw.Selected = selected;
					}

					// draw focus
					if (focused && !editing)
					{
						if (pluginArea == PluginArea.Cell)
						{
							Canvas.DrawFocus(g, rcAttr);
						}
					}
				}

				if (rcButtons.IntersectsWith(cellDraw.ClipBounds))
				{
					Rectangle rcDraw;

					// Draw the drop button
					bool pressed = Cell.Pressed
						&& Cell._dropData == this.Data;

					// The pressed state above counts only when the shared _dropData refers to this
					// cell's data.
					if (pcd.AllowColor)
					{
						rcDraw = this.PluginRect(PluginArea.ColorButton);
						Canvas.DrawDropDownButton(g, rcDraw, pressed,
							disabled || !this.PluginEnabled(PluginArea.ColorButton));
					}

					bool active;

					// Three utility buttons

					rcDraw = this.PluginRect(PluginArea.EditButton);
					// Only the button that is the current area receives the focused and pressed
					// states; the others draw plain.
					active = pluginArea == PluginArea.EditButton;
					Canvas.DrawButton(g, PSSDK.Condensed,
						font, StringAlignment.Center, rcDraw,
						disabled || !this.PluginEnabled(PluginArea.EditButton),
						active ? focused : false,
						active ? pressed : false);

					rcDraw = this.PluginRect(PluginArea.CopyButton);
					active = pluginArea == PluginArea.CopyButton;
					Canvas.DrawButton(g, PSSDK.CopyBitmap, rcDraw,
						disabled || !this.PluginEnabled(PluginArea.CopyButton),
						active ? focused : false,
						active ? pressed : false);

					rcDraw = this.PluginRect(PluginArea.PasteButton);
					active = pluginArea == PluginArea.PasteButton;
					Canvas.DrawButton(g, PSSDK.PasteBitmap, rcDraw,
						disabled || !this.PluginEnabled(PluginArea.PasteButton),
						active ? focused : false,
						active ? pressed : false);

					// Fill in missing rectangles with ControlColor
					if (rcButtons.Top < rcDraw.Top)
					{
						// All buttons share one vertical position, so the paste button's rectangle
						// bounds the gaps: a 24-pixel row with 18-pixel buttons leaves 3 pixels
						// above and 3 below to fill.
						Rectangle rcFill = new Rectangle(
							rcButtons.Left,
							rcButtons.Top,
							rcButtons.Width,
							rcDraw.Top - rcButtons.Top);

						Canvas.FillControlRectangle(g, rcFill, disabled, false);
					}
					if (rcButtons.Bottom > rcDraw.Bottom)
					{
						Rectangle rcFill = new Rectangle(
							rcButtons.Left,
							rcDraw.Bottom,
							rcButtons.Width,
							rcButtons.Bottom - rcDraw.Bottom);

						Canvas.FillControlRectangle(g, rcFill, disabled, false);
					}
				}
			}
		}

		public override void DrawItem(CellDraw cellDraw)
		{
		}

		/// <summary>
		/// Called by Draw for the text area when HasOwnerDraw is true; rcPlugin is that area's
		/// rectangle.
		/// </summary>
		protected virtual void OnDrawCell(CellDraw cellDrawInfo, Rectangle rcPlugin)
		{
		}

		/// <summary>
		/// Splits the stored bounds from right to left into three button-width slots, an optional
		/// DropSize-wide color slot and the remaining text area, with the buttons centred
		/// vertically. For a 200-pixel cell at x 0, 16-pixel buttons and a 12-pixel drop width, the
		/// text area spans 0 to 140, color 140 to 152, edit starts at 152, copy at 168 and paste at
		/// 184. None yields Rectangle.Empty.
		/// </summary>
		private Rectangle PluginRect(PluginArea area)
		{
			PluginCellData pcd = this.PluginData;
			Rectangle rcCell = pcd.Bounds;
			Rectangle rcReturn = Rectangle.Empty;


			Size sButton = PSSDK.DefaultButtonSize;
			int bw = sButton.Width;
			int bh = sButton.Height;

			int wd = (pcd.AllowColor) ? DropSize.Width : 0;

			switch (area)
			{
				case PluginArea.Cell:
					rcReturn = new Rectangle(
						rcCell.Left, rcCell.Top,
						rcCell.Width - (wd + 3 * bw),
						rcCell.Height);
					break;
				case PluginArea.ColorButton:
					rcReturn = new Rectangle(
						rcCell.Right - (wd + 3 * bw),
						rcCell.Top + (rcCell.Height - bh) / 2,
						wd, bh);
					break;
				case PluginArea.EditButton:
					rcReturn = new Rectangle(
						rcCell.Right - 3 * bw,
						rcCell.Top + (rcCell.Height - bh) / 2,
						bw, bh);
					break;
				case PluginArea.CopyButton:
					rcReturn = new Rectangle(
						rcCell.Right - 2 * bw,
						rcCell.Top + (rcCell.Height - bh) / 2,
						bw, bh);
					break;
				case PluginArea.PasteButton:
					rcReturn = new Rectangle(
						rcCell.Right - bw,
						rcCell.Top + (rcCell.Height - bh) / 2,
						bw, bh);
					break;
			}

			return rcReturn;
		}

		/// <summary>
		/// The color drop-down anchors to the color button, while inline parsing uses only the text
		/// area.
		/// </summary>
		protected override Rectangle GetDropListRect(Rectangle cellBounds)
		{
			return this.PluginRect(PluginArea.ColorButton);
		}

		protected override Rectangle GetParseRect(Rectangle cellBounds)
		{
			return this.PluginRect(PluginArea.Cell);
		}

		// Changes in buttons

		private void InvalidateButton(PluginArea area)
		{
			Rectangle rect = this.PluginRect(area);
			if (!rect.IsEmpty)
				this.Invalidate(rect, false);
		}

		/// <summary>
		/// Walks the areas from Cell to PasteButton by integer value, so those enum values must
		/// stay consecutive. The first area containing pt wins, and a disabled hit returns None
		/// with an empty rect instead of trying later areas.
		/// </summary>
		private PluginArea TestMouse(out Rectangle rect, Point pt)
		{
			// always assume value cell
			PluginCellData pcd = this.PluginData;

			if (pcd.Bounds.Contains(pt))
			{
				int nArea = (int)PluginArea.Cell;
				for (; nArea <= (int)PluginArea.PasteButton; nArea++)
				{
					PluginArea area = (PluginArea)nArea;

					rect = this.PluginRect(area);
					if (rect.Contains(pt))
					{
						if (this.PluginEnabled(area))
						{
							return area;
						}
						else
						{
							break;
						}
					}
				}
			}

			rect = Rectangle.Empty;

			return PluginArea.None;
		}

		private bool PluginEnabled(PluginArea area)
		{
			bool bEnabled;

			PluginCellData pcd = this.PluginData;
			// Missing data or a disabled cell disables every area. Otherwise read-only disables
			// all areas but copy, and the color and paste areas also need their Allow flags.
			if (pcd != null && (bEnabled = this.Enabled))
			{
				switch (area)
				{
					case PluginArea.ColorButton:
						bEnabled = pcd.AllowColor
							&& !this.ReadOnly;
						break;
					case PluginArea.CopyButton:
						bEnabled = pcd.AllowCopy;
						break;
					case PluginArea.EditButton:
						bEnabled = !this.ReadOnly;
						break;
					case PluginArea.PasteButton:
						bEnabled = pcd.AllowPaste
							&& !this.ReadOnly;
						break;
					case PluginArea.Cell:
						bEnabled = !this.ReadOnly;
						break;
					default:
						bEnabled = false;
						break;
				}
			}
			else
				bEnabled = false;

			return bEnabled;
		}

		//
		// Base class overrides
		//

		public override ObjectInstanceData CreateData()
		{
			return new PluginCellData();
		}

		public bool AllowColor
		{
			get
			{
				PluginCellData pcd = this.PluginData;
				return pcd.AllowColor;
			}
			set
			{
				PluginCellData pcd = this.PluginData;
				if (pcd.AllowColor != value)
				{
					pcd.AllowColor = value;
					// A new or removed color slot moves every area, so the whole cell repaints;
					// nothing repaints before the first Draw has stored the bounds.
					if (pcd.Bounds != Rectangle.Empty)
						this.Invalidate(true);
				}
			}
		}

		public override bool AllowCopy
		{
			get
			{
				PluginCellData pcd = this.PluginData;
				return pcd.AllowCopy;
			}
			set
			{
				PluginCellData pcd = this.PluginData;
				if (pcd.AllowCopy != value)
				{
					pcd.AllowCopy = value;
					// Copy and paste flags only change one button's look, so only that rectangle
					// is invalidated.
					if (pcd.Bounds != Rectangle.Empty)
						this.InvalidateButton(PluginArea.CopyButton);
				}
			}
		}

		public override bool AllowDrop
		{
			get
			{
				return this.AllowColor && base.AllowDrop;
			}
		}

		public override bool AllowPaste
		{
			get
			{
				PluginCellData pcd = this.PluginData;
				return pcd.AllowPaste;
			}
			set
			{
				PluginCellData pcd = this.PluginData;
				if (pcd.AllowPaste != value)
				{
					pcd.AllowPaste = value;
					if (pcd.Bounds != Rectangle.Empty)
						this.InvalidateButton(PluginArea.PasteButton);
				}
			}
		}

		protected virtual bool HasOwnerDraw
		{
			get
			{
				return false;
			}
		}

		public PluginCellData PluginData
		{
			get
			{
				// CreateData supplies this type, and most members here rely on it being present.
				return this.Data as PluginCellData;
			}
		}

		public override IDropDownControl CreateDropDown()
		{
			Size sButton = PSSDK.DefaultButtonSize;
			int nButtons = this.NoEditButton ? 2 : 3;
			int bw = sButton.Width;
			int bh = sButton.Height;

			// Narrows the shared drop-down bounds and cell rectangle by the utility buttons before
			// the base builds the drop-down; three 16-pixel buttons take 48 pixels off each width.
			Cell._dropBounds.Width -= bw * nButtons;
			Cell._dropCellRect.Width -= bw * nButtons;

			return base.CreateDropDown();
		}

		public override int GetMinHeight(Graphics graphics,
			IDisplayInfo displayInfo, int nWidth)
		{
			PluginCellData pcd = this.PluginData;

			Size sButton = PSSDK.DefaultButtonSize;
			int bw = sButton.Width;
			int bh = sButton.Height;

			int nBorder = SystemInformation.BorderSize.Width;
			int nButtons = this.NoEditButton ? 2 : 3;
			// The text gets the width left after the buttons, border, 4 pixels and color slot, and
			// the height is at least one button: text measured 12 high with 18-pixel buttons gives
			// max(16, 18) = 18.
			nWidth -= bw * nButtons + nBorder + 4;
			if (pcd.AllowColor)
				nWidth -= DropSize.Width;

			Size s = Canvas.MeasureText(graphics, pcd.DisplayText,
				this.Font, nWidth, this.StringFormat);

			int h = Math.Max(s.Height + 4, bh);

			return h;
		}

		public override int GetMinWidth(Graphics graphics,
			IDisplayInfo displayInfo)
		{
			PluginCellData pcd = this.PluginData;

			Size sButton = PSSDK.DefaultButtonSize;
			int bw = sButton.Width;

			int nBorder = SystemInformation.BorderSize.Width;
			int nButtons = this.NoEditButton ? 2 : 3;
			// 10 pixels plus the buttons, border and 4 pixels, plus the color slot when it is
			// shown; three 16-pixel buttons and a 1-pixel border give 63.
			int nWidth = 10 + bw * nButtons + nBorder + 4;
			if (pcd.AllowColor)
				nWidth += DropSize.Width;

			return nWidth;
		}

		protected override void LaunchDropDown(Rectangle cellBounds, Point mouse)
		{
			PluginCellData pcd = this.PluginData;
			if (pcd.AllowColor)
			{
				// The drop-down opens only when there is a color slot, and it is placed against
				// the full cell bounds.
				Cell._dropCellRect = pcd.Bounds;
				base.LaunchDropDown(cellBounds, mouse);
			}
		}

		public override bool IsInputKey(Keys keyData)
		{
			// Claiming these keys as input keys makes WinForms deliver them to OnKeyDown instead
			// of using them for dialog navigation.
			switch (keyData)
			{
				case Keys.Return:
				case Keys.Space:
				case Keys.Left:
				case Keys.Right:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Moves the current area to the nearest enabled area toward Cell (up) or PasteButton
		/// (down). If none exists on that side, it wraps to the far end and scans back toward the
		/// current area. From CopyButton moving down with PasteButton disabled, the first loop
		/// stops at PasteButton, then the wrap checks Cell and moves there. Returns false when no
		/// other area is enabled.
		/// </summary>
		private bool ClickButton(bool up)
		{
			bool bMoved = false;

			if (pluginArea != PluginArea.None)
			{
				int nMove;
				PluginArea stop;
				if (up)
				{
					nMove = -1;
					stop = PluginArea.Cell;
				}
				else
				{
					nMove = 1;
					stop = PluginArea.PasteButton;
				}

				PluginArea area = pluginArea;
				for (; area != stop; )
				{
					area = (PluginArea)((int)area + nMove);
					if (this.PluginEnabled(area))
					{
						bMoved = true;
						break;
					}
				}

				if (!bMoved)
				{
					// wrap ends
					if (up)
						area = PluginArea.PasteButton;
					else
						area = PluginArea.Cell;

					while (area != pluginArea)
					{
						if (this.PluginEnabled(area))
						{
							bMoved = true;
							break;
						}
						area = (PluginArea)((int)area + nMove);
					}
				}

				if (bMoved)
				{
					this.InvalidateButton(pluginArea);
					pluginArea = area;
					this.InvalidateButton(pluginArea);

					Control control = this.ParentControl;
					control.Update();
				}
			}

			return bMoved;
		}

		public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
		{
			Control parent = this.ParentControl;
			if (parent != null && !this.Editing
				&& this.Enabled && !this.ReadOnly)
			{
				PluginCellData pcd = this.PluginData;

				if (pluginArea == PluginArea.None)
					pluginArea = PluginArea.Cell; // start

				// Return clicks the current area, or the text area when the cell lacks focus.
				// Space clicks and Left/Right move between areas only when the cell is focused. Up
				// and any unhandled key go to the base handler.
				bool f = this.Focus;
				switch (e.KeyCode)
				{
					case Keys.Up:
						break;
					case Keys.Return:
						if (!f)
							pluginArea = PluginArea.Cell;
						if (this.ClickPluginArea(pluginArea, true))
							e.Handled = true;
						break;
					case Keys.Space:
						if (f && this.ClickPluginArea(pluginArea, true))
							e.Handled = true;
						break;
					case Keys.Left:
						if (f && this.ClickButton(true))
							e.Handled = true;
						break;
					case Keys.Right:
						if (f && this.ClickButton(false))
							e.Handled = true;
						break;
				}
			}

			if (!e.Handled)
				base.OnKeyDown(rcCell, e);
		}

		public override void OnMouseDoubleClick(
			Rectangle rcCell, MouseEventArgs e)
		{
			Control parent = this.ParentControl;
			if (parent != null
				&& e.Button == MouseButtons.Left
				&& this.Enabled
				&& this.PluginEnabled(PluginArea.EditButton))
			{
				// Closes any open editor before hit testing; only a double-click on the text area
				// starts editing, and only when the edit button would be enabled.
				this.EndEdit(true); // clear open editor
				Rectangle rect;
				PluginArea area = this.TestMouse(out rect, e.Location);
				if (area == PluginArea.Cell)
				{
					this.Edit(); // edit cell data
				}
			}
		}

		public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
		{
			bool bOwnMouse = false;

			Control parent = this.ParentControl;
			if (parent != null && e.Button == MouseButtons.Left
				&& !this.Editing
				&& this.Enabled && !this.ReadOnly)
			{
				// Capture is released first and is taken back only for a utility-button press.
				parent.Capture = false;

				PluginCellData pcd = this.PluginData;

				PluginArea oldArea = pluginArea;

				Rectangle rect;
				PluginArea area = this.TestMouse(out rect, e.Location);
				if (this.PluginEnabled(area))
					pluginArea = area;
				else
					pluginArea = PluginArea.None;

				if (pluginArea != oldArea)
				{
					this.InvalidateButton(oldArea);
					this.InvalidateButton(pluginArea);
					parent.Update();
				}

				// Edit, copy and paste presses keep the mouse here and skip the base handler;
				// clicks on the text area or the color button fall through to it.
				if (pluginArea != PluginArea.Cell /* already selected */
					&& pluginArea != PluginArea.ColorButton
					&& pluginArea != PluginArea.None)
				{
					// Press button
					this.IsPressed(true, rect);
					parent.Capture = true;
					bOwnMouse = true;
				}
			}

			if (!bOwnMouse)
				base.OnMouseDown(rcCell, e);
		}

		public override void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
		{
			Control parent = this.ParentControl;
			if (parent != null && parent.Capture
				&& !this.Editing
				&& pluginArea != PluginArea.None
				&& pluginArea != PluginArea.Cell)
			{
				// A utility button is pressed
				Rectangle rect = Rectangle.Empty;

				// While the mouse is captured, the button looks pressed when the pointer is over
				// that same button and released when the pointer leaves it.
				PluginArea area = this.TestMouse(out rect, e.Location);
				if (pluginArea == area)
				{
					this.IsPressed(true, rect);
				}
				else if (pluginArea != PluginArea.None)
				{
					// moving outside the button rect restores the button
					rect = this.PluginRect(pluginArea);
					this.IsPressed(false, rect);
				}
			}
			else
				base.OnMouseMove(rcCell, e);
		}

		public override void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
		{
			Control parent = this.ParentControl;
			if (parent != null && parent.Capture
				&& e.Button == MouseButtons.Left
				&& !this.Editing)
			{
				// ensure final position is correct
				this.OnMouseMove(rcCell, e);

				parent.Capture = false;

				// The click fires only if Cell.Pressed is still set after the move update at the
				// release point, and it runs without the key-press animation.
				if (Cell.Pressed)
				{
					Rectangle rect = this.PluginRect(pluginArea);
					this.IsPressed(false, rect);
					this.ClickPluginArea(pluginArea, false);
				}
			}
			else
				base.OnMouseUp(rcCell, e);
		}

		/// <summary>
		/// Runs the action for an enabled area and reports whether one ran. With animate, used for
		/// keys, the utility button is first drawn pressed. The text area edits on a key press, or
		/// on a mouse release only when parsing is not allowed; the color button does nothing here.
		/// </summary>
		private bool ClickPluginArea(PluginArea area, bool animate)
		{
			if (this.PluginEnabled(area))
			{
				if (animate)
				{
					switch(area)
					{
						case PluginArea.EditButton:
						case PluginArea.CopyButton:
						case PluginArea.PasteButton:
							Rectangle rect = this.PluginRect(area);
							base.DrawEditButton(true, rect);
							break;
					}
				}

				switch (area)
				{
					case PluginArea.CopyButton:
						this.Copy();
						return true;
					case PluginArea.EditButton:
						this.Edit();
						return true;
					case PluginArea.PasteButton:
						this.Paste();
						return true;
					case PluginArea.Cell:
						if (animate || !this.AllowParse)
						{
							this.Edit();
							return true;
						}
						break;
				}
			}
			return false;
		}

		/// <summary>
		/// Asks the plugin manager whether the plugin at nIndex can be copied and whether a paste
		/// into that slot is possible. The answers go through AllowCopy and AllowPaste so the
		/// buttons repaint, and a null parent disables both.
		/// </summary>
		public void UpdateClipState(IPluginParent pluginParent, int nIndex)
		{
			IPluginManager pm = PSSDK.PluginManager;

			// Query clipboard state
			bool b, p;
			if (pluginParent != null)
			{
				Plugin plugin = pluginParent.GetPlugin(nIndex);

				b = pm.CanCopyPlugin(plugin);
				p = pm.CanPastePlugin(pluginParent, nIndex);
			}
			else
				b = p = false;

			this.AllowCopy = b;
			this.AllowPaste = p;
		}
	}
}
