using System;
using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart overlay interface.
	/// </summary>
	public interface IOverlay
	{
		/// <summary>
		/// Overlay can draw in a box (non owner size) chart.
		/// </summary>
		bool AllowBox { get; }

		/// <summary>
		/// Overlay can draw in a chart (owner size) chart.
		/// </summary>
		bool AllowChart { get; }

		/// <summary>
		/// Default font scale.
		/// </summary>
		double DefaultFontScale { get; }

		/// <summary>
		/// Draw key squares.
		/// </summary>
		/// <param name="g">graphics surface</param>
		/// <param name="displayInfo">display information</param>
		/// <param name="rcSquare">square rectangle</param>
		/// <param name="instance">current overlay instance</param>
		/// <param name="nIndex">legend index</param>
		/// <param name="nBar">current bar</param>
		/// <param name="clrDefault">default color</param>
		/// <param name="brBack">brush to use in filling background</param>
		void DrawLegendSquare(Graphics g, IDisplayInfo displayInfo, Rectangle rcSquare, OverlayInstance instance, int nIndex, int nBar,
			Color clrDefault, Brush brBack);

		/// <summary>
		/// Overlay can draw bars (high/low stick or candlestick)
		/// </summary>
		bool HasBars { get; }

		/// <summary>
		/// Overlay draws display text in legend.
		/// </summary>
		bool HasDisplayText { get; }

		/// <summary>
		/// Overlay has legend squares.
		/// </summary>
		bool HasLegendSquare { get; }

		/// <summary>
		/// Overlay draws using vertical axis.
		/// </summary>
		bool HasValueAxis { get; }

		/// <summary>
		/// Type of pane the overlay fits into.
		/// </summary>
		ChartPaneType PaneType { get; }
	}
}
