/*
 * Grid row that shows one text label instead of columns: it reports no column collection and a
 * fixed height. It fills its cell bounds with the label background brush and draws the text with
 * Canvas.CenterLeftFormat. Its minimum height follows the measured text, and it resets the
 * alternating-row banding instead of advancing it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
    public class LabelRow : GridRow
    {
        #region Constructor

        public LabelRow()
        {
        }
        #endregion

        #region Members
        public const int MaxLabelLength = 256;

        #endregion

        #region Instance data
        private string m_Label = String.Empty;

        #endregion

        #region Object overloads

        /// <summary>
        /// A label row resets the alternating state rather than advancing it, so banding starts
        /// over after each label.
        /// </summary>
        public override void BumpAlternating(CellDraw cellDraw)
        {
            cellDraw.ResetAlternatingRow();
        }
        /// <summary>
        /// Draw the label row
        /// </summary>
        public override void Draw(CellDraw cellDraw)
        {
            Graphics g = cellDraw.Graphics;

            // Selected is cleared briefly when the draw context is selected but this row is not,
            // so the brushes come from the unselected state. The original flag is restored right
            // after the brushes are fetched.
            bool bSelected = cellDraw.Selected;
            if (bSelected && !this.Selected)
                cellDraw.Selected = false;
            Brush backBrush = cellDraw.ActiveLabelBackBrush;
            Brush textBrush = cellDraw.ActiveLabelTextBrush;
            cellDraw.Selected = bSelected;

            Rectangle r = cellDraw.CellBounds;
            g.FillRectangle(backBrush, r);

            string sLabel = Label;
            if (!String.IsNullOrEmpty(sLabel))
            {
                StringFormat format = Canvas.CenterLeftFormat;
                g.DrawString(sLabel, cellDraw.Font, textBrush, r, format);
            }
        }

        /// <summary>
        /// The getter returns null to mean no columns, and the setter ignores whatever is assigned.
        /// </summary>
        public override GridColumnCollection Columns
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public override bool FixedHeight
        {
            get
            {
                return true;
            }
        }

        public virtual string Label
        {
            get
            {
                return m_Label;
            }
            set
            {
                m_Label = value;
            }
        }

        public override int GetMinHeight(Graphics g, Font font, int nWidth)
        {
            String s = Label;
            // An empty label needs height 0. Otherwise the text height plus 4 pixels, but at least
            // the scroll-bar arrow height, goes to PSMath.MakeOdd; for example, text 13 high gives
            // 17, and against an arrow height of 17 the value 17 is passed on.
            if (!String.IsNullOrEmpty(s))
                return PSMath.MakeOdd(Math.Max(Canvas.MeasureText(g, Label, font).Height + 4, SystemInformation.VerticalScrollBarArrowHeight));
            else
                return 0;
        }

        #endregion
    }
}
