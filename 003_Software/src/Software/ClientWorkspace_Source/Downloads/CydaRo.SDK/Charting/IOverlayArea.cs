using System;
using System.Drawing;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for drawing overlay area.
	/// </summary>
	public interface IOverlayArea : IChartArea
	{
		/// <summary>
		/// Bottom half values.
		/// </summary>
		int BottomHalfValues { get; set; }

		/// <summary>
		/// Clipping rectangle.
		/// </summary>
		CrosshairClip CrosshairClip { get; }

		/// <summary>
		/// Current crosshair type.
		/// </summary>
		CrosshairType CrosshairType { get; }

		/// <summary>
		/// Draw a selection handle (trackbar).
		/// </summary>
		/// <param name="draw">current drawing context</param>
		/// <param name="nX">x position</param>
		/// <param name="nY">y position</param>
		void DrawSelectionHandle(IChartDraw draw, int nX, int nY);

		/// <summary>
		/// Draw overlay ticker.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		/// <param name="rcBounds">bounds of the ticker</param>
		Size DrawTicker(IChartDraw draw, Rectangle rcBounds);

		/// <summary>
		/// Draw overlay ticker.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		/// <param name="rcBounds">bounds of the ticker</param>
		/// <param name="brText">text brush</param>
		/// <param name="brBack">back brush</param>
		Size DrawTicker(IChartDraw draw, Rectangle rcBounds, Brush brText, Brush brBack);

		/// <summary>
		/// Range area.
		/// </summary>
		Rectangle RangeArea { get; }

		/// <summary>
		/// How much space to use in padding for slector.
		/// </summary>
		int SelectionSpacing { get; }

		/// <summary>
		/// Stacked values.
		/// </summary>
		int StackedValues { get; set; }

		/// <summary>
		/// Y position of stacked value.
		/// </summary>
		int StackedValueY { get; set; }

		/// <summary>
		/// Ticker back brush.
		/// </summary>
		Brush TickerBackBrush { get; }

		/// <summary>
		/// Ticker back color.
		/// </summary>
		Color TickerBackColor { get; }

		/// <summary>
		/// Ticker text brush.
		/// </summary>
		Brush TickerTextBrush { get; }

		/// <summary>
		/// Ticker text color.
		/// </summary>
		Color TickerTextColor { get; }

		/// <summary>
		/// Top half values.
		/// </summary>
		int TopHalfValues { get; set; }

		/// <summary>
		/// Total range area.
		/// </summary>
		Rectangle TotalRangeArea { get; }

		/// <summary>
		/// Value stack area.
		/// </summary>
		Rectangle ValueStack { get; }
	}
}
