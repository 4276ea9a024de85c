/*
 * Wraps either an IDataLink or a plain text string and paints it as a framed row, with an optional
 * color thumb followed by the text. Name and Color come from the link when one is set; otherwise
 * they come from the stored text and Color.Empty. That Color decides whether a thumb is drawn. The
 * color overload of DrawItem creates the brushes, passes them to the brush overload and disposes
 * them afterwards. Items with a link sort after those without, and items of the same kind sort by
 * case-sensitive name.
 */
using System;

using System.Drawing;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
    class DataLinkItem : IComparable<DataLinkItem>
    {
        private IDataLink _dataLink;
        private string _sText = string.Empty;

        public DataLinkItem(IDataLink dataLink)
        {
            _dataLink = dataLink;
        }

        public DataLinkItem(string sText)
        {
            _sText = sText;
        }

        public static void DrawItem(Graphics g,
              Color clrThumb,
              string sText,

              System.Drawing.Rectangle rcItem,
              Font font, StringFormat sf,
              Brush brText, Brush brBack,

              bool bEnabled, bool bFocus, bool bUnbounded
           )
        {
            // DrawFrame is called with the background brush and a 1-pixel border, and the text
            // area then shrinks by that border on each side. For example, a 100 by 20 item gives a
            // 98 by 18 area offset by (1,1).
            int nBorder = 1;
            Point ptBorder = new Point(nBorder, nBorder);
            Canvas.DrawFrame(g, brBack, rcItem, ptBorder);

            int nMargin = 1;
            Rectangle rclItem = Rectangle.Inflate(rcItem, -nBorder, -nBorder);

            if (clrThumb != Color.Empty)
            {
                // nWidth holds the area height and nHeight the thumb width, which is
                // ChartManager.ThumbWidth capped at that height. With an 18-pixel area and
                // ThumbWidth 12, the thumb is 12 wide by 18 tall, and the text area moves 12
                // pixels right and narrows by 12.
                int nWidth = rclItem.Height;
                int nHeight = Math.Min(ChartManager.ThumbWidth, nWidth);
                Rectangle rcThumb = new Rectangle(rclItem.Left, rclItem.Top, nHeight, nWidth);
                Canvas.FillRectangle(g, clrThumb, rcThumb, !bEnabled);
                rclItem.X += nHeight;
                rclItem.Width -= nHeight;
            }

            // When unbounded, the text is measured with no width limit and the vertical padding is
            // 0. Otherwise the padding centres the measured height in the area: an 18-pixel area
            // and 13-pixel text give (18-13)/2 = 2 pixels, because integer division drops the
            // half.
            int nTextWidth = bUnbounded ? int.MaxValue : rclItem.Width;
            Size szOriginalExtent = Canvas.MeasureText(g, sText, font, nTextWidth, sf);
            Point ptPadding = new Point(nMargin, bUnbounded ? 0 : (rclItem.Height - szOriginalExtent.Height) / 2);
            Canvas.DrawText(g, sText, font, rclItem, ptPadding, sf, brText, brBack);

            if (bFocus)
            {
                // The focus rectangle covers the full rcItem, border included, not the reduced
                // text area.
                Canvas.DrawFocus(g, rcItem);
            }
        }

        public static void DrawItem(Graphics g,
              Color clrThumb,
              string sText,

              System.Drawing.Rectangle rcItem,
              Font font, StringFormat sf,
              Color clrText, Color clrBack,

              bool bEnabled, bool bFocus, bool bUnbounded
           )
        {
            Brush brBack = null;
            Brush brText = null;

            try
            {
                // If creating the text brush throws, the finally block still disposes the
                // background brush.
                brBack = new SolidBrush(clrBack);
                brText = new SolidBrush(clrText);
                DataLinkItem.DrawItem(g, clrThumb, sText, rcItem, font, sf, brText, brBack, bEnabled, bFocus, bUnbounded);
            }
            finally
            {
                Canvas.DisposeBrush(ref brBack);
                Canvas.DisposeBrush(ref brText);
            }
        }

        #region IComparable<DataLinkItem> Members

        public virtual int CompareTo(DataLinkItem other)
        {
            // Text-only items sort before linked ones. If this item has a link and other does not,
            // the result is 1; the reverse gives -1. Two items of the same kind compare Name
            // case-sensitively, and a null other throws.
            if (_dataLink != null)
            {
                if (other._dataLink == null)
                {
                    return 1;
                }
            }
            else
            {
                if (other._dataLink != null)
                {
                    return -1;
                }
            }
            return string.Compare(Name, other.Name, false);
        }

        #endregion

        [global::System.Reflection.Obfuscation(Exclude = true)]
        public override string ToString()
        {
            // Returns Name, so a list control that displays items through ToString shows the link
            // name or the stored text.
            return Name;
        }

        public IDataLink DataLink
        {
            get { return _dataLink; }
            set { _dataLink = value; }
        }

        public string Name
        {
            // An item built from an IDataLink keeps Text as the empty string, so its Name becomes
            // empty if DataLink is later set to null.
            get { return (_dataLink != null ? _dataLink.Name : Text); }
        }

        public Color Color
        {
            // Text-only items return Color.Empty, which makes DrawItem skip the thumb when this
            // value is passed as clrThumb, as DataLinkMenuItem does.
            get { return (_dataLink != null ? _dataLink.Color : Color.Empty); }
        }

        public static int ThumbHeight
        {
            // Passes ChartManager.TotalThumbHeight through unchanged; nothing in this class
            // computes it.
            get { return ChartManager.TotalThumbHeight; }
        }

        public string Text
        {
            get { return _sText; }
            set { _sText = value; }
        }
    }
}
