/*
 * Shows either a data link or a plain text entry as a menu item, painted by DataLinkItem instead
 * of the base ToolStripMenuItem rendering. The item keeps the index given at construction. It
 * works out its text alignment from its own right-to-left setting or from its parent strip's.
 */
using System;

using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
    public class DataLinkMenuItem : ToolStripMenuItem
    {
        private DataLinkItem _dli;
        private int _nIndex;

        public DataLinkMenuItem(int nIndex, Links.IDataLink dataLink)
        {
            _dli = new DataLinkItem(dataLink);
            _nIndex = nIndex;
        }

        public DataLinkMenuItem(int nIndex, string sText)
        {
            _dli = new DataLinkItem(sText);
            _nIndex = nIndex;
        }

        public int Index
        {
            get { return _nIndex; }
        }

        public StringFormat StringFormat
        {
            get
            {
                // Inherit is resolved by asking the parent strip, and falls back to No when there
                // is no parent yet. For example, Inherit under a parent set to Yes gives
                // CenterLeftFormat, while No gives CenterRightFormat.
                RightToLeft rtl = RightToLeft;
                if (rtl == RightToLeft.Inherit)
                {
                    ToolStrip parent = Parent;
                    if (parent != null)
                    {
                        rtl = parent.RightToLeft;
                    }
                    else
                    {
                        rtl = RightToLeft.No;
                    }
                }

                return (rtl == RightToLeft.No ?
                    Canvas.CenterRightFormat : Canvas.CenterLeftFormat);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                // Draws with focus false and unbounded true, so the text is measured with no width
                // limit and gets no vertical centring offset. Any exception during painting is
                // caught and ignored.
                Graphics g = e.Graphics;
                DataLinkItem.DrawItem(g, _dli.Color, _dli.Name, Bounds,
                    Font, StringFormat, ForeColor, BackColor, Enabled, false, true);
            }
            catch
            {
            }
        }
    }
}
