using System;
using System.Drawing;
using System.Windows.Forms;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A color with its display name, drawn as a color bar followed by the name.
	/// </summary>
	public class ColorEntry
	{
		public const int BarWidth = 24;

		private Color m_color;
		private string m_name;

		public ColorEntry(Color color)
			: this(color, color.IsNamedColor ? color.Name : string.Format("{0}, {1}, {2}", color.R, color.G, color.B))
		{
		}

		public ColorEntry(Color color, string name)
		{
			m_color = color;
			m_name = (name != null) ? name : string.Empty;
		}

		public static void Draw(Graphics g, Color color, string text, Rectangle bounds, Font font,
			Brush textBrush, Brush backBrush, bool enabled, bool focused)
		{
			g.FillRectangle(backBrush, bounds);

			Rectangle bar = new Rectangle(bounds.Left + 2, bounds.Top + 2,
				Math.Min(BarWidth, Math.Max(bounds.Width - 4, 0)), Math.Max(bounds.Height - 5, 0));
			if (!color.IsEmpty)
			{
				if (color.A < 255)
					g.FillRectangle(Brushes.White, bar);
				using (Brush brush = new SolidBrush(enabled ? color : Color.FromArgb(color.A, SystemColors.GrayText)))
					g.FillRectangle(brush, bar);
			}
			g.DrawRectangle(enabled ? SystemPens.WindowText : SystemPens.GrayText, bar);

			Rectangle rcText = new Rectangle(bar.Right + 2, bounds.Top, Math.Max(bounds.Right - bar.Right - 2, 0), bounds.Height);
			ComboBoxItem.DrawItem(g, text, rcText, font, textBrush, backBrush, enabled, false);

			if (focused)
				ControlPaint.DrawFocusRectangle(g, bounds);
		}

		public Color Color
		{
			get { return m_color; }
		}

		public string Name
		{
			get { return m_name; }
		}

		public override string ToString()
		{
			return m_name;
		}
	}
}
