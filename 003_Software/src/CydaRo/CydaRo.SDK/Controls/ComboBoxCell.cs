/*
 * Implements a cell that shows its text with a drop-down button along the right edge, sized from
 * the vertical scrollbar metrics. A left click on the button (or on the text when parsing is off),
 * or the Down key with the Parent drop style, goes through LaunchDropDown to OnLaunchDropDown.
 * That runs a ComboBoxEditor over the cell's ComboBoxCellData, writes a changed result back and
 * reports it through Changed. Subclasses provide the list through CreateDropDown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
    public abstract class ComboBoxCell : Cell
    { 
        /// <summary>
        /// Hides the base constant; the parameterless constructor passes it, making new combo cells
        /// single-line.
        /// </summary>
        public new const CellStyle DefaultStyle = CellStyle.SingleLine;

        public abstract IDropDownControl CreateDropDown();

        public ComboBoxCell() : base(DefaultStyle)
        {
        }

        public ComboBoxCell(CellStyle style) : base(style)
        {
        }

        #region Implementation of ICell stuff

        /// <summary>
        /// Returns early when the cell is outside the clip area. The button is drawn pressed only
        /// when the shared pressed flag is set and _dropData is this cell's data. CellBounds is
        /// swapped to the text area so DrawItem paints only there, then restored for later users of
        /// cellDraw.
        /// </summary>
        public override void Draw(CellDraw cellDraw)
        {
            ComboBoxCellData comboBoxData = ComboBoxData;
            Rectangle rcCell = cellDraw.CellBounds;
            if (!rcCell.IntersectsWith(cellDraw.ClipBounds))
                return;

            Graphics graphics = cellDraw.Graphics;
            bool focused = cellDraw.Focused;
            bool disabled = !cellDraw.Enabled;

            Rectangle rcDrop = GetDropListRect(rcCell);
            Rectangle rcParse = GetParseRect(rcCell);

            if (rcDrop.IntersectsWith(cellDraw.ClipBounds))
            {
                // Compares by reference, so other cells showing equal data still draw their button
                // unpressed.
                bool pressed = Pressed && Cell._dropData == Data;
                Canvas.DrawDropDownButton(graphics, rcDrop, pressed, disabled);
            }

            if (rcParse.IntersectsWith(cellDraw.ClipBounds))
            {
                cellDraw.CellBounds = rcParse;
                DrawItem(cellDraw);
                cellDraw.CellBounds = rcCell;
            }
        }

        public virtual void DrawItem(CellDraw cellDraw)
        {
            Graphics graphics = cellDraw.Graphics;
            ComboBoxCellData comboBoxData = ComboBoxData;
            Rectangle rcCell = cellDraw.CellBounds;
            ComboBoxItem.DrawItem(graphics, comboBoxData.DisplayText, rcCell, Font,
                cellDraw.ActiveTextBrush, cellDraw.ActiveBackBrush, cellDraw.Enabled && Enabled, cellDraw.Focused);
        }

        /// <summary>
        /// Strip at the right edge as wide as a vertical scrollbar: a cell ending at X 200 with a
        /// 17-pixel scrollbar gives a strip starting at 183.
        /// </summary>
        protected virtual Rectangle GetDropListRect(Rectangle rcCell)
        {
            int ddWidth = DropSize.Width;
            return new Rectangle(rcCell.Right - ddWidth, rcCell.Top, ddWidth, rcCell.Height);
        }

        protected override Rectangle GetParseRect(Rectangle rcCell)
        {
            return new Rectangle(rcCell.Left, rcCell.Top, rcCell.Width - DropSize.Width, rcCell.Height);
        }

        public override ObjectInstanceData CreateData()
        {
            return new ComboBoxCellData();
        }

        /// <summary>
        /// Only read-only cells block the drop-down here; OnMouseDown checks ReadOnly again anyway.
        /// </summary>
        public virtual bool AllowDrop
        {
            get
            {
                return !ReadOnly;
            }
        }

        public ComboBoxCellData ComboBoxData
        {
            get
            {
                return Data as ComboBoxCellData;
            }
        }

        /// <summary>
        /// Taken from system metrics, so it follows the user's scrollbar settings.
        /// </summary>
        public Size DropSize
        {
            get
            {
                return new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.VerticalScrollBarArrowHeight);
            }
        }

        public virtual string MaxDisplayText
        {
            get
            {
                ComboBoxCellData cellData = ComboBoxData;
                return cellData.DisplayText;
            }
        }

        public override bool Sortable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The button's height is the minimum row height.
        /// </summary>
        public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
        {
            return DropSize.Height;
        }

        /// <summary>
        /// Measured MaxDisplayText plus the button plus GapX on both sides: text 60 wide with a
        /// 17-pixel button gives 81.
        /// </summary>
        public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
        {
            ComboBoxCellData comboBoxData = ComboBoxData;
            Size maxSize = Canvas.MeasureText(graphics, MaxDisplayText, Font, StringFormat);
            int nWidth = maxSize.Width + DropSize.Width + GapX * 2;
            return nWidth;
        }

        /// <summary>
        /// Down counts as input even on read-only cells, so the grid hands it to OnKeyDown, which
        /// decides whether to open the list.
        /// </summary>
        public override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Down opens the list only with the Parent drop style; Point.Empty tells PositionDropDown
        /// to align by the bounds instead of a click. Keys not handled here go to the base, which
        /// may start text editing.
        /// </summary>
        public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
        {
            Control parentControl = ParentControl;
            if (parentControl != null &&
                !Editing &&
                Enabled &&
                !ReadOnly)
            {
                switch (e.KeyCode)
                {
                    case Keys.Down:
                        if (DropDownStyle == CellDropStyle.Parent)
                        {
                            LaunchDropDown(rcCell, Point.Empty);
                            e.Handled = true;
                        }
                        break;
                }
            }
            if (!e.Handled)
                base.OnKeyDown(rcCell, e);
        }

        /// <summary>
        /// Only a left click on an idle, enabled cell that allows dropping is considered.
        /// DrawEditButton shows the press (with its 200 ms pause) before the list opens; clicks
        /// that do not launch go to the base, which may open the edit box.
        /// </summary>
        public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
        {
            bool handled = false;

            Control parentControl = ParentControl;
            if (parentControl != null &&
                e.Button == MouseButtons.Left &&
                !Editing &&
                Enabled &&
                AllowDrop &&
                !ReadOnly)
            {
                parentControl.Capture = false;
                ComboBoxCellData comboBoxData = ComboBoxData;
                Rectangle rcDrop = GetDropListRect(rcCell);
                bool pushed = rcDrop.Contains(e.Location);
                // Without text editing the whole text area acts as part of the button.
                if (!pushed && !AllowParse)
                {
                    Rectangle rcParse = GetParseRect(rcCell);
                    if (rcParse.Contains(e.Location))
                        pushed = true;
                }
                DrawEditButton(pushed, rcDrop);
                if (pushed)
                {
                    LaunchDropDown(rcCell, e.Location);
                    handled = true;
                }
            }
            if (!handled)
                base.OnMouseDown(rcCell, e);
        }

        public override void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
        {
            base.OnMouseMove(rcCell, e);
        }

        public override void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
        {
            base.OnMouseUp(rcCell, e);
        }

        /// <summary>
        /// A null or empty result and text equal to the current display text (case-sensitive) are
        /// ignored; otherwise the text is stored, Changed is reported, and the true result makes
        /// LaunchDropDown refresh the grid.
        /// </summary>
        protected override bool OnLaunchDropDown()
        {
            ComboBoxCellData comboBoxData = ComboBoxData;
            ComboBoxEditor comboBoxEditor = new ComboBoxEditor(this);
            string newText = comboBoxEditor.EditValue(Parent as System.IServiceProvider, comboBoxData) as string;
            if (!String.IsNullOrEmpty(newText) && String.Compare(comboBoxData.DisplayText, newText, false) != 0)
            {
                comboBoxData.Text = newText;
                Changed();
                return true;
            }
            return false;
        }

        #endregion
    }
}
