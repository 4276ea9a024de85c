/*
 * Holds the display text of a combo box entry and paints entries as left-aligned, vertically
 * centred text with an optional focus rectangle. The color overload of DrawItem creates two solid
 * brushes and passes them to the brush overload. It then disposes both brushes in a finally block,
 * even if drawing throws. Items are ordered by a case-sensitive comparison of their text, and
 * ToString returns that same text.
 */
using System;

using System.Drawing;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
    public class ComboBoxItem : IComparable<ComboBoxItem>
    {
        /// <summary>
        /// The constructor overwrites this with whatever it is given, without a check, so a null
        /// argument reaches Text and ToString as null.
        /// </summary>
        private string _sText = string.Empty;

        public ComboBoxItem(string sText)
        {
            _sText = sText;
        }

        public static void DrawItem(
            Graphics g, string sText, Rectangle rcItem,
            Font font, Brush brText, Brush brBack,
            bool bEnabled, bool bFocus)
        {
            // The focus rectangle is drawn after the text so that it sits on top of it.
            StringFormat sf = Canvas.CenterLeftFormat;
            Canvas.DrawText(g,
                sText, font, rcItem, new Point(2, 0), sf, brText, brBack);
            if (bFocus)
            {
                Canvas.DrawFocus(g, rcItem);
            }
        }

        public static void DrawItem(
            Graphics g, string sText, Rectangle rcItem,
            Font font, Color clrText, Color clrBack,
            bool bEnabled, bool bFocus)
        {
            Brush brBack = null;
            Brush brText = null;
            try
            {
                // If creating the second brush throws, the finally block still disposes the first
                // one.
                brBack = new SolidBrush(clrBack);
                brText = new SolidBrush(clrText);
                DrawItem(g,
                    sText, rcItem, font, brText, brBack, bEnabled, bFocus);
            }
            finally
            {
                Canvas.DisposeBrush(ref brBack);
                Canvas.DisposeBrush(ref brText);
            }
        }

        #region IComparable<ComboBoxItem> Members

        public virtual int CompareTo(ComboBoxItem other)
        {
            // Passing false for ignoreCase makes the ordering case-sensitive under the current
            // culture. A null other throws, because other.Text is read without a check.
            return string.Compare(Text, other.Text, false);
        }

        #endregion

        public string Text
        {
            get { return _sText; }
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
