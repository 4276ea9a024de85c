/*
 * Describes one legend entry, which is either backed by a cell link that supplies its name and
 * colour, or holds plain text. It also draws such an entry as a framed box with an optional colour
 * square before the text. Entries sort unlinked first and then by text, and ToString returns that
 * same text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
    internal class LegendCellData : IComparable<LegendCellData>
    {
        ICellLink peLink;
        string sValue = string.Empty;

        public LegendCellData(ICellLink  l, string s)
        {
            // When a link is given, the stored text is cleared, because Value then reads the
            // link's name and the passed string is ignored.
            peLink = l;

            if (peLink != null)
            {
                Value = string.Empty;
            }
            else
            {
                Value = s;
            }
        }

        public static void Draw(Graphics graphics, Color thumbColor, string sText, Rectangle bounds, Font font, StringFormat format, Brush textBrush, Brush backBrush, bool bDraw, bool bHaveFocus, bool bClipText)
        {
            int mLine = 1;
            Point TEXT_PAD = new Point(mLine, mLine);
            // Drawing order is the frame, then the colour square at the left, then text in the
            // remaining width, then the focus rectangle on top when focused.
            Canvas.DrawFrame(graphics, backBrush, bounds, TEXT_PAD);

            // thumb first
            Rectangle thumbBounds = Rectangle.Inflate(bounds, -mLine, -mLine);

            // Color.Empty means no square is drawn. The square is as tall as the inner area and
            // ThumbWidth wide, but never wider than it is tall. For example, 100x20 bounds shrink
            // by one pixel per side to 98x18; with ThumbWidth 13 this gives a 13x18 square and
            // leaves 85 pixels for text.
            if (thumbColor != Color.Empty)
            {
                int nHeight = thumbBounds.Height;
                int nWidth = Math.Min(ChartManager.ThumbWidth, nHeight);
                Rectangle thumb = new Rectangle(thumbBounds.Left, thumbBounds.Top, nWidth, nHeight);
                Canvas.FillRectangle(graphics, thumbColor, thumb, !bDraw);
                thumbBounds.X += nWidth;
                thumbBounds.Width -= nWidth;
            }

            // calc text bounds
            int nClipTextWidth = (bClipText) ? int.MaxValue : thumbBounds.Width;
            // When bClipText is true the measuring width is int.MaxValue; otherwise it is the
            // width left after the square.
            Size textSize = Canvas.MeasureText(graphics, sText, font, nClipTextWidth, format);
            // Text is centred vertically in the inner area, with a one-pixel left pad. For
            // example, an inner height of 18 and a text height of 14 give a 2-pixel top offset.
            Point textOffset = new Point(mLine, (thumbBounds.Height - textSize.Height) / 2);
            Canvas.DrawText(graphics, sText, font, thumbBounds, textOffset, format, textBrush, backBrush);

            if (bHaveFocus)
            {
                Canvas.DrawFocus(graphics, bounds);
            }
        }

        public static void Draw(Graphics graphics, Color thumbColor, string sText, Rectangle bounds, Font font, StringFormat format, Color textColor, Color backColor, bool bDraw, bool bHaveFocus, bool bClipText)
        {
            Brush backBrush = null;
            Brush textBrush = null;

            // The brushes are disposed in finally, so they are released even when drawing throws.
            try
            {
                backBrush = new SolidBrush(backColor);
                textBrush = new SolidBrush(textColor);
                Draw(graphics, thumbColor, sText, bounds, font, format, textBrush, backBrush, bDraw, bHaveFocus, bClipText);
            }
            finally
            {
                Canvas.DisposeBrush(ref backBrush);
                Canvas.DisposeBrush(ref textBrush);
            }
        }

        /// <summary>
        /// This is the cell link
        /// </summary>
        public ICellLink CellLink
        {
            get
            {
                return peLink;
            }

            set
            {
                peLink = value;
            }
        }

        /// <summary>
        /// Thumb color
        /// </summary>
        public Color Color
        {
            get
            {
                if (peLink != null)
                {
                    return peLink.Color;
                }

                return Color.Empty;
            }
        }

        /// <summary>
        /// Thumb dimensions
        /// </summary>
        public static int Height
        {
            get
            {
                // Static, so every entry shares the total thumb height from ChartManager, which is
                // at least 15 pixels.
                return ChartManager.TotalThumbHeight;
            }
        }

        /// <summary>
        /// Text
        /// </summary>
        public string Value
        {
            get
            {
                if (peLink != null)
                {
                    return peLink.Name;
                }

                return sValue;
            }

            set
            {
                sValue = value;
            }
        }

        /// <summary>
        /// Implement compare
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(LegendCellData other)
        {
			// null always sorts first
            if (peLink != null)
			{
				if (other.peLink == null)
				{
					return 1;
				}
			}
			else if (other.peLink != null)
			{
				return -1;
			}

            // Otherwise Value is compared case-sensitively, so linked entries are ordered by link
            // name.
            return string.Compare(Value, other.Value, false);
        }

        [global::System.Reflection.Obfuscation(Exclude = true)]
        public override string ToString()
        {
            return Value;
        }
    }
}
