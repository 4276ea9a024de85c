using System;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;

namespace Cells.Basic
{
	/// <summary>
	/// Scrolls an auto-scrolling control by lines, pages or to its ends, from the keyboard or a tracker.
	/// </summary>
	internal static class ScrollHelper
	{
		public static bool IsInputKey(Keys keyData)
		{
			return ToScrollType(keyData) != ScrollType.None;
		}

		public static void UpdateAutoScroll(ScrollableControl control, Size size)
		{
			control.AutoScroll = true;
			control.AutoScrollMinSize = size;
		}

		public static bool CanScroll(ScrollableControl control, ScrollType scrollType)
		{
			Point position = GetPosition(control);
			Size range = GetRange(control);
			if ((scrollType & ScrollType.Left) != 0)
				return position.X > 0;
			if ((scrollType & ScrollType.Right) != 0)
				return position.X < range.Width;
			if ((scrollType & ScrollType.Up) != 0)
				return position.Y > 0;
			if ((scrollType & ScrollType.Down) != 0)
				return position.Y < range.Height;
			return false;
		}

		public static void Scroll(ScrollableControl control, ScrollType scrollType)
		{
			Point position = GetPosition(control);
			Size range = GetRange(control);
			bool bPage = (scrollType & ScrollType.Page) != 0;
			bool bEnd = (scrollType & ScrollType.End) != 0;
			int nLine = control.Font.Height;
			if ((scrollType & ScrollType.Left) != 0)
				position.X = bEnd ? 0 : position.X - (bPage ? control.ClientSize.Width : nLine);
			else if ((scrollType & ScrollType.Right) != 0)
				position.X = bEnd ? range.Width : position.X + (bPage ? control.ClientSize.Width : nLine);
			else if ((scrollType & ScrollType.Up) != 0)
				position.Y = bEnd ? 0 : position.Y - (bPage ? control.ClientSize.Height : nLine);
			else if ((scrollType & ScrollType.Down) != 0)
				position.Y = bEnd ? range.Height : position.Y + (bPage ? control.ClientSize.Height : nLine);
			position.X = Math.Max(0, Math.Min(position.X, range.Width));
			position.Y = Math.Max(0, Math.Min(position.Y, range.Height));
			control.AutoScrollPosition = position;
		}

		public static void OnKeyDown(ScrollableControl control, KeyEventArgs e)
		{
			ScrollType scrollType = ToScrollType(e.KeyData);
			if (scrollType != ScrollType.None && CanScroll(control, scrollType))
			{
				Scroll(control, scrollType);
				e.Handled = true;
			}
		}

		private static ScrollType ToScrollType(Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Left:
					return ScrollType.Left;
				case Keys.Right:
					return ScrollType.Right;
				case Keys.Up:
					return ScrollType.Up;
				case Keys.Down:
					return ScrollType.Down;
				case Keys.PageUp:
					return ScrollType.Up | ScrollType.Page;
				case Keys.PageDown:
					return ScrollType.Down | ScrollType.Page;
				case Keys.Home:
					return ScrollType.Up | ScrollType.End;
				case Keys.End:
					return ScrollType.Down | ScrollType.End;
			}
			return ScrollType.None;
		}

		private static Point GetPosition(ScrollableControl control)
		{
			Point position = control.AutoScrollPosition;
			return new Point(-position.X, -position.Y);
		}

		private static Size GetRange(ScrollableControl control)
		{
			Size size = control.DisplayRectangle.Size - control.ClientSize;
			return new Size(Math.Max(0, size.Width), Math.Max(0, size.Height));
		}
	}
}
