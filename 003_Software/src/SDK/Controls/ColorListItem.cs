using System;
using System.Drawing;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A color entry of the color list box.
	/// </summary>
	public class ColorListItem : ColorEntry, IComparable<ColorListItem>
	{
		public const int BarHeight = 16;

		public ColorListItem(Color color)
			: base(color)
		{
		}

		public static void Draw(Graphics g, Color color, string text, Rectangle bounds, Font font,
			Color textColor, Color backColor, bool enabled, bool focused)
		{
			using (Brush textBrush = new SolidBrush(textColor))
			using (Brush backBrush = new SolidBrush(backColor))
				ColorEntry.Draw(g, color, text, bounds, font, textBrush, backBrush, enabled, focused);
		}

		public int CompareTo(ColorListItem other)
		{
			return string.Compare(Name, (other != null) ? other.Name : null, StringComparison.CurrentCultureIgnoreCase);
		}
	}
}
