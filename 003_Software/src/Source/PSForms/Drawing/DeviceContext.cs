using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace CydaRo.SDK.Drawing
{
    /// <summary>
    /// Wraps a Win32 device context obtained from the screen, a control or a Graphics, and releases
    /// it on dispose in the way that matches how it was obtained. It is used for inversion drawing.
    /// </summary>
    public class DeviceContext : DisposableObject
    {
        Control             m_control;
        IntPtr              m_hdc  = IntPtr.Zero;
        Graphics            m_graphics;

        #region Win32

        enum RasterOperation : uint
        {
            WHITENESS           = 0x00FF0062,   /* dest = WHITE                 */
            BLACKNESS           = 0x00000042,   /* dest = BLACK                 */
            NOTSRCERASE         = 0x001100A6,   /* dest = (NOT src) AND (NOT dst) */
            NOTSRCCOPY          = 0x00330008,   /* dest = (NOT source)          */
            SRCERASE            = 0x00440328,   /* dest = source AND (NOT dest ) */
            DSTINVERT           = 0x00550009,   /* dest = (NOT dest)            */
            PATCOPY             = 0x00F00021,   /* dest = pattern               */
            PATPAINT            = 0x00FB0A09,   /* dest = DPSnoo                */
            PATINVERT           = 0x005A0049,   /* dest = pattern XOR dest      */
            SRCCOPY             = 0x00CC0020,   /* dest = source                */
            SRCPAINT            = 0x00EE0086,   /* dest = source OR dest        */
            SRCAND              = 0x008800C6,   /* dest = source AND dest       */
            SRCINVERT           = 0x00660046,   /* dest = source XOR dest       */
            MERGECOPY           = 0x00C000CA,   /* dest = (source AND pattern)  */
            MERGEPAINT          = 0x00BB0226,   /* dest = (NOT source) OR dest  */
        }

        [DllImport("gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool PatBlt(IntPtr hdc, int nXLeft, int nYLeft, int nWidth, int nHeight, int dwRop);

        [DllImport("user32.dll")]
        static extern IntPtr GetDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("gdi32.dll")]
        static extern int SetBkColor(IntPtr hdc, int crColor);

        #endregion Win32

        public DeviceContext()
        {
            // GetDC with a zero window handle returns a context for the whole screen.
            m_hdc  = GetDC(IntPtr.Zero);
        }

        public DeviceContext(Control control)
        {
            m_control = control;
            m_hdc = GetDC(control.Handle);
        }

        public DeviceContext(Graphics graphics)
        {
            m_graphics = graphics;
            // While the HDC is held, the Graphics cannot be used for GDI+ drawing. It is released
            // only on dispose.
            m_hdc = graphics.GetHdc();
        }

        protected override bool PerformDisposeOperation()
        {
            bool dispose = base.PerformDisposeOperation();

            if (dispose)
            {
                if (m_hdc != IntPtr.Zero)
                {
                    // A context from GetDC is released with ReleaseDC on the same window, and one
                    // from GetHdc goes back through ReleaseHdc.
                    if (m_control != null)
                    {
                        // Reading Handle on a disposed control throws, so this release is made
                        // only while the control is alive.
                        if (!m_control.IsDisposed)
                        {
                            ReleaseDC(m_control.Handle, m_hdc);
                        }
                    }
                    else if (m_graphics != null)
                    {
                        m_graphics.ReleaseHdc(m_hdc);
                    }
                    else
                        ReleaseDC(IntPtr.Zero, m_hdc);

                    // Zeroed so a repeated dispose does not release the handle twice.
                    m_hdc = IntPtr.Zero;
                }

                m_control = null;
                m_graphics = null;
            }

            return dispose;
        }

        #region Drawing

        /// <summary>
        /// Inverts the band between rc and rcInside as up to four strips. Top and bottom span the
        /// full width, while left and right cover only the height between them, so no corner is
        /// inverted twice and restored. For rc (0,0,100,50) and inside (5,5,90,40), each strip is 5
        /// thick and the side strips are 40 tall.
        /// </summary>
        public void DrawInvertedFrame(Rectangle rc, Rectangle rcInside)
        {
            int nLeft   = rcInside.Left   - rc.Left;
            int nRight  = rc.Right        - rcInside.Right;
            int nTop    = rcInside.Top    - rc.Top;
            int nBottom = rc.Bottom       - rcInside.Bottom;

            // A side with zero or negative thickness is skipped.
            if (nTop > 0)       PatBlt(m_hdc, rc.Left, rc.Top, rc.Width, nTop, (int)RasterOperation.DSTINVERT);
            if (nBottom > 0)    PatBlt(m_hdc, rc.Left, rc.Bottom - nBottom, rc.Width, nBottom, (int)RasterOperation.DSTINVERT);

            if (nLeft > 0)      PatBlt(m_hdc, rc.Left, rc.Top + nTop, nLeft, rc.Height - (nTop+nBottom), (int)RasterOperation.DSTINVERT);
            if (nRight > 0)     PatBlt(m_hdc, rc.Right - nRight, rc.Top + nTop, nRight, rc.Height - (nTop + nBottom), (int)RasterOperation.DSTINVERT);
        }

        /// <summary>
        /// Draws a rectangle inverted (black to white and back).
        /// This function can be used to draw rubberbands and such.
        /// </summary>
        /// <param name="rc">The rectangle to invert.</param>
        public void DrawInvertedRect(Rectangle rc)
        {
            // DSTINVERT is its own inverse, so repeating the same call erases the rectangle.
            PatBlt(m_hdc, rc.Left, rc.Top, rc.Width, rc.Height, (int)RasterOperation.DSTINVERT);
        }

        public void DrawInvertedRect(int nLeft, int nTop, int nWidth, int nHeight)
        {
            PatBlt(m_hdc, nLeft, nTop, nWidth, nHeight, (int)RasterOperation.DSTINVERT);
        }

        /// <summary>
        /// Draws a rectangle inverted (black to white and back) if it intersects
        /// the clip rectangle passed in.
        /// This function can be used to draw rubberbands and such.
        /// </summary>
        /// <param name="rc">The rectangle to invert.</param>
        /// <param name="rcClip">The clip rectangle that the rectangle to invert
        /// must lie in.</param>
        /// <remarks>If rcClip is empty, the whole rectangle is inverted.</remarks>
        public bool DrawInvertedRect(Rectangle rc, Rectangle rcClip)
        {
            // Returns false and draws nothing when the rectangle lies wholly outside a non-empty
            // clip.
            if (!rcClip.IsEmpty)
            {
                rc = Rectangle.Intersect(rc, rcClip);

                if (rc.IsEmpty)
                {
                    return false;
                }
            }

            DrawInvertedRect(rc);
            return true;
        }

        public void DrawInvertedRect(int nLeft, int nTop, int nWidth, int nHeight,
                                     Rectangle rcClip)
        {
            DrawInvertedRect(new Rectangle(nLeft, nTop, nWidth, nHeight), rcClip);
        }

        #endregion Drawing
    }
}
