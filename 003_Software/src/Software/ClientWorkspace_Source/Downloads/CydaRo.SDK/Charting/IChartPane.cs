using System;
using System.Drawing;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart pane.
	/// </summary>
	public interface IChartPane
	{
		/// <summary>
		/// Adjusted height in pixels.
		/// </summary>
		int AdjustedHeight { get; set; }

		/// <summary>
		/// Adjusted width in pixels.
		/// </summary>
		int AdjustedWidth { get; set; }

		/// <summary>
		/// Bounds (main area only, not including axises)
		/// </summary>
		Rectangle Bounds { get; set; }

		/// <summary>
		/// Cursor label back brush to use to draw the cursor label.
		/// </summary>
		Brush CursorLabelBackBrush { get; }

		/// <summary>
		/// Cursor label back color.
		/// </summary>
		Color CursorLabelBackColor { get; }

		/// <summary>
		/// Cursor label text brush to use to draw the cursor label.
		/// </summary>
		Brush CursorLabelTextBrush { get; }

		/// <summary>
		/// Cursor label text color.
		/// </summary>
		Color CursorLabelTextColor { get; }

		/// <summary>
		/// Cursor label style.
		/// </summary>
		CursorLabelStyle CursorStyle { get; }

		/// <summary>
		/// Default overlay range type.
		/// </summary>
		OverlayRange DefaultRange { get; }

		/// <summary>
		/// Get a particular axis from its type.
		/// </summary>
		/// <param name="type">type of axis</param>
		/// <returns>axis or null if it cannot be determined</returns>
		IChartAxis GetAxis(ChartAxisType type);

		/// <summary>
		/// Legend area.
		/// </summary>
		ILegendArea LegendArea { get; }

		/// <summary>
		/// Overlay area.
		/// </summary>
		IOverlayArea OverlayArea { get; }

		/// <summary>
		/// Type of chart pane.
		/// </summary>
		ChartPaneType PaneType { get; }

		/// <summary>
		/// Total area (includes all axises)
		/// </summary>
		Rectangle TotalArea { get; set; }

		/// <summary>
		/// Title area.
		/// </summary>
		ITitleArea TitleArea { get; }

		/// <summary>
		/// X axis
		/// </summary>
		IChartAxis XAxis { get; }

		/// <summary>
		/// X axis number 2.
		/// </summary>
		IChartAxis XAxis2 { get; }

		/// <summary>
		/// Y axis
		/// </summary>
		IChartAxis YAxis { get; }

		/// <summary>
		/// Y axis number 2.
		/// </summary>
		IChartAxis YAxis2 { get; }
	}
}
