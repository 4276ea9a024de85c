/*
 * Combo cell for picking a time interval, laid out across its width as a text area, a drop-down
 * button and, unless NoLinks, a link button. All geometry (GetButtonBounds, HitTest, invalidation)
 * reads the bounds that Draw stores in IntervalCellData. The mouse and keyboard handlers move one
 * static focused-button value that every IntervalCell instance shares. Pressing the link button
 * runs DropDownLinks, which raises the static linkDropDown flag so that CreateDropDown lists data
 * links instead of interval presets. A choice from the list (OnLaunchDropDown) or from
 * UpdateInterval writes both the interval and its link into the cell data, while committing a
 * modified text edit clears the link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Plugins;
using A;
namespace CydaRo.SDK.Controls
{
	public class IntervalCell : ComboBoxCell
	{
		/// <summary>
		/// Set only for the duration of DropDownLinks; CreateDropDown reads it to choose between
		/// the link list and the preset intervals.
		/// </summary>
		private static bool linkDropDown;
		/// <summary>
		/// Static, so all interval cells share a single focused button; None means no button has
		/// focus yet.
		/// </summary>
		private static IntervalHandling focusedButton;
		/// <summary>
		/// Holds the most recently created drop-down list so that CreateDropDown's branches can add
		/// items to it.
		/// </summary>
		private static IntervalListBox dropDownList;
		public IntervalCell()
		{
		}
		public IntervalCell(CellStyle style): base(style)
		{
		}
		static IntervalCell()
		{
		}
		/// <summary>
		/// Draws the text area and then the button strip, and skips each part that lies outside the
		/// clip bounds.
		/// </summary>
		public override void Draw(CellDraw cellDraw)
		{
			IntervalCellData intervalCellData = this.IntervalData;
			// The bounds must be stored before any GetButtonBounds call, because every button
			// rectangle is derived from them.
			intervalCellData.Bounds = cellDraw.CellBounds;
			Rectangle rectangle0 = intervalCellData.Bounds;
			if (!rectangle0.IntersectsWith(cellDraw.ClipBounds))
			{
				return;
			}
			Graphics graphics = cellDraw.Graphics;
			Font font = this.Font;
			bool flag = cellDraw.Focused;
			bool flag1 = !cellDraw.Enabled;
			// A focused cell with no button focused defaults to the text area, so there is always
			// a place to draw the focus.
			if (flag && IntervalCell.focusedButton == IntervalHandling.None)
			{
				IntervalCell.focusedButton = IntervalHandling.Text;
			}
			bool flag2;
			Rectangle stringBounds = this.GetButtonBounds(IntervalHandling.Text);
			// The strip to the right of the text area that holds the drop-down and link buttons.
			Rectangle rectangle1 = new Rectangle(stringBounds.Right, rectangle0.Top, rectangle0.Right - stringBounds.Right, rectangle0.Height);
			if (stringBounds.IntersectsWith(cellDraw.ClipBounds))
			{
				int borderWidth = SystemInformation.BorderSize.Width;
				// A separator in the back colour is drawn on the text area's right edge, and the
				// text width is reduced by the border width so the text does not cover it.
				Canvas.DrawLine(graphics, cellDraw.ActiveBackColor, stringBounds.Right - borderWidth, stringBounds.Top, stringBounds.Right - borderWidth, stringBounds.Bottom);
				stringBounds.Width = stringBounds.Width - borderWidth;
				flag2 = IntervalCell.focusedButton == IntervalHandling.Text;
				// The text shows focus only when the cell is focused and Text is the focused
				// button.
				DataLinkItem.DrawItem(graphics, intervalCellData.LinkColor, intervalCellData.DisplayText, stringBounds, font, this.StringFormat, cellDraw.ActiveTextBrush, cellDraw.ActiveBackBrush, !flag1, !flag2 ? false : flag, this.SingleLine);
			}
			if (rectangle1.IntersectsWith(cellDraw.ClipBounds))
			{
				// The drop-down shows as pressed only while the shared pressed flag is set and the
				// shared drop data is this cell's own data object, compared by reference.
				bool pressed = Cell.Pressed && (object)Cell._dropData == (object)this.Data;
				Rectangle rectangle = this.GetButtonBounds(IntervalHandling.DropDown);
				Canvas.DrawDropDownButton(graphics, rectangle, pressed, flag1 || !this.IsButtonEnabled(IntervalHandling.DropDown));
				if (!this.NoLinks)
				{
					rectangle = this.GetButtonBounds(IntervalHandling.Link);
					flag2 = IntervalCell.focusedButton == IntervalHandling.Link;
					Canvas.DrawButton(graphics, PSSDK.LinkedToBitmap, rectangle, flag1 || !this.IsButtonEnabled(IntervalHandling.Link), !flag2 ? false : flag, !flag2 ? false : pressed);
				}
				// Fills any part of the strip above or below the last button drawn (the link
				// button, or the drop-down button when NoLinks) in control colour.
				if (rectangle1.Top < rectangle.Top)
				{
					Rectangle fillBounds = new Rectangle(rectangle1.Left, rectangle1.Top, rectangle1.Width, rectangle.Top - rectangle1.Top);
					Canvas.FillControlRectangle(graphics, fillBounds, flag1, false);
				}
				if (rectangle1.Bottom > rectangle.Bottom)
				{
					Rectangle fillBounds = new Rectangle(rectangle1.Left, rectangle.Bottom, rectangle1.Width, rectangle1.Bottom - rectangle.Bottom);
					Canvas.FillControlRectangle(graphics, fillBounds, flag1, false);
				}
			}
		}
		public override void DrawItem(CellDraw cellDraw)
		{
		}
		/// <summary>
		/// Splits the cell from the right. For example, with bounds 200 wide, DropSize.Width 17 and
		/// a link width of 24, Text covers the first 159 pixels, DropDown the next 17 and Link the
		/// last 24. Every part takes the full height. The result is Empty for None, and for Link
		/// when NoLinks makes the link width 0.
		/// </summary>
		private Rectangle GetButtonBounds(IntervalHandling s)
		{
			IntervalCellData ct = this.IntervalData;
			Rectangle rcBounds = ct.Bounds;
			Rectangle rectangle = Rectangle.Empty;
			int width;
			int width1;
			Size dropSize = this.DropSize;
			width = dropSize.Width;
			width1 = this.LinkedToButtonSize.Width;
			IntervalHandling handling = s;
			if (handling == IntervalHandling.Text)
			{
				rectangle = new Rectangle(rcBounds.Left, rcBounds.Top, rcBounds.Width - (width + width1), rcBounds.Height);
			}
			else if (handling == IntervalHandling.DropDown)
			{
				rectangle = new Rectangle(rcBounds.Right - (width + width1), rcBounds.Top, width, rcBounds.Height);
			}
			else if (handling == IntervalHandling.Link && width1 > 0)
			{
				rectangle = new Rectangle(rcBounds.Right - width1, rcBounds.Top, width1, rcBounds.Height);
			}
			return rectangle;
		}
		/// <summary>
		/// Only the text area is parsed; the passed rectangle is ignored.
		/// </summary>
		protected override Rectangle GetParseRect(Rectangle rainbow)
		{
			return this.GetButtonBounds(IntervalHandling.Text);
		}
		/// <summary>
		/// Insets the text 2 pixels on each side and centres it vertically. For example, a row 20
		/// high with text 14 high starts 3 pixels down. Single-line text is measured with unlimited
		/// width.
		/// </summary>
		protected Rectangle GetStringBounds(Graphics graphics, Font font, Rectangle rcItem)
		{
			IntervalCellData intervalCellData = this.IntervalData;
			int width = rcItem.Width - 4;
			Size size = Canvas.MeasureText(graphics, intervalCellData.DisplayText, this.Font, (this.SingleLine ? 0x7fffffff : width), this.StringFormat);
			return new Rectangle(rcItem.Left + 2, rcItem.Top + (rcItem.Height - size.Height) / 2, width, size.Height);
		}
		private void InvalidateButton(IntervalHandling nButton)
		{
			Rectangle rectangle = this.GetButtonBounds(nButton);
			// Buttons with no area, such as None or a hidden link button, cause no repaint.
			if (!rectangle.IsEmpty)
			{
				this.Invalidate(rectangle, false);
			}
		}
		/// <summary>
		/// Builds a fresh, unsorted list sized to the shared drop cell rectangle. Before that it
		/// stores the self link's manager (or null) in the cell data.
		/// </summary>
		public override IDropDownControl CreateDropDown()
		{
			IntervalCellData intervalCellData = this.IntervalData;
			IDataLink selfLink = this.SelfLink;
			DataLinkManager dataLinkManager = (selfLink != null ? selfLink.DataLinkManager : null);
			intervalCellData.LinkManager = dataLinkManager;
			IntervalListBox intervalListBox = new IntervalListBox(this, Cell._dropCellRect.Width, Cell._dropCellRect.Height);
			intervalListBox.SetSortable(false);
			IntervalCell.dropDownList = intervalListBox;
			// Link mode lists Default first, then Active unless DefaultLinkOnly, then every
			// managed link for which IsLinkedTo(Interval, selfLink) is false.
			if (IntervalCell.linkDropDown)
			{
				IntervalCell.dropDownList.Add(DataLink.Default);
				if (!this.DefaultLinkOnly)
				{
					IntervalCell.dropDownList.Add(DataLink.Active);
					if (dataLinkManager != null)
					{
						IDataLink item = null;
						int num = dataLinkManager.Count;
						int num1 = 0;
						while (num1 < num)
						{
							item = dataLinkManager[num1];
							if (item.IsLinkedTo(LinkResolution.Interval, selfLink))
							{
								num1++;
							}
							else
							{
								IntervalCell.dropDownList.Add(item);
								num1++;
							}
						}
					}
				}
			}
			else
			{
				// Preset mode offers 1, 5, 10, 15, 20, 30 and 60 minutes and one day, in that
				// order.
				IntervalCell.dropDownList.Add(new Interval(IntervalUnits.Minutes, (uint)1));
				IntervalCell.dropDownList.Add(new Interval(IntervalUnits.Minutes, (uint)5));
				IntervalCell.dropDownList.Add(new Interval(IntervalUnits.Minutes, (uint)10));
				IntervalCell.dropDownList.Add(new Interval(IntervalUnits.Minutes, (uint)15));
				IntervalCell.dropDownList.Add(new Interval(IntervalUnits.Minutes, (uint)20));
				IntervalCell.dropDownList.Add(new Interval(IntervalUnits.Minutes, (uint)30));
				IntervalCell.dropDownList.Add(new Interval(IntervalUnits.Minutes, (uint)60));
				IntervalCell.dropDownList.Add(new Interval(IntervalUnits.Days, (uint)1));
			}
			return intervalListBox;
		}
		public override void EndEdit(bool bCommit)
		{
			if (base.Editing)
			{
				IntervalCellData intervalCellData = this.IntervalData;
				// A committed, modified edit sets the interval directly, so the cell no longer
				// follows a data link.
				if (bCommit && this.IsModified)
				{
					intervalCellData.DataLink = null;
				}
			}
			base.EndEdit(bCommit);
		}
		protected override Rectangle GetDropListRect(Rectangle rainbow)
		{
			return this.GetButtonBounds(IntervalHandling.DropDown);
		}
		protected override bool OnLaunchDropDown()
		{
			IntervalCellData intervalCellData = this.IntervalData;
			ComboBoxEditor editor = new ComboBoxEditor(this);
			// A result that is not an IntervalRefItem, including a cancelled edit, counts as no
			// selection.
			IntervalRefItem value = editor.EditValue(this.Parent as IServiceProvider, intervalCellData) as IntervalRefItem;
			if (value == null)
			{
				return false;
			}
			// Selecting the current interval with the same link object (compared by reference)
			// changes nothing and raises no Changed.
			if (intervalCellData.Interval.CompareTo(value.Interval) == 0 && (object)intervalCellData.DataLink == (object)value.DataLink)
			{
				return false;
			}
			intervalCellData.Interval = value.Interval;
			intervalCellData.DataLink = value.DataLink;
			this.Changed();
			return true;
		}
		/// <summary>
		/// Returns the first button whose bounds contain the point, scanning Text, then DropDown,
		/// then Link, but only if that button is enabled. Otherwise it returns None with an empty
		/// rectangle.
		/// </summary>
		private IntervalHandling HitTest(out Rectangle outButton, Point ptTest)
		{
			IntervalCellData intervalCellData = this.IntervalData;
			if (intervalCellData.Bounds.Contains(ptTest))
			{
				IntervalHandling nButton = IntervalHandling.Text;
				while (nButton <= IntervalHandling.Link)
				{
					outButton = this.GetButtonBounds(nButton);
					if (outButton.Contains(ptTest))
					{
						if (this.IsButtonEnabled(nButton))
						{
							return nButton;
						}
						// A hit on a disabled button stops the scan, so buttons further right are
						// never tested.
						break;
					}
					else
					{
						nButton = nButton + 1;
					}
				}
			}
			outButton = Rectangle.Empty;
			return IntervalHandling.None;
		}
		/// <summary>
		/// Null data, a disabled cell or a read-only cell disables every button. Otherwise Text and
		/// DropDown are enabled, Link is enabled unless NoLinks, and any other value is not.
		/// </summary>
		private bool IsButtonEnabled(IntervalHandling e)
		{
			bool height;
			IntervalCellData intervalCellDatum = this.IntervalData;
			if (intervalCellDatum != null)
			{
				height = (!this.Enabled ? false : !this.ReadOnly);
				if (height)
				{
					switch (e)
					{
						case IntervalHandling.Text:
						{
							height = true;
							break;
						}
						case IntervalHandling.DropDown:
						{
							height = true;
							break;
						}
						case IntervalHandling.Link:
						{
							height = !this.NoLinks;
							break;
						}
						default:
						{
							height = false;
							break;
						}
					}
				}
			}
			else
			{
				height = false;
			}
			return height;
		}
		public override ObjectInstanceData CreateData()
		{
			return new IntervalCellData();
		}
		/// <summary>
		/// The taller of the two buttons sets the strip height.
		/// </summary>
		public int ButtonHeight
		{
			get
			{
				Size dropSize = this.DropSize;
				return Math.Max(dropSize.Height, this.LinkedToButtonSize.Height);
			}
		}
		/// <summary>
		/// With NoLinks the link size is Empty, so the width is DropSize.Width alone.
		/// </summary>
		public int ButtonWidth
		{
			get
			{
				int width;
				Size linkedToButtonSize = this.LinkedToButtonSize;
				width = linkedToButtonSize.Width;
				return this.DropSize.Width + width;
			}
		}
		public IntervalCellData IntervalData
		{
			get
			{
				return this.Data as IntervalCellData;
			}
		}
		public static Bitmap LinkedToBitmap
		{
			get
			{
				return PSSDK.LinkedToBitmap;
			}
		}
		/// <summary>
		/// The button is the bitmap plus 8 pixels in each direction. For example, a 16×16 bitmap
		/// gives 24×24.
		/// </summary>
		public Size LinkedToButtonSize
		{
			get
			{
				if (this.NoLinks)
				{
					return Size.Empty;
				}
				else
				{
					Size size = PSSDK.LinkedToBitmap.Size;
					size.Height += 8;
					size.Width += 8;
					return size;
				}
			}
		}
		/// <summary>
		/// Returns false and does nothing when both the interval and the link object already match.
		/// Otherwise it stores both, and broadcasts SetInterval and sets the global Modified flag
		/// only when NotifyChange is set.
		/// </summary>
		public bool UpdateInterval(Interval interval, IDataLink intervalLink)
		{
			IntervalCellData intervalCellData = this.IntervalData;
			if (intervalCellData.Interval.CompareTo(interval) == 0 && (object)intervalCellData.DataLink == (object)intervalLink)
			{
				return false;
			}
			intervalCellData.DataLink = intervalLink;
			intervalCellData.Interval = interval;
			if (this.NotifyChange)
			{
				PSSDK.BroadcastMessage(MessageCode.SetInterval, new IntervalMessageArgs(interval, intervalLink));
				PSSDK.Modified = true;
			}
			return true;
		}
		/// <summary>
		/// Text gets the width left after the buttons, the border and 4 pixels of padding, and the
		/// height is the text plus 4 but never less than the buttons. For example, text 13 high
		/// gives 17, which is raised to 24 if ButtonHeight is 24.
		/// </summary>
		public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
		{
			IntervalCellData intervalCellData = this.IntervalData;
			int item = SystemInformation.BorderSize.Width;
			int buttonWidth = this.ButtonWidth;
			nWidth -= buttonWidth + item + 4;
			Size size = Canvas.MeasureText(graphics, intervalCellData.DisplayText, this.Font, (this.SingleLine ? 0x7fffffff : nWidth), this.StringFormat);
			int buttonHeight = this.ButtonHeight + 0;
			int height = size.Height + 4;
			if (height < buttonHeight)
			{
				height = buttonHeight;
			}
			return height;
		}
		/// <summary>
		/// Leaves 10 pixels for text beside the buttons. For example, ButtonWidth 41 and border 1
		/// give 10 + 41 + 1 + 4 = 56.
		/// </summary>
		public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
		{
			int item = SystemInformation.BorderSize.Width;
			int buttonWidth = this.ButtonWidth;
			int graphic = 10 + buttonWidth + item + 4;
			return graphic;
		}
		/// <summary>
		/// These four keys are the ones OnKeyDown acts on, so they are claimed here; all other keys
		/// follow the base rule.
		/// </summary>
		public override bool IsInputKey(Keys keyData)
		{
			Keys keys = keyData;
			if (keys == Keys.Return || keys == Keys.Space || keys == Keys.Left || keys == Keys.Right)
			{
				return true;
			}
			return base.IsInputKey(keyData);
		}
		/// <summary>
		/// Left (up) steps the focus toward Text and Right toward Link, landing on the next enabled
		/// button. Returns false when no button has focus or no other enabled button exists.
		/// </summary>
		private bool MoveFocus(bool up)
		{
			bool flag = false;
			if (IntervalCell.focusedButton != IntervalHandling.None)
			{
				int num;
				IntervalHandling nButton;
				if (up)
				{
					num = -1;
					nButton = IntervalHandling.Text;
				}
				else
				{
					num = 1;
					nButton = IntervalHandling.Link;
				}
				IntervalHandling nCurButton = IntervalCell.focusedButton;
				while (nCurButton != nButton)
				{
					nCurButton = nCurButton + num;
					if (this.IsButtonEnabled(nCurButton))
					{
						flag = true;
						break;
					}
				}
				// If nothing is enabled before the end, the search wraps to the opposite end and
				// steps the same way back toward the current button. For example, with NoLinks,
				// Right from DropDown finds Link disabled and wraps to Text.
				if (!flag)
				{
					nCurButton = (up ? IntervalHandling.Link : IntervalHandling.Text);
					while (nCurButton != IntervalCell.focusedButton)
					{
						if (this.IsButtonEnabled(nCurButton))
						{
							flag = true;
							break;
						}
						nCurButton = nCurButton + num;
					}
				}
				if (flag)
				{
					// Both the old and the new button are repainted, and the parent is updated at
					// once so the focus visibly moves.
					this.InvalidateButton(IntervalCell.focusedButton);
					IntervalCell.focusedButton = nCurButton;
					this.InvalidateButton(IntervalCell.focusedButton);
					Control parentControl = base.ParentControl;
					parentControl.Update();
				}
			}
			return flag;
		}
		/// <summary>
		/// Handles keys only for an enabled, writable cell that is not being edited; anything not
		/// handled goes to the base.
		/// </summary>
		public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
		{
			Control control = base.ParentControl;
			if (control != null && !base.Editing && this.Enabled && !this.ReadOnly)
			{
				if (IntervalCell.focusedButton == IntervalHandling.None)
				{
					IntervalCell.focusedButton = IntervalHandling.Text;
				}
				bool focus = this.Focus;
				switch (e.KeyCode)
				{
					case Keys.Return:
					{
						// Return on an unfocused cell always acts on the text area.
						if (!focus)
						{
							IntervalCell.focusedButton = IntervalHandling.Text;
						}
						// PressButton acts only on the link button, so Return on Text or DropDown
						// falls through to the base handler.
						if (this.PressButton(IntervalCell.focusedButton, true))
						{
							e.Handled = true;
						}
						break;
					}
					case Keys.Space:
					{
						if (focus && this.PressButton(IntervalCell.focusedButton, true))
						{
							e.Handled = true;
						}
						break;
					}
					case Keys.Left:
					{
						if (focus && this.MoveFocus(true))
						{
							e.Handled = true;
						}
						break;
					}
					case Keys.Right:
					{
						if (focus && this.MoveFocus(false))
						{
							e.Handled = true;
						}
						break;
					}
				}
			}
			if (!e.Handled)
			{
				base.OnKeyDown(rcCell, e);
			}
		}
		/// <summary>
		/// Focuses the clicked button, or None if the click hits no enabled button, and repaints
		/// any focus change. Only a link-button click is handled here; all other clicks reach the
		/// base.
		/// </summary>
		public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
		{
			bool handled = false;
			Control control = base.ParentControl;
			if (control != null && e.Button == MouseButtons.Left && !base.Editing && this.Enabled && !this.ReadOnly)
			{
				// Capture is released first and is taken again only for a link press.
				control.Capture = false;
				Rectangle rectangle;
				IntervalHandling handling1 = IntervalCell.focusedButton;
				IntervalHandling handling = this.HitTest(out rectangle, e.Location);
				if (!this.IsButtonEnabled(handling))
				{
					IntervalCell.focusedButton = IntervalHandling.None;
				}
				else
				{
					IntervalCell.focusedButton = handling;
				}
				if (IntervalCell.focusedButton != handling1)
				{
					this.InvalidateButton(handling1);
					this.InvalidateButton(IntervalCell.focusedButton);
					control.Update();
				}
				if (IntervalCell.focusedButton != IntervalHandling.Text)
				{
					if (IntervalCell.focusedButton == IntervalHandling.DropDown)
					{
						// A drop-down click clears link mode, so the base drop-down lists preset
						// intervals.
						IntervalCell.linkDropDown = false;
					}
					else if (IntervalCell.focusedButton != IntervalHandling.None)
					{
						// The link button is shown pressed and the mouse captured; the drop-down
						// opens on mouse-up.
						this.IsPressed(true, rectangle);
						control.Capture = true;
						handled = true;
					}
				}
			}
			if (!handled)
			{
				base.OnMouseDown(rcCell, e);
			}
		}
		/// <summary>
		/// While a link press holds capture, the button looks pressed only when the pointer is over
		/// it, as a push button does; otherwise the base handles the move.
		/// </summary>
		public override void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
		{
			Control control = base.ParentControl;
			if (control != null && control.Capture && !base.Editing && this.Enabled && IntervalCell.focusedButton != IntervalHandling.None && IntervalCell.focusedButton != IntervalHandling.Text)
			{
				Rectangle rectangle = Rectangle.Empty;
				IntervalHandling handling = this.HitTest(out rectangle, e.Location);
				if (IntervalCell.focusedButton == handling)
				{
					this.IsPressed(true, rectangle);
					return;
				}
				if (IntervalCell.focusedButton != IntervalHandling.None)
				{
					rectangle = this.GetButtonBounds(IntervalCell.focusedButton);
					this.IsPressed(false, rectangle);
					return;
				}
			}
			else
			{
				base.OnMouseMove(rcCell, e);
			}
		}
		/// <summary>
		/// Releasing over the pressed button opens the link list; releasing elsewhere only clears
		/// the pressed look.
		/// </summary>
		public override void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
		{
			Control control = base.ParentControl;
			if (control != null && control.Capture && e.Button == MouseButtons.Left && !base.Editing)
			{
				// Recomputes the pressed state for the release point before Cell.Pressed is
				// checked.
				this.OnMouseMove(rcCell, e);
				control.Capture = false;
				if (Cell.Pressed)
				{
					Rectangle rectangle = this.GetButtonBounds(IntervalCell.focusedButton);
					this.IsPressed(false, rectangle);
					this.PressButton(IntervalCell.focusedButton, false);
				}
			}
			else
			{
				base.OnMouseUp(rcCell, e);
			}
		}
		/// <summary>
		/// Only an enabled link button does anything, and it opens the link drop-down. All other
		/// buttons return false.
		/// </summary>
		private bool PressButton(IntervalHandling nButton, bool bEnter)
		{
			if (this.IsButtonEnabled(nButton))
			{
				// A keyboard press has no preceding mouse-down, so the pressed look is set here.
				if (bEnter && nButton == IntervalHandling.Link)
				{
					Rectangle rectangle = this.GetButtonBounds(nButton);
					base.IsPressed(true, rectangle);
				}
				if (nButton == IntervalHandling.Link)
				{
					this.DropDownLinks();
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Opens the drop-down at the link button's location in link mode. Any exception is shown
		/// to the user.
		/// </summary>
		private void DropDownLinks()
		{
			Control parentControl = base.ParentControl;
			try
			{
				parentControl.Capture = false;
				IntervalCell.linkDropDown = true;
				IntervalCellData intervalCellDatum = this.IntervalData;
				Rectangle rcBounds = intervalCellDatum.Bounds;
				Rectangle textBounds = this.GetButtonBounds(IntervalHandling.Link);
				this.LaunchDropDown(rcBounds, textBounds.Location);
			}
			catch (Exception exception)
			{
				PSSDK.ShowError(exception);
			}
			finally
			{
				// Resetting the flag in finally means a failed launch still leaves later
				// drop-downs showing presets.
				IntervalCell.linkDropDown = false;
			}
		}
	}
}
