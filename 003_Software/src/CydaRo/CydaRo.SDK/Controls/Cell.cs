/*
 * Provides the abstract base for grid cells that paint themselves, report a minimum size, and turn
 * mouse and key input into in-place text editing or a drop-down. Most actions (change, copy, edit,
 * parse, paste, pick) are forwarded to the ICellParent, which also supplies the hosting control,
 * font, drop style and enabled state. Per-cell values live in a CellInstanceData set through Data,
 * while flags such as alignment, read-only and editing are packed into one CellStyle bit field.
 * Editing and drop-downs rely on static fields shared by every cell: ParseCell and LaunchDropDown
 * fill them, and EndEdit, PositionDropDown and the drawing code read them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
    public abstract class Cell : IObjectInstanceProvider
    {
        public delegate void CInitDropDownCallback(Rectangle rcCell, Point pt);

        /// <summary>
        /// Owner that receives forwarded actions; members that call through it without a null check
        /// (Changed, Copy, Edit, Parse, Paste, Pick, DropDownStyle, SelfLink) need it assigned
        /// first.
        /// </summary>
        private ICellParent parent = null;
        /// <summary>
        /// Set only through Data; an object that is not a CellInstanceData is stored as null.
        /// </summary>
        private CellInstanceData data = null;
        /// <summary>
        /// Cached by UpdateMinWidth and used by LaunchDropDown as the lower bound for the drop-down
        /// width; stays 0 until UpdateMinWidth runs.
        /// </summary>
        private int minWidth = 0;
        /// <summary>
        /// Bit field behind every boolean style property; alignment occupies the AlignMask bits,
        /// and the other flags are independent single bits.
        /// </summary>
        private CellStyle style = CellStyle.None;

        /// <summary>
        /// Pixel padding; ComboBoxCell adds GapX on both sides when computing its minimum width.
        /// </summary>
        public const int GapX = 2;
        public const int GapY = 2;

        /// <summary>
        /// Derived classes hide this with their own default, as ComboBoxCell does with SingleLine.
        /// </summary>
        public const CellStyle DefaultStyle = CellStyle.None;

        public abstract void Draw(CellDraw cellDraw);

        #region ICellProvider Members

        public virtual void Changed()
        {
            parent.CellChanged(this, CellChangeStyle.Value);
        }

        public virtual void Changed(CellChangeStyle change)
        {
            parent.CellChanged(this, change);
        }

        public virtual void Copy()
        {
            parent.CopyCell(this);
        }

        public virtual void Edit()
        {
            parent.EditCell(this);
        }

        /// <summary>
        /// Default minimum of 1 pixel; cells with real content override this.
        /// </summary>
        public virtual int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
        {
            return 1;
        }

        public virtual int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
        {
            return 1;
        }

        public virtual void Parse()
        {
            parent.ParseCell(this);
        }

        public virtual void Paste()
        {
            parent.PasteCell(this);
        }

        public virtual void Pick()
        {
            parent.PickCell(this);
        }

        /// <summary>
        /// Area where a click starts text editing and where the edit box is placed; the base uses
        /// the whole cell, and ComboBoxCell removes the drop button strip.
        /// </summary>
        protected virtual Rectangle GetParseRect(Rectangle rcCell)
        {
            return rcCell;
        }

        /// <summary>
        /// Insets 2 pixels on each side, measures the display text at the remaining width and
        /// centres the result vertically. Example: a cell at (0,0) sized 100x30 with text measuring
        /// 16 high gives (2, 7, 96, 16). Needs data to be set.
        /// </summary>
        protected Rectangle CalcParseRect(Graphics graphics, Rectangle rcCell, StringFormat format)
        {
            int width = rcCell.Width - 4;
            Size size = Canvas.MeasureText(graphics, data.DisplayText, Font, width, format);
            return new Rectangle(rcCell.Left + 2, rcCell.Top + (rcCell.Height - size.Height) / 2, width, size.Height);
        }

        /// <summary>
        /// Paints the button pressed; when pushed, blocks the UI thread for 200 ms so the press is
        /// visible, then releases it, and IsPressed repaints synchronously each time.
        /// </summary>
        protected void DrawEditButton(bool pushed, Rectangle rcCell)
        {
            IsPressed(pushed, rcCell);
            if (pushed)
            {
                Thread.Sleep(200);
                IsPressed(false, rcCell);
            }
        }

        /// <summary>
        /// Closes the shared edit box. Mouse capture is released even when no edit is active. The
        /// text is written back only when the box belongs to this cell's current data and differs
        /// case-sensitively from the display text; then Parse lets the parent convert it.
        /// Exceptions are shown, not rethrown.
        /// </summary>
        public virtual void EndEdit(bool bCommit)
        {
            Control parentControl = ParentControl;
            if (parentControl == null) return;
            if (parentControl.Capture) parentControl.Capture = false;
            if (!Editing) return;
            try
            {
                Editing = false;
                // The edit box is static, so it may have been opened for another data object; the
                // reference check keeps its text from being written into this cell.
                if (_editText != null && _editData != null && Object.ReferenceEquals(data, _editData))
                {
                    if (bCommit)
                    {
                        string str = _editText.Text;
                        if (String.Compare(data.DisplayText, str, false) != 0)
                        {
                            data.Text = str;
                            Parse();
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                PSSDK.ShowError(exception);
            }
            finally
            {
                // Cleanup runs whether the edit was committed, cancelled or failed, and focus
                // returns to the parent control so keyboard input continues there.
                if (_editText != null)
                {
                    _editText.Hide();
                    if (parentControl.Controls.Contains(_editText))
                            parentControl.Controls.Remove(_editText);
                    _editText.Dispose(); _editText = null;
                    _editData = null;
                    parentControl.Focus();
                }
            }
        }

        /// <summary>
        /// Editing is held true for the whole call so the !Editing guards in ParseCell and
        /// ComboBoxCell.OnKeyDown and OnMouseDown ignore input while the drop-down is open. The
        /// bounds start as the client area (Parent style) or the cell, then are aligned to the cell
        /// minus the border and widened to at least minWidth plus two borders. Example: cell X 50,
        /// width 80, minWidth 120, border 1 gives X 49 and width 122. A true result from
        /// OnLaunchDropDown triggers a full grid refresh.
        /// </summary>
        protected virtual void LaunchDropDown(Rectangle rcCell, Point ptCell)
        {
            Control parentControl = ParentControl;
            if (parentControl != null)
            {
                try
                {
                    Editing = true;
                    int borderWidth = SystemInformation.BorderSize.Width;
                    if (DropDownStyle == CellDropStyle.Parent)
                    {
                        _dropBounds = parentControl.ClientRectangle;
                    }
                    else
                        _dropBounds = rcCell;
                    _dropBounds.X = rcCell.X - borderWidth;
                    int width = Math.Max(minWidth, rcCell.Width);
                    _dropBounds.Width = width + borderWidth * 2;
                    _dropCell = this;
                    _dropCellPt = ptCell;
                    _dropCellRect = rcCell;
                    if (OnLaunchDropDown())
                    {
                        ICellGrid gridControl = parentControl as ICellGrid;
                        if (gridControl != null) gridControl.UpdateAll();
                    }
                }
                finally
                {
                    // Clears Editing even when OnLaunchDropDown throws, as the base version does.
                    Editing = false;
                }
            }
        }

        /// <summary>
        /// Shared by all cells: _drawPressed and _dropData tell Draw which cell's button is down,
        /// while the _dropCell, _dropCellPt, _dropCellRect and _dropBounds values are set by
        /// LaunchDropDown and read by PositionDropDown and CreateDropDown.
        /// </summary>
        static protected bool _drawPressed = false;
        static protected Cell _dropCell = null;
        static protected CellInstanceData _dropData = null;
        static protected Point _dropCellPt = Point.Empty;
        static protected Rectangle _dropCellRect = Rectangle.Empty;
        static protected Rectangle _dropBounds = Rectangle.Empty;

        /// <summary>
        /// True only while an edit box is open and its text differs, case-sensitively, from the
        /// data's display text.
        /// </summary>
        protected bool IsModified
        {
            get
            {
                return _editText != null && _editData != null && String.Compare(_editData.DisplayText, _editText.Text, false) != 0;
            }
        }

        /// <summary>
        /// One edit box and its data object serve every cell; opening a new one overwrites both.
        /// </summary>
        private static CellEditTextBox _editText = null;
        private static CellInstanceData _editData = null;

        /// <summary>
        /// Uses reference identity, so an equal but distinct data object does not count as being
        /// edited.
        /// </summary>
        public static bool IsEditTextData(CellInstanceData data)
        {
            return _editData != null && Object.ReferenceEquals(_editData, data);
        }

        /// <summary>
        /// Reads the state stored by the last LaunchDropDown, so it must run after it. Without a
        /// click point (keyboard launch) the form is right-aligned when it fits and left-aligned
        /// otherwise; with one it is centred on the click X. It is then clamped into _dropBounds
        /// and placed just below their bottom in screen coordinates. Example: bounds 49..171, form
        /// 200 wide, click X 100 gives 0, the right clamp gives -29, and the left clamp gives 49.
        /// </summary>
        public static void PositionDropDown(DropDownForm dropDownForm)
        {
            Rectangle dropFormRect = dropDownForm.Bounds;
            Control ctrl = _dropCell.ParentControl;
            int dropFormWidth = dropFormRect.Width;
            int cellLeft;
            if (_dropCellPt == Point.Empty)
            {
                if (dropFormWidth <= _dropBounds.Width)
                    cellLeft = _dropBounds.Right - dropFormWidth;
                else
                    cellLeft = _dropBounds.Left;
            }
            else
                cellLeft = _dropCellPt.X - dropFormWidth / 2;
            if (cellLeft > _dropBounds.Right - dropFormWidth)
                cellLeft = _dropBounds.Right - dropFormWidth;
            // Runs after the right clamp, so when the form is wider than the bounds its left edge
            // wins.
            if (cellLeft < _dropBounds.Left)
                cellLeft = _dropBounds.Left;
            Point pt = ctrl.PointToScreen(new Point(cellLeft, _dropBounds.Bottom));
            dropDownForm.Location = pt;
            Control ddControl = dropDownForm.Control;
            if (ddControl != null)
            {
                // Matches the inner control to the cell width before UpdateSize recalculates the
                // form.
                ddControl.Width = _dropCellRect.Width;
            }
            dropDownForm.UpdateSize();
        }

        /// <summary>
        /// Repaints only on a change of state; recording this cell's data in _dropData makes only
        /// this cell draw its button pressed.
        /// </summary>
        protected void IsPressed(bool pressed, Rectangle rect)
        {
            if (_drawPressed != pressed)
            {
                _drawPressed = pressed;
                _dropData = data;
                Invalidate(rect, true);
            }
        }

        /// <summary>
        /// Subclasses return true when the value changed, which makes LaunchDropDown refresh the
        /// grid.
        /// </summary>
        protected virtual bool OnLaunchDropDown()
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        /// <summary>
        /// Opens the edit box only with a parent control and data, when parsing is allowed, no edit
        /// is active, and the cell is enabled and not read-only. The rectangle is inset by 4 and 2
        /// pixels on each axis: a 100x20 cell at (0,0) gives (4, 2, 92, 16). Capture is released so
        /// the text box receives the mouse; on failure Editing is reset and the error is shown.
        /// </summary>
        private void ParseCell(Rectangle rcCell)
        {
            Control parentControl = ParentControl;
            if (parentControl != null && data != null && AllowParse && !Editing && Enabled && !ReadOnly)
            {
                parentControl.Capture = false;
                try
                {
                    rcCell.X += 4;
                    rcCell.Y += 2;
                    rcCell.Width -= 8;
                    rcCell.Height -= 4;
                    Editing = true;
                    _editData = data;
                    _editText = CellEditTextBox.Show(this, rcCell, data.DisplayText,
                        MaxLength, StringFormat, SingleLine, Password);
                }
                catch (Exception exception)
                {
                    Editing = false;
                    PSSDK.ShowError(exception);
                }
            }
        }

        #endregion

        #region IObjectInstanceProvider

        /// <summary>
        /// The base creates no data; subclasses return their own CellInstanceData type.
        /// </summary>
        public virtual ObjectInstanceData CreateData()
        {
            return null;
        }

        public ObjectInstanceData Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value as CellInstanceData;
            }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The setter ignores its value; the base never allows copying.
        /// </summary>
        public virtual bool AllowCopy
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// The setter ignores its value; the base never allows pasting.
        /// </summary>
        public virtual bool AllowPaste
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Stored on the data object; without data it reads as empty and writes are dropped.
        /// </summary>
        public Rectangle Bounds
        {
            get
            {
                if (data != null) return data.Bounds;
                return Rectangle.Empty;
            }
            set
            {
                if (data != null) data.Bounds = value;
            }
        }

        public virtual CellDropStyle DropDownStyle
        {
            get
            {
                return parent.CellDropDownStyle(this);
            }
        }

        /// <summary>
        /// Decided by the parent, false without one; the Disabled style bit is not consulted here.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return parent != null && parent.IsCellEnabled(this);
            }
        }

        /// <summary>
        /// Falls back to the SDK default font when there is no parent.
        /// </summary>
        public virtual Font Font
        {
            get
            {
                if (parent != null) return parent.CellFont(this, false);
                return PSSDK.GetFont(FontType.Default);
            }
        }

        /// <summary>
        /// 0 is what ParseCell passes to the edit box; the setter throws unless a subclass
        /// overrides it.
        /// </summary>
        public virtual int MaxLength
        {
            get
            {
                return 0;
            }
            set
            {
                throw new PSSDKException(PSSDKExceptionCode.NotSupported);
            }
        }

        /// <summary>
        /// Last value cached by UpdateMinWidth; 0 before the first call.
        /// </summary>
        public int MinWidth
        {
            get
            {
                return minWidth;
            }
        }

        public ICellParent Parent
        {
            get
            {
                return parent;
            }
            set
            {
                parent = value;
            }
        }

        public Control ParentControl
        {
            get
            {
                if (parent != null) return parent.CellParentControl(this);
                return null;
            }
        }

        public static bool Pressed
        {
            get
            {
                return _drawPressed;
            }
            set
            {
                _drawPressed = value;
            }
        }

        public virtual IDataLink SelfLink
        {
            get
            {
                return parent.CellSelfLink(this);
            }
        }

        public virtual bool Sortable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Any alignment bits other than center or right map to Near.
        /// </summary>
        public StringAlignment StringAlignment
        {
            get
            {
                switch (style & CellStyle.AlignMask)
                {
                    case CellStyle.AlignCenter:
                        return StringAlignment.Center;
                    case CellStyle.AlignRight:
                        return StringAlignment.Far;
                }
                return StringAlignment.Near;
            }
        }

        /// <summary>
        /// Single-line cells get a vertically centred format matching their alignment; multi-line
        /// cells always get the wrapping format, whatever the alignment.
        /// </summary>
        public StringFormat StringFormat
        {
            get
            {
                if ((style & CellStyle.SingleLine) != 0)
                {
                    switch (style & CellStyle.AlignMask)
                    {
                        case CellStyle.AlignCenter:
                            return Canvas.CenterCenterFormat;
                        case CellStyle.AlignRight:
                            return Canvas.CenterRightFormat;
                    }
                    return Canvas.CenterLeftFormat;
                }
                else
                    return Canvas.WrappingFormat;
            }
        }

        /// <summary>
        /// Flags for TextRenderer: WordBreak is always set and SingleLine is added by the style
        /// bit; without center or right bits no horizontal flag is added, which leaves the text
        /// left-aligned.
        /// </summary>
        public TextFormatFlags TextFormat
        {
            get
            {
                TextFormatFlags textFormat = TextFormatFlags.NoPrefix | TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak |
                    TextFormatFlags.PreserveGraphicsClipping;
                if ((style & CellStyle.SingleLine) != 0)
                    textFormat |= TextFormatFlags.SingleLine;
                switch (style & CellStyle.AlignMask)
                {
                    case CellStyle.AlignCenter:
                        textFormat |= TextFormatFlags.HorizontalCenter;
                        break;
                    case CellStyle.AlignRight:
                        textFormat |= TextFormatFlags.Right;
                        break;
                }
                return textFormat;
            }
        }

        public virtual void UpdateSorting(CellDraw cellDraw)
        {
        }

        #endregion

        #region CellStyle support

        public Cell()
        {
        }

        public Cell(CellStyle style) : this()
        {
            this.style = style;
        }

        #region Public (CellStyle support)

        /// <summary>
        /// The setter clears every alignment bit first, so setting false also leaves the cell
        /// left-aligned.
        /// </summary>
        [DefaultValue(false)]
        public bool AlignCenter
        {
            get
            {
                return (style & CellStyle.AlignMask) == CellStyle.AlignCenter;
            }
            set
            {
                SetStyle2(CellStyle.AlignCenter, value, CellStyle.AlignMask);
            }
        }

        /// <summary>
        /// Both true and false clear the alignment bits, so either value results in left alignment.
        /// </summary>
        [DefaultValue(true)]
        public bool AlignLeft
        {
            get
            {
                return (style & CellStyle.AlignMask) == 0;
            }
            set
            {
                SetStyle2(CellStyle.None, value, CellStyle.AlignMask);
            }
        }

        [DefaultValue(false)]
        public bool AlignRight
        {
            get
            {
                return (style & CellStyle.AlignMask) == CellStyle.AlignRight;
            }
            set
            {
                SetStyle2(CellStyle.AlignRight, value, CellStyle.AlignMask);
            }
        }

        [DefaultValue(false)]
        public virtual bool AllowParse
        {
            get
            {
                return (style & CellStyle.AllowParse) != 0;
            }
            set
            {
                SetStyle(CellStyle.AllowParse, value);
            }
        }

        [DefaultValue(false)]
        public bool DefaultLinkOnly
        {
            get
            {
                return (style & CellStyle.DefaultLinkOnly) != 0;
            }
            set
            {
                SetStyle(CellStyle.DefaultLinkOnly, value);
            }
        }

        [DefaultValue(false)]
        public bool Disabled
        {
            get
            {
                return (style & CellStyle.Disabled) != 0;
            }
            set
            {
                SetStyle(CellStyle.Disabled, value);
            }
        }

        /// <summary>
        /// Set by ParseCell and LaunchDropDown and cleared by EndEdit; input handlers skip a cell
        /// while it is set.
        /// </summary>
        [DefaultValue(false)]
        public bool Editing
        {
            get
            {
                return (style & CellStyle.Editing) != 0;
            }
            set
            {
                SetStyle(CellStyle.Editing, value);
            }
        }

        [DefaultValue(false)]
        public bool Focus
        {
            get
            {
                return (style & CellStyle.Focus) != 0;
            }
            set
            {
                SetStyle(CellStyle.Focus, value);
            }
        }

        [DefaultValue(false)]
        public bool NoEditButton
        {
            get
            {
                return (style & CellStyle.NoEditButton) != 0;
            }
            set
            {
                SetStyle(CellStyle.NoEditButton, value);
            }
        }

        [DefaultValue(false)]
        public bool NoLinks
        {
            get
            {
                return (style & CellStyle.NoLinks) != 0;
            }
            set
            {
                SetStyle(CellStyle.NoLinks, value);
            }
        }

        [DefaultValue(false)]
        public bool NotifyChange
        {
            get
            {
                return (style & CellStyle.NotifyChange) != 0;
            }
            set
            {
                SetStyle(CellStyle.NotifyChange, value);
            }
        }

        [DefaultValue(false)]
        public bool NotifyEdit
        {
            get
            {
                return (style & CellStyle.NotifyEdit) != 0;
            }
            set
            {
                SetStyle(CellStyle.NotifyEdit, value);
            }
        }

        [DefaultValue(false)]
        public bool Password
        {
            get
            {
                return (style & CellStyle.Password) != 0;
            }
            set
            {
                SetStyle(CellStyle.Password, value);
            }
        }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                return (style & CellStyle.ReadOnly) != 0;
            }
            set
            {
                SetStyle(CellStyle.ReadOnly, value);
            }
        }

        [DefaultValue(false)]
        public bool Selected
        {
            get
            {
                return (style & CellStyle.Selected) != 0;
            }
            set
            {
                SetStyle(CellStyle.Selected, value);
            }
        }

        private void SetStyle(CellStyle style, bool set)
        {
            if (set)
                this.style |= style;
            else
                this.style &= ~style;
        }

        /// <summary>
        /// Clearing the whole mask first keeps exactly one alignment value in the field.
        /// </summary>
        private void SetStyle2(CellStyle style, bool set, CellStyle mask)
        {
            this.style &= ~mask;
            SetStyle(style, set);
        }

        [DefaultValue(false)]
        public bool SingleLine
        {
            get
            {
                return (style & CellStyle.SingleLine) != 0;
            }
            set
            {
                SetStyle(CellStyle.SingleLine, value);
            }
        }

        [DefaultValue(false)]
        public bool UseCaption
        {
            get
            {
                return (style & CellStyle.UseCaption) != 0;
            }
            set
            {
                SetStyle(CellStyle.UseCaption, value);
            }
        }

        #endregion

        #endregion

        #region User input notification methods

        public virtual void Activate()
        {
            Control parentControl = ParentControl;
            if (parentControl != null)
                parentControl.Focus();
        }

        /// <summary>
        /// Nothing counts as input on a read-only or non-parseable cell; otherwise digits,
        /// number-pad digits, plus, minus, period and basic editing and navigation keys do.
        /// </summary>
        public virtual bool IsInputKey(Keys keyData)
        {
            if (ReadOnly || !AllowParse) return false;
            if ((keyData >= Keys.D0 && keyData <= Keys.D9) ||
                (keyData >= Keys.NumPad0 && keyData <= Keys.NumPad9))
                return true;
            switch (keyData)
            {
                case Keys.Back:
                case Keys.Delete:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Oemplus:
                case Keys.OemMinus:
                case Keys.OemPeriod:
                case Keys.Right:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the edit box and then replays the key into it, so the first keystroke is not lost;
        /// the test uses KeyCode but the replay passes KeyData, which keeps modifiers.
        /// </summary>
        public virtual void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
        {
            if (IsInputKey(e.KeyCode))
            {
                Rectangle rcEdit = GetParseRect(rcCell);
                ParseCell(rcEdit);
                if (_editText != null)
                    PSSDK.DoKeyPress(_editText, e.KeyData);
            }
        }

        public virtual void OnKeyUp(Rectangle rcCell, KeyEventArgs e)
        {
        }

        public virtual void OnMouseDoubleClick(Rectangle rcCell, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Only clicks inside the parse area start editing.
        /// </summary>
        public virtual void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
        {
            if (!ReadOnly && AllowParse)
            {
                Rectangle rcEdit = GetParseRect(rcCell);
                if (rcEdit.Contains(e.Location))
                    ParseCell(rcEdit);
            }
        }

        public virtual void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
        {
        }

        public virtual void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Also invalidates child controls such as an open edit box; bUpdate forces an immediate
        /// synchronous paint.
        /// </summary>
        public void Invalidate(bool bUpdate)
        {
            Control parentControl = ParentControl;
            if (parentControl != null)
            {
                parentControl.Invalidate(true);
                if (bUpdate)
                    parentControl.Update();
            }
        }

        public void Invalidate(Rectangle rcBounds, bool bUpdate)
        {
            Control parentControl = ParentControl;
            if (parentControl != null)
            {
                parentControl.Invalidate(rcBounds, true);
                if (bUpdate)
                    parentControl.Update();
            }
        }

        public virtual void OnSystemColorsChanged(EventArgs e)
        {
        }

        /// <summary>
        /// Stores the result so LaunchDropDown can use it without a Graphics object.
        /// </summary>
        public int UpdateMinWidth(Graphics graphics, IDisplayInfo displayInfo)
        {
            this.minWidth = GetMinWidth(graphics, displayInfo);
            return minWidth;
        }

        #endregion
    }
}
