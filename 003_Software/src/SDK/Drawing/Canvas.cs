/*
 * Shares one off-screen bitmap and its Graphics across buffered painting, guarded by a single lock
 * used as a Monitor. BeginBuffer enters the lock and returns the buffer graphics; the caller draws
 * into it and then calls EndBuffer, which copies the bitmap to the screen and leaves the lock.
 * Each BeginBuffer must therefore be paired with one EndBuffer on the same thread. m_reentry makes
 * a nested BeginBuffer return the caller's own graphics instead of the busy buffer.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using CydaRo.SDK;

namespace CydaRo.SDK.Drawing
{
	static class CanvasBuffer
	{
		// A bitmap buffer.
		static Bitmap m_bmap = null;

		// A graphics buffer.
		static Graphics m_graph = null;

		// A lock object.
		static NamedLock m_lock = new NamedLock(global::A.ResourceStringTable.GetString(1405));

		// A re-entrance indicator.
		static bool m_reentry = false;

		// Paints a control through the buffer.
		public static void PaintControl(Control control, PaintEventArgs e)
		{
			lock (m_lock)
			{
				try
				{
					// Set before DrawToBitmap so that a BeginBuffer reached on this thread while
					// the control draws gets its own graphics rather than the shared buffer.
					m_reentry = true;
					Rectangle rect = control.ClientRectangle;
					CreateBuffer(rect);
					CydaRo.SDK.Drawing.Canvas.FillRectangle(m_graph, control.BackColor, rect);
					control.DrawToBitmap(m_bmap, rect);
					e.Graphics.DrawImageUnscaled(m_bmap, 0, 0);
				}
				finally
				{
					m_reentry = false;
				}
			}
		}

		// Draws a buffer onto the screen.
		public static void EndBuffer(Graphics g, Rectangle rect, Graphics buffer)
		{
			if (m_graph == buffer)
			{
				try
				{
					g.DrawImageUnscaledAndClipped(m_bmap, rect);
				}
				catch
				{
				}
				m_reentry = false;
			}
			// Runs on every call, even when the buffer did not match, to balance the Monitor.Enter
			// in BeginBuffer.
			Monitor.Exit(m_lock);
		}

		// Releases the canvas resources.
		internal static void Release()
		{
			lock (m_lock)
			{
				if (m_bmap != null)
				{
					m_bmap.Dispose();
					m_bmap = null;
				}
				if (m_graph != null)
				{
					m_graph.Dispose();
					m_graph = null;
				}
			}
		}

		// Returns the buffer for the screen buffer.
		public static Bitmap GetBitmap(Graphics g)
		{
			Bitmap bmap;
			lock (m_lock)
			{
				if (m_graph == g)
				{
					bmap = m_bmap;
				}
				else
				{
					bmap = null;
				}
			}
			return (bmap);
		}

		// Create the buffer.
		static void CreateBuffer(Rectangle rect)
		{
			int nWidth = rect.Width;
			int nHeight = rect.Height;
			if ((m_bmap == null) || (m_graph == null) || (m_bmap.Width < nWidth) || (m_bmap.Height < nHeight))
			{
				try
				{
					Release();
					Rectangle rScreen = Screen.PrimaryScreen.Bounds;
					int nScreenW = rScreen.Width;
					int nScreenH = rScreen.Height;
					// Each side is raised to at least the primary screen size. For example, a
					// 2500x600 rect on a 1920x1080 screen gives a 2500x1080 bitmap, which is then
					// reused for smaller rects.
					if (nWidth < nScreenW)
					{
						nWidth = nScreenW;
					}
					if (nHeight < nScreenH)
					{
						nHeight = nScreenH;
					}
					m_bmap = new Bitmap(nWidth, nHeight, PixelFormat.Format24bppRgb);
					m_graph = Graphics.FromImage(m_bmap);
				}
				catch
				{
					Release();
				}
			}
		}

		// Enters the lock and returns the buffer graphics.
		public static Graphics BeginBuffer(Graphics g, Rectangle rect)
		{
			Monitor.Enter(m_lock);
			if (m_reentry)
			{
				return (g);
			}
			try
			{
				CreateBuffer(rect);
				m_reentry = true;
				return (m_graph);
			}
			catch
			{
				Release();
				return (g);
			}
		}
	}
}
