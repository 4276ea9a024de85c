using System.Drawing;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface used with IOwnerSizeChartControl type controls to set various values used by the chart
	/// controls.
	/// </summary>
	public interface IBoxChartStyle
	{
		/// <summary>
		/// Back color used by the control.
		/// </summary>
		Color BackColor { get; set; }

		/// <summary>
		/// Text color used by the control.
		/// </summary>
		Color TextColor { get; set; }

		/// <summary>
		/// Key back color used by the control.
		/// </summary>
		Color TickerBackColor { get; set; }

		/// <summary>
		/// Key text color used by the control.
		/// </summary>
		Color TickerTextColor { get; set; }
	}
}
