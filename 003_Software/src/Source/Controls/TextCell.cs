/*
 * Draws, measures and edits a text cell whose content comes from TextCellData, masking it when
 * Password is set. Draw fills the background with the data's own colour or the draw context's
 * brush, draws the text vertically centred with a 2-pixel side inset, and adds a focus rectangle
 * only when not editing. GetTextRect, GetMinHeight and GetMinWidth share the single-line text size
 * cached in data.LastSize. Editing starts on Return or a left double-click, but only when
 * NotifyEdit is set and the cell is enabled and not read-only.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
    public class TextCell : 
        Cell
    {
        /// <summary>
        /// Stays 0 unless set through the three-argument constructor or the MaxLength property.
        /// </summary>
        int m_nMaxLength;

        public TextCell()
        {
        }

        public TextCell(CellStyle style) :
            base(style)
        {
        }

        public TextCell(CellStyle style, int nMaxLength) :
            base(style)
        {
            MaxLength = nMaxLength;
        }

        public override void Draw(CellDraw cellDraw)
        {
            TextCellData    data        = TextData;
            Rectangle       rcCell      = cellDraw.CellBounds;
            
            // Nothing is painted when the cell lies wholly outside the clip area.
            if (rcCell.IntersectsWith(cellDraw.ClipBounds))
            {
                Graphics    g           = cellDraw.Graphics;
                Font        font        = Font;


                bool        focus       = cellDraw.Focused;
                bool        disabled    = !cellDraw.Enabled;

                bool        selected    = cellDraw.Selected;
                bool        edit        = Editing;

                if (selected)
                {
                    // While editing, the cell is painted as unselected; the saved flag is put back
                    // on cellDraw after the text is drawn.
                    if (edit)
                        cellDraw.Selected = false;
                }

                Rectangle   rcText      = GetTextRect(g, font, rcCell);
                string      text        = DisplayText;

                if (data.UseBackColor)
                {
                    Color backcolor = data.BackColor;
                    // An empty data colour falls back to the button fill colour for the current
                    // enabled state.
                    if (backcolor.IsEmpty)
                        backcolor = Canvas.GetButtonFillColor(disabled, false);
                    
                    Canvas.FillRectangle(g, backcolor, rcCell);
                }
                else
                {
                    g.FillRectangle(cellDraw.ActiveBackBrush, rcCell);
                }

                if (!string.IsNullOrEmpty(text))
                {
                    if (data.UseTextColor)
                    {
                        Color textcolor = data.TextColor;
                        // An empty text colour falls back to the button text colour for the
                        // current enabled state.
                        if (textcolor.IsEmpty)
                            textcolor = Canvas.GetButtonTextColor(disabled, false);

                        Canvas.DrawText(g, text, font, rcText, StringFormat, textcolor);
                    }
                    else
                        Canvas.DrawText(g, text, font, rcText, StringFormat, cellDraw.ActiveTextBrush);
                }

                cellDraw.Selected = selected;

                if (focus)
                {
                    // The focus rectangle is left out while editing.
                    if (!edit)  Canvas.DrawFocus(g, rcCell);
                }
            }
        }

        /// <summary>
        /// Width is the cell width minus 4, starting 2 pixels in, and height is centred; for a
        /// 100x30 cell at (10,20) with 14-pixel text the result is (12,28,96,14).
        /// </summary>
        protected Rectangle GetTextRect(Graphics graphics, Font font, Rectangle rcCell)
        {
            TextCellData    data    = TextData;
            
            int             height;
            int             width   = rcCell.Width - 4;

            if (SingleLine)
            {
                Size textsize   = data.LastSize;
                // The size is measured only while LastSize is empty and then reused; nothing in
                // this class clears it when the text changes.
                if (textsize.IsEmpty)
                {
                    textsize        = Canvas.MeasureText(graphics, DisplayText, font, StringFormat);
                    data.LastSize   = textsize;
                }

                height = textsize.Height;
            }
            else
                height = Canvas.MeasureText(graphics, DisplayText, Font, width, StringFormat).Height;

            return new Rectangle(rcCell.Left + 2, rcCell.Top + (rcCell.Height - height) / 2, width, height);
        }

        public override ObjectInstanceData CreateData()
        {
            return new TextCellData();
        }

        public string DisplayText
        {
            get
            {
                TextCellData    data    = TextData;
                string          text    = data.Text;

                // Each character becomes CellChars.Password, so the length stays visible; null or
                // empty text is returned unchanged.
                if (Password && !string.IsNullOrEmpty(text))
                {
                    text    = new string(CellChars.Password, text.Length);
                }

                return text;
            }
        }

        public override Font Font
        {
            get
            {
                // With a parent the font follows the parent and the data's Bold flag; otherwise
                // the default SDK font is used.
                ICellParent parent = Parent;
                if (parent != null)
                {
                    TextCellData data = TextData;

                    return parent.CellFont(this, data.Bold);
                }
                else
                {
                    return PSSDK.GetFont(FontType.Default);
                }
            }
        }

        public override int MaxLength
        {
            get
            {
                return m_nMaxLength;
            }
            set
            {
                m_nMaxLength = value;
            }
        }

        public TextCellData TextData
        {
            get
            {
                return Data as TextCellData;
            }
        }

        public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo,
                                         int nWidth)
        {
            TextCellData    data        = TextData;
            int             nHeight;

            if (SingleLine)
            {
                Size    textSize    = data.LastSize;
                
                if (textSize.IsEmpty)
                {
                    textSize        = Canvas.MeasureText(graphics, DisplayText,
                                                         Font, StringFormat);
                    data.LastSize   = textSize;
                }

                nHeight = textSize.Height;
            }
            else
            {
                nHeight = Canvas.MeasureText(graphics, DisplayText, Font,
                                             nWidth - 4, StringFormat).Height;
            }

            // Adds 4 pixels of padding and never goes below the scroll-bar arrow height; 12-pixel
            // text gives 16 unless the arrow height is larger.
            nHeight = Math.Max(nHeight + 4, SystemInformation.VerticalScrollBarArrowHeight);

            return nHeight;
        }

        public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
        {
            TextCellData    data    = TextData;
            int             nWidth;

            if (SingleLine)
            {
                Size    textSize    = data.LastSize;

                if (textSize.IsEmpty)
                {
                    textSize        = Canvas.MeasureText(graphics, DisplayText, Font,
                                                         StringFormat);
                    data.LastSize   = textSize;
                }

                nWidth = textSize.Width + 4;
            }
            else
            {
                // Multi-line cells report a fixed minimum width of 40, because their text wraps to
                // whatever width they get.
                nWidth = 40;
            }

            return nWidth;
        }

        public override bool IsInputKey(Keys keyData)
        {
            // Return counts as an input key for this cell only when it starts editing, so it
            // reaches OnKeyDown.
            if (keyData == Keys.Return && NotifyEdit)
            {
                return true;
            }

            return base.IsInputKey(keyData);
        }

        public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
        {
            Control     parent  = ParentControl;

            if (parent != null)
            {
                // Return opens the editor only with a parent control, outside editing, and when
                // enabled and writable; marking it handled keeps it from the base handler.
                if (!Editing && Enabled && !ReadOnly)
                {
                    Keys    key = e.KeyCode;
                    if (key == Keys.Return && NotifyEdit)
                    {
                        Edit();
                        e.Handled = true;
                    }
                }
            }

            if (!e.Handled)
            {
                base.OnKeyDown(rcCell, e);
            }
        }

        public override void OnMouseDoubleClick(Rectangle rcCell, MouseEventArgs e)
        {
            Control control = ParentControl;
            
            if (control != null)
            {
                // Double-clicks never reach the base class; they only start editing under the same
                // conditions as Return.
                if (e.Button == MouseButtons.Left && !Editing &&
                    Enabled && NotifyEdit && !ReadOnly)
                {
                    Edit();
                }
            }
        }

        public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
        {
            // Mouse-down goes to the base only when NotifyEdit is off and the cell is neither
            // editing nor read-only.
            if (!Editing && !NotifyEdit && !ReadOnly)
            {
                base.OnMouseDown(rcCell, e);
            }
        }
    }
}
