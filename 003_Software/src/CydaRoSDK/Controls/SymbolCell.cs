/*
 * A combo-box cell for choosing a symbol. It is split horizontally into a text area and up to
 * three buttons: drop-down, linked-to (hidden with NoLinks) and symbol-list (hidden with
 * NoEditButton). GetSubControlRect lays these parts out from the bounds that Draw stores, and
 * drawing, hit testing and key handling all go through it. Three static fields are shared by every
 * instance: the focused part, whether the next list offers libraries instead of symbols, and the
 * list box being filled. Choices reach the SymbolCellData through OnLaunchDropDown, UpdateSymbol
 * and EndEdit, and changes are broadcast as messages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;
using A;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for SymbolCell.
	/// </summary>
	public class SymbolCell : ComboBoxCell
	{
		/// <summary>
		/// True only while Drop launches the list from the linked-to button, so CreateDropDown
		/// offers libraries; Drop resets it in its finally block, and a click on the drop button
		/// clears it.
		/// </summary>
		private static bool showLinks;
		/// <summary>
		/// The focused part, shared by all symbol cells because it is static; None means that no
		/// part is selected yet.
		/// </summary>
		private static SubControl updatingValue;
		/// <summary>
		/// The list box most recently built by CreateDropDown; AddItemAction and GetUsedSymbol both
		/// work on it.
		/// </summary>
		private static SymbolListBox activeValues;

		public SymbolCell()
		{
		}

		public SymbolCell(CellStyle style)
			: base(style)
		{
		}

		#region Drawing ...

		public override void Draw(CellDraw cellDraw)
		{
			SymbolCellData symbolCellData = SymbolData;
			// The bounds are stored first because GetSubControlRect and MapToSubControl read them
			// back from the cell data.
			symbolCellData.Bounds = cellDraw.CellBounds;
			Rectangle rcCell = symbolCellData.Bounds;

			if (rcCell.IntersectsWith(cellDraw.ClipBounds))
			{
				Graphics g = cellDraw.Graphics;
				Font font = Font;
				bool bFocused = cellDraw.Focused;
				bool bDisabled = !cellDraw.Enabled;

				// A focused cell with no selected part shows the text area as focused.
				if (bFocused && updatingValue == SubControl.None)
					updatingValue = SubControl.Symbol;

				Rectangle rcValue;
				bool bEnabled;

				Rectangle rcSymbol = GetSubControlRect(SubControl.Symbol);
				// Everything to the right of the text area holds the buttons and spans the full
				// cell height.
				Rectangle rcValues = new Rectangle(rcSymbol.Right, rcCell.Top, rcCell.Right - rcSymbol.Right, rcCell.Height);

				// Draw the symbol name
				if (rcSymbol.IntersectsWith(cellDraw.ClipBounds))
				{
					// Display Symbol Name in a static box with border
					int borderWid = SystemInformation.BorderSize.Width;
					// A vertical line in the active back color separates the text from the
					// buttons, and the text rectangle is then narrowed by the border width so the
					// text stops short of that line.
					Canvas.DrawLine(g, cellDraw.ActiveBackColor, rcSymbol.Right - borderWid, rcSymbol.Top, rcSymbol.Right - borderWid, rcSymbol.Bottom);
					rcSymbol.Width = rcSymbol.Width - borderWid;

					bEnabled = updatingValue == SubControl.Symbol;
					DataLinkItem.DrawItem(g, symbolCellData.LinkColor, symbolCellData.DisplayText, rcSymbol, Font, StringFormat,
						cellDraw.ActiveTextBrush, cellDraw.ActiveBackBrush, !bDisabled, bEnabled ? bFocused : false, SingleLine);
				}
				// Draw the button area
				if (rcValues.IntersectsWith(cellDraw.ClipBounds))
				{
					// The drop button looks pressed only while the owning cell is pressed and its
					// dropped data is this cell's data.
					bool bPressed = Cell.Pressed && Cell._dropData == Data;
					rcValue = GetSubControlRect(SubControl.Drop);
					Canvas.DrawDropDownButton(g, rcValue, bPressed, bDisabled || !IsSubControlActive(SubControl.Drop));

					if (!NoLinks)
					{
						rcValue = GetSubControlRect(SubControl.LinkedTo);
						bEnabled = updatingValue == SubControl.LinkedTo;
						Canvas.DrawButton(g, PSSDK.LinkedToBitmap, rcValue, bDisabled || !IsSubControlActive(SubControl.LinkedTo),
							bEnabled ? bFocused : false, bEnabled ? bPressed : false);
					}

					if (!NoEditButton)
					{
						rcValue = GetSubControlRect(SubControl.SymbolList);
						bEnabled = updatingValue == SubControl.SymbolList;
						Canvas.DrawButton(g, SymbolListBitmap, rcValue, bDisabled || !IsSubControlActive(SubControl.SymbolList),
							bEnabled ? bFocused : false, bEnabled ? bPressed : false);
					}

					// fill in any gaps above and below
					if (rcValues.Top < rcValue.Top)
					{
						Rectangle rcTop = new Rectangle(rcValues.Left, rcValues.Top, rcValues.Width, rcValue.Top - rcValues.Top);
						Canvas.FillControlRectangle(g, rcTop, bDisabled, false);
					}
					if (rcValues.Bottom > rcValue.Bottom)
					{
						Rectangle rcBottom = new Rectangle(rcValues.Left, rcValue.Bottom, rcValues.Width, rcValues.Bottom - rcValue.Bottom);
						Canvas.FillControlRectangle(g, rcBottom, bDisabled, false);
					}
				}
			}
		}

		public override void DrawItem(CellDraw cellDraw)
		{
		}

		#endregion ...

		/// <summary>
		/// Lays the parts out from right to left: the symbol-list button at the far right,
		/// linked-to to its left, then the drop button, with the text taking the remaining width.
		/// For a 200-pixel cell at x=0 with widths 16, 24 and 24, the text is 0–136, drop 136–152,
		/// linked-to 152–176 and list 176–200. A hidden button has width 0 and yields
		/// Rectangle.Empty.
		/// </summary>
		private Rectangle GetSubControlRect(SubControl subCtrl)
		{
			SymbolCellData symbolCellData = SymbolData;
			Rectangle rcCell = symbolCellData.Bounds;
			Rectangle rcValue = Rectangle.Empty;

			int wDrop = DropSize.Width;
			int wLinkedToButton = LinkedToButtonSize.Width;
            int wSymbolListButton = SymbolListButtonSize.Width;

			switch (subCtrl)
			{
				case SubControl.Symbol:
					rcValue = new Rectangle(rcCell.Left, rcCell.Top, rcCell.Width - (wDrop + wLinkedToButton + wSymbolListButton), rcCell.Height);
					break;

				case SubControl.Drop:
					rcValue = new Rectangle(rcCell.Right - (wDrop + wLinkedToButton+ wSymbolListButton), rcCell.Top, wDrop, rcCell.Height);
					break;

				case SubControl.LinkedTo:
					if (wLinkedToButton > 0)
						rcValue = new Rectangle(rcCell.Right - (wLinkedToButton + wSymbolListButton), rcCell.Top, wLinkedToButton, rcCell.Height);
					break;

				case SubControl.SymbolList:
					if (wSymbolListButton > 0)
						rcValue = new Rectangle(rcCell.Right - wSymbolListButton, rcCell.Top, wSymbolListButton, rcCell.Height);
					break;
			}

			return rcValue;
		}

		protected override Rectangle GetParseRect(Rectangle rcCell)
		{
			// Parsing and in-place text editing are limited to the text area, leaving the buttons
			// clickable.
			return GetSubControlRect(SubControl.Symbol);
		}

		protected Rectangle GetTextSubBounds(Graphics g, Font font, Rectangle rcBounds)
		{
			SymbolCellData cellData = SymbolData;
			// Leaves a 2-pixel margin on each side and centers the measured text vertically;
			// single-line text is measured with no width limit.
			int cellTextWid = rcBounds.Width - 4;
			Size szText = Canvas.MeasureText(g, cellData.DisplayText, Font, SingleLine ? System.Int32.MaxValue : cellTextWid,
				StringFormat);

			return new Rectangle(rcBounds.Left + 2, rcBounds.Top + (rcBounds.Height - szText.Height) / 2, cellTextWid, szText.Height);
		}

		/// <summary>
		/// Invalidates a part of the cell
		/// </summary>
		/// <param name="subCtrl"></param>
		private void InvalidateSubControl(SubControl subCtrl)
		{
			// if it has a valid rectangle
			Rectangle rc = GetSubControlRect(subCtrl);
			// A hidden button maps to an empty rectangle, so nothing is invalidated for it.
			if (!rc.IsEmpty)
				Invalidate(rc, false);
		}

		#region Plugins...

		public void AddItemAction(ISymbol symbol)
		{
			// Used as a ForEachObject callback; a symbol already in the list is skipped, so it
			// appears only once.
			if (activeValues.Find(symbol) == null)
				activeValues.Add(symbol);
		}


		public override IDropDownControl CreateDropDown()
		{
			// capture the link being edited
			SymbolCellData symbolData = SymbolData;
			IDataLink symbolLink = SelfLink;
			DataLinkManager linkManager = (symbolLink == null) ? null : symbolLink.DataLinkManager;
			// The link manager is recorded in the cell data before the list is built, and is null
			// when the cell has no self link.
			symbolData.LinkManager = linkManager;

			if (!NoEditButton)
			{
				int wEditBtn = SymbolListButtonSize.Width;
				// The drop rectangle and drop bounds are both narrowed by the symbol-list button
				// width before the list box is sized from them.
				Cell._dropCellRect.Width -= wEditBtn;
				Cell._dropBounds.Width -= wEditBtn;
			}

			SymbolListBox listBox = new SymbolListBox(this, Cell._dropCellRect.Width, Cell._dropCellRect.Height);
			listBox.IntegralHeight = false;
			// Stored statically so that AddItemAction and GetUsedSymbol work on this list.
			activeValues = listBox;

			// if the links button dropped the list, offer the libraries
			if (showLinks)
			{
				// add the drawing's default library
				listBox.Add(DataLink.Default);

				if (!DefaultLinkOnly)
				{
                    IDataLink item = null;
					// add the active library
					listBox.Add(DataLink.Active);

					// add all user defined libraries
					if (linkManager != null)
					{
						int count = linkManager.Count;
						for (int i = 0; i < count; ++i)
						{
							item = linkManager[i];

							// A user library is offered only if it is not already linked to this
							// cell's link at symbol resolution.
							if (!item.IsLinkedTo(LinkResolution.Symbol, symbolLink))
								listBox.Add(item);
						}
					}
				}
			}
			else // just add the specific symbol this cell is pointing to
			{
                // add the specific symbol being pointed to, but only if it's not linked
                if (!String.IsNullOrEmpty(symbolData.DisplayText) && symbolData.DataLink == null)
                {
                    // Entries are added in this order: the current symbol text, the drawing's
                    // default symbol list, then the recent symbols; the last two go through
                    // AddItemAction's duplicate check.
                    listBox.Add(symbolData.DisplayText);
                }

				// add the drawing's used symbols
				if (symbolLink != null)
				{
					ISymbolListObject symbolList = symbolLink.GetSymbolList(DataLink.DefaultIndex);
					if (symbolList != null)
						symbolList.ForEachObject(AddItemAction);
				}

				// now add the recently used symbols
				ISymbolManager symbolManager = PSSDK.SymbolManager;
				ISymbolListObject recentSymbols = symbolManager.RecentSymbols;
				if (recentSymbols != null)
					recentSymbols.ForEachObject(AddItemAction);
			}

			return listBox;
		}

		public override void EndEdit(bool bCommit)
		{
			// A committed edit that changed the text detaches the cell from its data link, so the
			// typed value no longer follows the link.
			if (Editing)
			{
				SymbolCellData symbolData = SymbolData;

				// if this was a commit and they were editing the value, then remove the link
				if (bCommit && IsModified)
                {
					symbolData.DataLink = null;
                }
			}

			base.EndEdit(bCommit);
		}

		protected override Rectangle GetDropListRect(Rectangle rcCell)
		{
			return GetSubControlRect(SubControl.Drop);
		}

		public ISymbol GetUsedSymbol(string sText)
		{
			// Looks the text up in the most recent drop-down list and returns the symbol behind
			// the matching entry; it returns null when the text is empty, has no entry, or the
			// entry is not a NamedTextRef.
			if (!String.IsNullOrEmpty(sText))
			{
				NamedTextRef item = activeValues.FindItem(sText) as NamedTextRef;
				if (item != null)
					return item.Value as ISymbol;
			}

			return null;
		}

		protected override bool OnLaunchDropDown()
		{
			SymbolCellData symbolData = SymbolData;

			// display the whole collection
			ComboBoxEditor comboListCtrl = new ComboBoxEditor(this);
			// Runs the combo-box editor, which lists the whole collection for the current data.
			NamedTextRef nameRef = comboListCtrl.EditValue(Parent as IServiceProvider, symbolData) as NamedTextRef;

			// Only a chosen entry whose name differs from the current display text, compared
			// case-sensitively, is applied; it copies the entry's link, symbol and name and then
			// raises Changed.
			if (nameRef != null && symbolData.DisplayText.CompareTo(nameRef.Name) != 0)
			{
				symbolData.DataLink = nameRef.DataLink;
				symbolData.Symbol = nameRef.Value as ISymbol;
				symbolData.Text = nameRef.Name;
				Changed();

				return true;
			}

			return false;
		}

		private SubControl MapToSubControl(out Rectangle rc, Point pt)
		{
			SymbolCellData symbolData = SymbolData;
			if (symbolData.Bounds.Contains(pt))
			{
				// Tests the parts in enum order from Symbol to SymbolList, so these values must be
				// consecutive. A hit on an inactive part stops the search and returns None with an
				// empty rectangle, as does a point outside the cell.
				for (int control = (int) SubControl.Symbol; control <= (int) SubControl.SymbolList; ++control)
				{
					SubControl subCtrl = (SubControl) control;
					rc = GetSubControlRect(subCtrl);

					if (rc.Contains(pt))
					{
						if (!IsSubControlActive(subCtrl))
							break;
						return subCtrl;
					}
				}
			}

			rc = Rectangle.Empty;
			return SubControl.None;
		}

		private bool IsSubControlActive(SubControl subCtrl)
		{
			SymbolCellData symbolCellData = SymbolData;
			if (symbolCellData == null)
				return false;

			// A disabled or read-only cell has no active parts; otherwise the text and drop parts
			// are always active, and each button only when it is shown.
			if (!Enabled || ReadOnly)
				return false;

			switch (subCtrl)
			{
				default:
					return false;

				case SubControl.Symbol:
				case SubControl.Drop:
					return true;

				case SubControl.LinkedTo:
					return !NoLinks;

				case SubControl.SymbolList:
					return !NoEditButton;
			}
		}

		#region ICellCreator ...

		public override ObjectInstanceData CreateData()
		{
			return new SymbolCellData();
		}

		#endregion ...



		public int ButtonHeight
		{
			get
			{
				// The tallest of the three parts; a hidden button counts as zero height.
				return Math.Max(DropSize.Height, Math.Max(LinkedToButtonSize.Height, SymbolListButtonSize.Height)); 
			}
		}

		public int ButtonWidth
		{
			get 
			{
				int wLinkedTo = LinkedToButtonSize.Width;
                int wSymbolList = SymbolListButtonSize.Width;
                // Hidden buttons contribute zero width.
                return DropSize.Width + wLinkedTo + wSymbolList;
			}
		}

		public static Bitmap LinkedToBitmap
		{
			get { return PSSDK.LinkedToBitmap; }
		}

		public Size LinkedToButtonSize
		{
			get
			{
				if (!NoLinks)
				{
					Size size = PSSDK.LinkedToBitmap.Size;
					// The button is its bitmap plus 8 pixels each way, so a 16x16 bitmap gives a
					// 24x24 button.
					size.Height += 8;
					size.Width += 8;
					return size;
				}
				return Size.Empty;
			}
		}

		public SymbolCellData SymbolData
		{
			get { return Data as SymbolCellData; }
		}

		public static Bitmap SymbolListBitmap
		{
			get 
			{
				IObjectLibrary objLibrary = PSSDK.ObjectLibrary;
				if (objLibrary != null)
					return objLibrary.GetObjectTypeImage(ObjectType.SymbolList);
				return null;
			}
		}

		public Size SymbolListButtonSize
		{
			get
			{
				if (!NoEditButton)
				{
					Size size;
					IObjectLibrary objLibrary = PSSDK.ObjectLibrary;
					if (objLibrary != null)
						size = objLibrary.ObjectImageSize;
					else
						size = Size.Empty;


					// Without an object library the size starts empty, so a shown button is still
					// 8x8.
					size.Height += 8;
					size.Width += 8;
					return size;
				}
				return Size.Empty;
			}
		}

		public bool UpdateSymbol(ISymbol symbol, IDataLink symbolLink, String sText)
		{
			SymbolCellData symbolData = SymbolData;
			ISymbolManager symbolManager = PSSDK.SymbolManager;

            // With neither a symbol nor a link given, the symbol is looked up by its name.
            if (symbol == null && symbolLink == null && !String.IsNullOrEmpty(sText))
                symbol = symbolManager.FindSymbol(sText);

			ISymbol oldSymbol = symbolData.Symbol;

            // The data is rewritten when either symbol is null, the symbols compare unequal, or
            // the link has changed; a null new symbol therefore always counts as a change. The
            // method returns true on change.
            if (oldSymbol == null || symbol == null || oldSymbol.CompareTo(symbol) != 0 || symbolData.DataLink != symbolLink)
			{
				// save the data
				symbolData.DataLink = symbolLink;
				symbolData.Symbol = symbol;
				symbolData.Text = sText;

                // SetSymbol is broadcast and the document is marked modified only when
                // NotifyChange is set.
                if (NotifyChange)
                {
                    PSSDK.BroadcastMessage(MessageCode.SetSymbol, new ObjectMessageArgs2(symbol, symbolLink));
                    PSSDK.Modified = true;
                }
				return true;
			}
			return false;
		}

		#endregion Plugins ...

		#region ICell ...

		public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
		{
			SymbolCellData symbolData = SymbolData;
			int borderWid = SystemInformation.BorderSize.Width;
			int wButtons = ButtonWidth;
			// The text is measured in the width left after the buttons, the border and a 4-pixel
			// margin.
			nWidth -= wButtons + borderWid + 4;
			// get the height of the cell with no buttons
			Size sz = Canvas.MeasureText(graphics, symbolData.DisplayText, Font, SingleLine ? System.Int32.MaxValue : nWidth, StringFormat);

			// find out how high the buttons are
			int hButtons = ButtonHeight;

			// if the string would be taller than the buttons, return the string height, else the button height
			int hCell = sz.Height + 4;
			// The result is the larger of text height plus 4 and button height: 14-pixel text
			// gives 18, but 24-pixel buttons make it 24.
			return hCell < hButtons ? hButtons : hCell;
		}

		public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
		{
			SymbolCellData symbolData = SymbolData;

			int borderWid = SystemInformation.BorderSize.Width;
			int wButtons = ButtonWidth;
			// Allows 10 pixels of text plus the buttons, border and a 4-pixel margin; the length
			// of the text is not considered.
			int wCell = 10 + wButtons + borderWid + 4;
			return wCell;
		}

		public override bool IsInputKey(Keys keyData)
		{
			switch (keyData)
			{
				// These keys are claimed as input keys so that OnKeyDown receives them for button
				// activation and for moving between parts.
				case Keys.Return:
				case Keys.Space:
				case Keys.Left:
				case Keys.Right:
					return true;

				default:
					return base.IsInputKey(keyData);
			}
		}

		/// <summary>
		/// Changes the sub control focus
		/// </summary>
		/// <param name="bPrev"></param>
		/// <returns>false if the next sub control is not active</returns>
		private bool NextSubControl(bool bPrev)
		{
			// Steps one part at a time in the given direction until it finds an active part or
			// reaches the end. If none is found, it wraps to the opposite end and scans back
			// toward the current part. Moving right from SymbolList with all parts active wraps to
			// Symbol. It returns false when no other part is active.
			bool bCanChange = false;

			SubControl subCtrl;
			if (updatingValue != SubControl.None)
			{
				int control;
				SubControl controlStop;

				if (bPrev)
				{
					control = -1;
					controlStop = SubControl.Symbol;
				}
				else
				{
					control = 1;
					controlStop = SubControl.SymbolList;
				}
				subCtrl = updatingValue;

				while (subCtrl != controlStop)
				{
					subCtrl += control;
					if (IsSubControlActive(subCtrl))
					{
						bCanChange = true;
						break;
					}
				}

				// if we didn't find anything,
				// wrap to the other end and do another loop
				if (!bCanChange)
				{
					subCtrl = bPrev ? SubControl.SymbolList : SubControl.Symbol;
					while (subCtrl != updatingValue)
					{
						if (IsSubControlActive(subCtrl))
						{
							bCanChange = true;
							break;
						}
						subCtrl += control;
					}
				}

				// if we can change, make it happen
				if (bCanChange)
				{
					InvalidateSubControl(updatingValue);

					// switch to the new control
					updatingValue = subCtrl;
					InvalidateSubControl(updatingValue);
					Control parentCtrl = ParentControl;
					// Repaints the old and new parts at once instead of waiting for the next
					// paint.
					parentCtrl.Update();
				}
			}

			return bCanChange;
		}

		public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
		{
			Control parent = ParentControl;
			if (parent != null && !Editing && Enabled && !ReadOnly)
			{
				SymbolCellData cellData = SymbolData;
				if (updatingValue == SubControl.None)
					updatingValue = SubControl.Symbol;

				bool bFocused = Focus;

				switch (e.KeyCode)
				{
					default:
						break;

					case Keys.Up:
						break;

					case Keys.Return:
						// Without focus, Return first resets to the text part; SetUpdateValue acts
						// only on the two buttons, so Return on the text or drop part is passed to
						// the base handler.
						if (!bFocused)
                            updatingValue = SubControl.Symbol;                   

						if (SetUpdateValue(updatingValue, true))
							e.Handled = true;
						break;

					case Keys.Space:
						if (bFocused && SetUpdateValue(updatingValue, true))
							e.Handled = true;
						break;

					case Keys.Left:
						if (bFocused && NextSubControl(true))
							e.Handled = true;
						break;

					case Keys.Right:
						if (bFocused && NextSubControl(false))
							e.Handled = true;
						break;
				}
			}

			if (!e.Handled)
				base.OnKeyDown(rcCell, e);
		}

		public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
		{
			bool bHandled = false;
			Control parent = ParentControl;
			if (parent != null && e.Button == MouseButtons.Left && !Editing && Enabled && !ReadOnly)
			{
				// Capture is released first and taken again only when a button is pressed.
				parent.Capture = false;
				SymbolCellData symbolData = SymbolData;

				// convert the mouse location into the part of the cell that was clicked
				SubControl oldSubCtrl = updatingValue;

				Rectangle rcSubCtrl;
				SubControl newSubCtrl = MapToSubControl(out rcSubCtrl, e.Location);

				// save the new active value
				if (IsSubControlActive(newSubCtrl))
					updatingValue = newSubCtrl;
				else
					updatingValue = SubControl.None;

				if (updatingValue != oldSubCtrl)
				{
					InvalidateSubControl(oldSubCtrl);
					InvalidateSubControl(updatingValue);
					parent.Update();
				}

				// Clicks on the text, the drop button or no part go to the base handler, and a
				// drop click also clears showLinks so the list offers symbols. A button click
				// shows it pressed, captures the mouse and skips the base handler.
				switch (updatingValue)
				{
					case SubControl.Symbol:
						bHandled = false;
						break;

					case SubControl.Drop:
						showLinks = false;
						break;

					case SubControl.None:
						break;

					default:
						IsPressed(true, rcSubCtrl);
                        parent.Capture = true;
                        bHandled = true;
						break;
				}
			}

			if (!bHandled)
				base.OnMouseDown(rcCell, e);
		}

		public override void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
		{
			Control parent = ParentControl;
			// While a button is held with capture, its pressed look follows whether the pointer is
			// still over it.
			if (parent != null && parent.Capture && !Editing && Enabled && updatingValue != SubControl.None && updatingValue != SubControl.Symbol)
			{
				Rectangle rcSubCtrl = Rectangle.Empty;

				SubControl subCtrl = MapToSubControl(out rcSubCtrl, e.Location);
				if (updatingValue == subCtrl)
				{
					IsPressed(true, rcSubCtrl);
				}
				else if (updatingValue != SubControl.None)
				{
					rcSubCtrl = GetSubControlRect(updatingValue);
					IsPressed(false, rcSubCtrl);
				}
			}
			else
				base.OnMouseMove(rcCell, e);
		}

		public override void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
		{
			Control parent = ParentControl;
			if (parent != null && parent.Capture && e.Button == MouseButtons.Left && !Editing)
			{
				// set focus on just that sub control
				OnMouseMove(rcCell, e);

				parent.Capture = false;

				if (Cell.Pressed)
				{
					Rectangle rcSubCtrl = GetSubControlRect(updatingValue);
					IsPressed(false, rcSubCtrl);
					SetUpdateValue(updatingValue, false);
				}
			}
			else
				base.OnMouseUp(rcCell, e);
		}


		private bool SetUpdateValue(SubControl subCtrl, bool bPressed)
		{
			// Only the linked-to and symbol-list buttons have actions, and other parts return
			// false. bPressed first shows the pressed look, as keyboard activation needs; on a
			// mouse release it is false because the button has already been released.
			if (IsSubControlActive(subCtrl))
			{
				switch (subCtrl)
				{
					case SubControl.LinkedTo:
						if (bPressed)
						{
							Rectangle rcSubCtrl = GetSubControlRect(subCtrl);
							IsPressed(true, rcSubCtrl);
						}
						Drop();
						return true;

					case SubControl.SymbolList:
						if (bPressed)
						{
							Rectangle rcSubCtrl = GetSubControlRect(subCtrl);
							IsPressed(true, rcSubCtrl);
						}
						EditSymbolList();
						return true;
				}
			}

			return false;
		}

		private void Drop()
		{
			Control parent = ParentControl;
			try
			{
				parent.Capture = false;
				// showLinks stays set only while LaunchDropDown runs, so a list created during it
				// offers libraries; the list is anchored at the linked-to button's top-left.
				showLinks = true;

				SymbolCellData cellData = SymbolData;
				Rectangle rcCell = cellData.Bounds;

				// get the sub control rectangle
				Rectangle rcLinkedTo = GetSubControlRect(SubControl.LinkedTo);

				// drop the list at the links button
				LaunchDropDown(rcCell, rcLinkedTo.Location);
			}
			catch (Exception e)
			{
				// Errors are shown instead of rethrown, and the finally block resets showLinks
				// either way.
				PSSDK.ShowError(e);
			}
			finally
			{
				showLinks = false;
			}
		}

		private void EditSymbolList()
		{
			Control parent = ParentControl;
			try
			{
				// Opens the object picker preset to the self link's default symbol list. A chosen
				// list different from it is broadcast as SetSymbolList and then SymbolListChanged,
				// and errors are shown instead of rethrown.
				ObjectRef objRef = new ObjectRef(ObjectType.SymbolList);

				SymbolCellData symbolCellData = SymbolData;

				IDataLink linkControl = SelfLink;
				ISymbolListObject symbolList = linkControl.GetSymbolList(DataLink.DefaultIndex);
				if (symbolList != null)
					objRef.Object = symbolList;

				IObjectLibrary objLibrary = PSSDK.ObjectLibrary;
				if (objLibrary.PickObject(parent, objRef, PickObjectType.Choose))
				{
					ISymbolListObject newSymbolList = objRef.GetObject(true) as ISymbolListObject;
					if (newSymbolList != null && newSymbolList != symbolList)
					{
						PSSDK.BroadcastMessage(MessageCode.SetSymbolList, new ObjectMessageArgs2(newSymbolList, null));
                        PSSDK.BroadcastMessage(MessageCode.SymbolListChanged, new ObjectMessageArgs(linkControl));
                    }
				}
			}
			catch (Exception e)
			{
				PSSDK.ShowError(e);
			}
		}

		#endregion ICell ...
}
}
