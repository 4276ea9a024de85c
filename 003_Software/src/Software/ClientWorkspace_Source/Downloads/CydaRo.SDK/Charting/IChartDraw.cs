using System.Drawing;

using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart draw context.
	/// </summary>
	public interface IChartDraw
	{
		/// <summary>
		/// Active (selected) back color.
		/// </summary>
		Color ActiveBackColor { get; }

		/// <summary>
		/// Active (selected) error back color.
		/// </summary>
		Color ActiveErrorBackColor { get; }

		/// <summary>
		/// Active (selected) label back color.
		/// </summary>
		Color ActiveLabelBackColor { get; }

		/// <summary>
		/// Active (selected) text color.
		/// </summary>
		Color ActiveTextColor { get; }

		/// <summary>
		/// Brush to use to draw areas of the chart.
		/// </summary>
		Brush BackBrush { get; }

		/// <summary>
		/// Bar index into the current set of bars.
		/// </summary>
		int Bar { get; }

		/// <summary>
		/// IBars interface to bars.
		/// </summary>
		IBars Bars { get; }
	
		/// <summary>
		/// The bar index to draw next value.
		/// This is not the same as the current bar index, use this when drawing a line for example.
		/// </summary>
		int BarsIndex { get; }

		/// <summary>
		/// Begin clipping.  Must be used in pairs with EndClip.
		/// </summary>
		/// <param name="rcBounds">clipping bounds</param>
		/// <returns>clipping state</returns>
		ClipState BeginClip(Rectangle rcBounds);

		/// <summary>
		/// Clip bounds.
		/// </summary>
		Rectangle ClipBounds { get; }

		/// <summary>
		/// Display information.
		/// </summary>
		IDisplayInfo DisplayInfo { get; }

		/// <summary>
		/// If true then drawing is being fully redrawn.
		/// </summary>
		bool DrawAll { get; set; }

		/// <summary>
		/// Draw key squares, tick labels, etc.
		/// </summary>
		bool DrawLabels { get; set; }

		/// <summary>
		/// Draw the overlay key information.
		/// </summary>
		bool DrawLegends { get; set; }

		/// <summary>
		/// Draw selection handles when appropriate.
		/// </summary>
		bool DrawSelection { get; set; }

		/// <summary>
		/// End clipping.  Must be paired with a BeginClip.
		/// </summary>
		/// <param name="clipState">clipping to restore</param>
		void EndClip(ClipState clipState);

		/// <summary>
		/// Error back brush.
		/// </summary>
		Brush ErrorBackBrush { get; }

		/// <summary>
		/// Error text brush.
		/// </summary>
		Brush ErrorTextBrush { get; }

		/// <summary>
		/// Current font to draw with.
		/// </summary>
		Font Font { get; }

		/// <summary>
		/// Font height.
		/// </summary>
		int FontHeight { get; }

		/// <summary>
		/// For each overlay type, the data series accessed by the offset property
		/// of an IProviderSource.
		/// </summary>
		/// <param name="nOffset">source</param>
		/// <returns>series of data</returns>
		/// <seealso cref="IChartDraw.Instance" />
		ISeries GetValues(int nOffset);

		/// <summary>
		/// Graphics interface.
		/// </summary>
		Graphics Graphics { get; }

		/// <summary>
		/// Hit test a line.
		/// </summary>
		/// <param name="pt">point to test</param>
		/// <param name="nX">line position 1</param>
		/// <param name="nY">line position 1</param>
		/// <param name="nX2">line position 2</param>
		/// <param name="nY2">line position 2</param>
		/// <param name="nThickness">thickness of line</param>
		/// <returns>a match type</returns>
		HitTestMatch HitTestLine(Point pt, int nX, int nY, int nX2, int nY2, int nThickness);

		/// <summary>
		/// Hit test a rectangle.
		/// </summary>
		/// <param name="pt">point to test</param>
		/// <param name="rc">rectangle</param>
		/// <returns>a match type</returns>
		HitTestMatch HitTestRect(Point pt, Rectangle rc);

		/// <summary>
		/// Overlay instance holds basic data for drawing such as bounds of area, visibility, etc.
		/// </summary>
		/// <seealso cref="OverlayInstance" />
		OverlayInstance Instance { get; set; }

		/// <summary>
		/// Legend label back brush.
		/// </summary>
		Brush LabelBackBrush { get; }

		/// <summary>
		/// Legend label text brush.
		/// </summary>
		Brush LabelTextBrush { get; }

		/// <summary>
		/// Maximum bar to draw.
		/// </summary>
		int MaxBar { get; }

		/// <summary>
		/// Chart pane to use to draw.
		/// </summary>
		IChartPane Pane { get; }

		/// <summary>
		/// Clip rectangle set up with a pane.
		/// </summary>
		Rectangle PaneClip { get; }

		/// <summary>
		/// Standard chart text drawing brush.
		/// </summary>
		Brush TextBrush { get; }

		/// <summary>
		/// IQuotes interface.
		/// </summary>
		IQuotes Quotes { get; }

		/// <summary>
		/// Current ticker string.
		/// </summary>
		string Ticker { get; }

		/// <summary>
		/// Current ticker object.
		/// </summary>
		IProviderChild TickerObject { get; }

		/// <summary>
		/// Update back brush.
		/// </summary>
		Brush UpdateBackBrush { get; }

		/// <summary>
		/// Update text brush.
		/// </summary>
		Brush UpdateTextBrush { get; }
	}
}
