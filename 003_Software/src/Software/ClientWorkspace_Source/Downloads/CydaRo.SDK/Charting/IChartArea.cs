using System.Drawing;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for drawing any chart area.
	/// </summary>
	public interface IChartArea
	{
		/// <summary>
		/// Back brush.  This is the brush to use to fill the area.
		/// </summary>
		Brush BackBrush { get; }

		/// <summary>
		/// Back color.
		/// </summary>
		Color BackColor { get; }

		/// <summary>
		/// Bounds of the area.
		/// </summary>
		Rectangle Bounds { get; }

		/// <summary>
		/// Font to use to draw the area.
		/// </summary>
		Font Font { get;}

		/// <summary>
		/// If true the area can be shown, should not be drawn if false.
		/// </summary>
		bool Show { get; }

		/// <summary>
		/// Text brush.  This is the brush to use to draw any text in the area.
		/// </summary>
		Brush TextBrush { get; }

		/// <summary>
		/// Text color.
		/// </summary>
		Color TextColor { get; }
	}
}
