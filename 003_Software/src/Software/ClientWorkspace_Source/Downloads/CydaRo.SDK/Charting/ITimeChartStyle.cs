using System.Drawing;
using System.Windows.Forms;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface used with IChartControl type controls to set various values used by the chart
	/// controls.
	/// </summary>
	public interface ITimeChartStyle
	{
		/// <summary>
		/// Bar pad.
		/// </summary>
		int BarPad { get; set; }

		/// <summary>
		/// Bar scale.
		/// </summary>
		int BarScale { get; set; }

		/// <summary>
		/// Cursor lbel back color.
		/// </summary>
		Color CursorLabelBackColor { get; set; }

		/// <summary>
		/// Cursor label text color.
		/// </summary>
		Color CursorLabelTextColor { get; set; }

		/// <summary>
		/// Grid color.
		/// </summary>
		Color GridColor { get; set; }

		/// <summary>
		/// Session break color.
		/// </summary>
		Color SessionBreaksColor { get; set; }

		/// <summary>
		/// Show cursor label.
		/// </summary>
		bool ShowCursorLabel { get; set; }

		/// <summary>
		/// Show crosshairs.
		/// </summary>
		bool ShowCrosshairs { get; set; }

		/// <summary>
		/// Show grid.
		/// </summary>
		bool ShowGrid { get; set; }

		/// <summary>
		/// Show legend.
		/// </summary>
		bool ShowLegend { get; set; }

		/// <summary>
		/// Show session breaks.
		/// </summary>
		bool ShowSessionBreaks { get; set; }

		/// <summary>
		/// Show time area.
		/// </summary>
		bool ShowTimeArea { get; set; }

		/// <summary>
		/// Show value labels.
		/// </summary>
		bool ShowValueLabels { get; set; }

		/// <summary>
		/// Show value labels on left side of chart.
		/// </summary>
		bool ShowValuesOnLeft { get; set; }

		/// <summary>
		/// Show value labels on right side of chart.
		/// </summary>
		bool ShowValuesOnRight { get; set; }

		/// <summary>
		/// Time area back color.
		/// </summary>
		Color TimeAreaBackColor { get; set; }

		/// <summary>
		/// Time area lines color.
		/// </summary>
		Color TimeAreaLinesColor { get; set; }

		/// <summary>
		/// Time area text color.
		/// </summary>
		Color TimeAreaTextColor { get; set; }

		/// <summary>
		/// Value area back color.
		/// </summary>
		Color ValueAreaBackColor { get; set; }

		/// <summary>
		/// Value area lines color.
		/// </summary>
		Color ValueAreaLinesColor { get; set; }

		/// <summary>
		/// Value area text color.
		/// </summary>
		Color ValueAreaTextColor { get; set; }
	}
}
