using System.Drawing;
using System.Windows.Forms;

namespace App.Interop
{
	/// <summary>
	/// A mouse event seen by the mouse hook of <see cref="NativeMethods"/>.
	/// </summary>
	public class MouseEventInfo
	{
		private readonly MouseButtons button;
		private readonly Point location;
		private readonly Control window;
		private readonly MouseFlags hitTest;
		private bool nonClient;

		public MouseEventInfo(MouseButtons button, Point location, Control window, MouseFlags hitTest)
		{
			this.button = button;
			this.location = location;
			this.window = window;
			this.hitTest = hitTest;
		}

		public MouseButtons Button
		{
			get { return this.button; }
		}

		/// <summary>
		/// The screen position of the mouse.
		/// </summary>
		public Point Location
		{
			get { return this.location; }
		}

		/// <summary>
		/// The control of the window the event is for, or null.
		/// </summary>
		public Control Window
		{
			get { return this.window; }
		}

		public MouseFlags HitTest
		{
			get { return this.hitTest; }
		}

		/// <summary>
		/// Whether the event happened outside the client area (title bar, border...).
		/// </summary>
		public bool NonClient
		{
			get { return this.nonClient; }
		}

		public void MarkNonClient()
		{
			this.nonClient = true;
		}
	}
}
