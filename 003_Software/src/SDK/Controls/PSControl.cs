using System.Drawing;
using System.Windows.Forms;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Helpers for placing controls and pop-ups on the screen.
	/// </summary>
	public static class PSControl
	{
		/// <summary>
		/// Moves and, if needed, shrinks a screen rectangle so that it lies inside the working area
		/// of the screen that shows the parent. Returns false if nothing of it can be shown.
		/// </summary>
		public static bool MakeScreenVisible(Control parent, ref Rectangle rc)
		{
			if (parent == null || rc.Width <= 0 || rc.Height <= 0)
				return false;

			Rectangle work = Screen.FromControl(parent).WorkingArea;
			if (rc.Width > work.Width)
				rc.Width = work.Width;
			if (rc.Height > work.Height)
				rc.Height = work.Height;

			if (rc.Right > work.Right)
				rc.X = work.Right - rc.Width;
			if (rc.Left < work.Left)
				rc.X = work.Left;
			if (rc.Bottom > work.Bottom)
				rc.Y = work.Bottom - rc.Height;
			if (rc.Top < work.Top)
				rc.Y = work.Top;

			return work.IntersectsWith(rc);
		}
	}
}
