using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Double-buffered drawing: draws into an offscreen bitmap, then copies it to the screen.
    /// </summary>
    internal static class OffscreenDrawing
    {
        private static readonly object m_lock = new object();
        private static readonly Dictionary<Graphics, Bitmap> m_active = new Dictionary<Graphics, Bitmap>();
        private static Bitmap m_spare;

        /// <summary>
        /// Starts an offscreen draw of rcBitmap (in screen coordinates) and returns the graphics to draw with.
        /// </summary>
        public static Graphics A(Graphics screen, Rectangle rcBitmap)
        {
            int nWidth = Math.Max(1, rcBitmap.Width);
            int nHeight = Math.Max(1, rcBitmap.Height);
            Bitmap bitmap;

            lock (m_lock)
            {
                bitmap = m_spare;
                m_spare = null;
            }

            if (bitmap == null || bitmap.Width < nWidth || bitmap.Height < nHeight)
            {
                if (bitmap != null)
                    bitmap.Dispose();
                bitmap = new Bitmap(nWidth, nHeight, screen);
            }

            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.TranslateTransform(-rcBitmap.X, -rcBitmap.Y);
            graphics.SetClip(rcBitmap);

            lock (m_lock)
            {
                m_active[graphics] = bitmap;
            }

            return graphics;
        }

        /// <summary>
        /// Copies the offscreen bitmap to rcBitmap on the screen and ends the offscreen draw.
        /// </summary>
        public static void A(Graphics screen, Rectangle rcBitmap, Graphics bitmap)
        {
            Bitmap image;

            lock (m_lock)
            {
                if (m_active.TryGetValue(bitmap, out image))
                    m_active.Remove(bitmap);
            }

            bitmap.Dispose();

            if (image == null)
                return;

            screen.DrawImage(image, rcBitmap.X, rcBitmap.Y, new Rectangle(0, 0, rcBitmap.Width, rcBitmap.Height), GraphicsUnit.Pixel);

            lock (m_lock)
            {
                if (m_spare == null || m_spare.Width * m_spare.Height < image.Width * image.Height)
                {
                    if (m_spare != null)
                        m_spare.Dispose();
                    m_spare = image;
                    image = null;
                }
            }

            if (image != null)
                image.Dispose();
        }

        /// <summary>
        /// Returns the bitmap behind graphics returned by an offscreen draw.
        /// </summary>
        public static Bitmap A(Graphics bitmap)
        {
            Bitmap image;

            lock (m_lock)
            {
                m_active.TryGetValue(bitmap, out image);
            }

            return image;
        }

        /// <summary>
        /// Paints the control's background over the clip rectangle through an offscreen bitmap.
        /// </summary>
        public static void A(Control control, PaintEventArgs e)
        {
            Rectangle rcClip = e.ClipRectangle;

            if (rcClip.IsEmpty)
                return;

            Graphics graphics = A(e.Graphics, rcClip);

            try
            {
                using (Brush brush = new SolidBrush(control.BackColor))
                {
                    graphics.FillRectangle(brush, rcClip);
                }
            }
            finally
            {
                A(e.Graphics, rcClip, graphics);
            }
        }

        /// <summary>
        /// Releases the bitmaps kept for offscreen drawing.
        /// </summary>
        public static void A()
        {
            lock (m_lock)
            {
                foreach (Bitmap bitmap in m_active.Values)
                    bitmap.Dispose();
                m_active.Clear();

                if (m_spare != null)
                {
                    m_spare.Dispose();
                    m_spare = null;
                }
            }
        }
    }
}
