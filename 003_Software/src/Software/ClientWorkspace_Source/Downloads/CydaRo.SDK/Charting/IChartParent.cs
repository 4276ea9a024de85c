using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart parent interface.
	/// </summary>
	public interface IChartParent
	{
		/// <summary>
		/// Get or set bounds for chart component.
		/// </summary>
		Rectangle ChartBounds { get; }

		/// <summary>
		/// Chart draw.
		/// </summary>
		IChartDraw ChartDraw { get; }

		/// <summary>
		/// True if a chart invalidation is needed.
		/// </summary>
		bool ChartNeedsFixing { get; set; }

		/// <summary>
		/// Get chart control.
		/// </summary>
		Control Control { get; }
	}
}
