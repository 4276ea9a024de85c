using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;
namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// Summary description for CheckboxCell.
    /// </summary>
    public class CheckboxCell : Cell
    {
        #region Construction
        /// <summary>
        /// Construct the cell
        /// </summary>
        public CheckboxCell()
        {}
        /// <summary>
        /// Construct the cell with the given style
        /// </summary>
        /// <param name="style">The style</param>
        public CheckboxCell(CellStyle style):base(style)
        {}
        #endregion

        #region Methods

        #region Private
        /// <summary>
        /// Static, so it is shared by all checkbox cells; only one mouse drag can be tracked at a
        /// time.
        /// </summary>
        private static bool m_bStartCheck = false;
        /// <summary>
        /// Stays zero until GetMinHeight or GetMinWidth runs. A Draw before that centres a
        /// zero-sized glyph.
        /// </summary>
        private static Size m_size = new Size(0, 0);

        #endregion

        /// <summary>
        /// Draw the cell
        /// </summary>
        /// <param name="cellDraw">The cell drawing parameters</param>
        public override void Draw(CellDraw cellDraw)
        {
            Graphics graphics = cellDraw.Graphics;
            CheckboxCellData cellData = CheckboxData;
            Rectangle cellBounds = cellDraw.CellBounds;
            Rectangle glyphBounds = CellBounds(cellBounds);

            CheckBoxState glyphState;

            //determine the correct glyph state
            if (this.Enabled)
            {
                if (cellData.Checked)
                    glyphState = CheckBoxState.CheckedNormal;
                else
                    glyphState = CheckBoxState.UncheckedNormal;
            }
            else
            {
                if (cellData.Checked)
                    glyphState = CheckBoxState.CheckedDisabled;
                else
                    glyphState = CheckBoxState.UncheckedDisabled;
            }

            //render the checkbox background
            Brush backBrush = cellDraw.ActiveBackBrush;
            // A partly transparent glyph needs the whole cell filled. Otherwise only the frame
            // around the glyph is painted and the glyph covers the rest.
            if (CheckBoxRenderer.IsBackgroundPartiallyTransparent(glyphState))
                graphics.FillRectangle(backBrush, cellBounds);
            else
                Canvas.DrawFrame(graphics, backBrush, cellBounds, glyphBounds);

            //render the checkbox glyph
            CheckBoxRenderer.DrawCheckBox(graphics, glyphBounds.Location, glyphState);

            if (cellDraw.Focused)
                Canvas.DrawFocus(graphics, cellBounds);
        }
        /// <summary>
        /// Returns the bounds for the checkbox glyph.
        /// </summary>
        /// <param name="rc">The bounds to center the glyph within</param>
        /// <returns>The bounds for the glyph</returns>
        protected Rectangle CellBounds(Rectangle rc)
        {
            Rectangle rcRet = Rectangle.Empty;
            // Centres by integer division. For example, a width of 20 and a glyph of 13 give an
            // offset of 3.
            rcRet.X = rc.Left + (rc.Width - m_size.Width) / 2;
            rcRet.Y = rc.Top + (rc.Height - m_size.Height) / 2;
            rcRet.Width = m_size.Width;
            rcRet.Height = m_size.Height;
            return rcRet;
        }
        /// <summary>
        /// Create a data container for storing the cell data
        /// </summary>
        /// <returns>The data container created</returns>
        public override ObjectInstanceData CreateData()
        {
            return new CheckboxCellData();
        }
        #endregion

        #region Properties
        /// <summary>
        /// The checkbox cell data
        /// </summary>
        public CheckboxCellData CheckboxData
        {
            get
            {
                return Data as CheckboxCellData;
            }
        }
        #endregion

        #region ICell Members
        /// <summary>
        /// Get the minimum height required for this cell
        /// </summary>
        /// <param name="graphics">The graphics context to calculate with</param>
        /// <param name="displayInfo">The display information for the item</param>
        /// <param name="nWidth">The width required</param>
        /// <returns>The minimum height required</returns>
        public override int GetMinHeight(Graphics graphics, IDisplayInfo displayInfo, int nWidth)
        {
            //obtain glyph size (so next method can calc correct width
            m_size = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            // At least the scroll arrow height, and the glyph plus a 4 px margin.
            return Math.Max(SystemInformation.VerticalScrollBarArrowHeight, m_size.Height + 4);
        }

        /// <summary>
        /// Get the minimum width required for this cell
        /// </summary>
        /// <param name="graphics">The graphics context to calcualte with</param>
        /// <param name="displayInfo">The display information for the item</param>
        /// <returns>The minimum width required for this cell</returns>
        public override int GetMinWidth(Graphics graphics, IDisplayInfo displayInfo)
        {
            //obtain glyph size (so next method can calc correct width
            m_size = CheckBoxRenderer.GetGlyphSize(graphics, CheckBoxState.UncheckedNormal);
            return m_size.Width + 4;
        }
        #endregion

        #region Input
        /// <summary>
        /// Determine if the specific key command should be intercepted
        /// </summary>
        /// <param name="keyData">The key command</param>
        /// <returns>True if the command is required</returns>
        public override bool IsInputKey(System.Windows.Forms.Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Space:
                    return true;
            }
            // Only Space is claimed. All other keys return false without asking the base class.
            return false;
        }
        ///<summary>Handle the key down message</summary>
        public override void OnKeyDown(Rectangle rcCell, KeyEventArgs e)
        {
            Control control = ParentControl;
            if (control != null)
            {
                // Space toggles at once and fires Changed, with no capture involved.
                if (e.KeyCode == Keys.Space && Enabled && !ReadOnly)
                {
                    CheckboxCellData data = CheckboxData;
                    data.Checked = !data.Checked;
                    Rectangle rcCheck = CellBounds(rcCell);
                    //invalidate the cell
                    this.Invalidate(rcCheck, true);
                    Changed();
                    e.Handled = true;
                }
            }
        }
        ///<summary>Handle the mouse down message</summary>
        public override void OnMouseDown(Rectangle rcCell, MouseEventArgs e)
        {
            Control control = ParentControl;
            //make sure we are not capturing, and the right button is down
            if (control != null && !control.Capture && e.Button == MouseButtons.Left)
            {
                //make sure the cell is enabled and is not read only
                if (Enabled && !ReadOnly)
                {
                    //see if the click was within the cell bounds
                    if (rcCell.Contains(e.Location))
                    {
                        //start capturing
                        control.Capture = true;
                        CheckboxCellData data = CheckboxData;
                        // The target state is the opposite of the current one and is held for the
                        // whole drag.
                        m_bStartCheck = !data.Checked;
                        //same as mouse move to set the check mark
                        OnMouseMove(rcCell, e);
                    }
                }
            }
        }
        ///<summary>Handle the mouse move message</summary>
        public override void OnMouseMove(Rectangle rcCell, MouseEventArgs e)
        {
            Control control = ParentControl;
            //make sure we are capturing
            if (control != null && control.Capture)
            {
                //see if we are inside the cell bounds or not
                bool bCheck = rcCell.Contains(e.Location) ? m_bStartCheck : !m_bStartCheck;
                CheckboxCellData data = CheckboxData;
                //see if the check mark needs updating
                if (data.Checked != bCheck)
                {
                    data.Checked = bCheck;
                    Rectangle rcCheck = CellBounds(rcCell);
                    //invalidate the cell
                    this.Invalidate(rcCheck, true);
                }
            }
        }
        ///<summary>Handle the mouse up message</summary>
        public override void OnMouseUp(Rectangle rcCell, MouseEventArgs e)
        {
            Control control = ParentControl;
            //make sure we are capturing
            if (control != null && control.Capture)
            {
                if (e.Button == MouseButtons.Left)
                {
                    //stop capturing
                    control.Capture = false;
                    CheckboxCellData data = CheckboxData;
                    //see if the data changed
                    if (data.Checked == m_bStartCheck)
                    {
                        //fire the changed event
                        this.Changed();
                    }
                }
            }
        }
        #endregion
    }
}
