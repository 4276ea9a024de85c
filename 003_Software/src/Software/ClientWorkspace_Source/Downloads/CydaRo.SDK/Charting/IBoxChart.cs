using System.Windows.Forms;
using System.Drawing;

using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart interface for owner size chart.
	/// </summary>
	public interface IBoxChart : IChart
	{
		/// <summary>
		/// Begin box drawing.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		void BeginBoxDraw(IChartDraw draw);

		/// <summary>
		/// Begin sizing a chart overlay in the container.
		/// </summary>
		void BeginSizing();

		/// <summary>
		/// Draw box area.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		void EndBoxDraw(IChartDraw draw);

		/// <summary>
		/// End sizing a chart overlay in the container.
		/// </summary>
		/// <returns>return true if needs update</returns>
		bool EndSizing();

		/// <summary>
		/// Get a bar index given a point.
		/// </summary>
		/// <param name="pt">point to test</param>
		/// <param name="rcBounds">chart bounds</param>
		/// <returns>current bar or int.MinValue if out of range</returns>
		int GetBarFromPoint(Point pt, Rectangle rcBounds);

		/// <summary>
		/// Get minimum height for drawing overlay.
		/// </summary>
		/// <param name="g">current graphics surface</param>
		/// <returns>minimum height in pixels</returns>
		int GetMinHeight(Graphics g);

		/// <summary>
		/// Get minimum width for drawing overlay.
		/// </summary>
		/// <param name="g">current graphics surface</param>
		/// <returns>minimum width in pixels</returns>
		int GetMinWidth(Graphics g);

		/// <summary>
		/// Move the drawing to a mouse point.
		/// </summary>
		/// <param name="pt">mouse point to test</param>
		/// <param name="rcBounds">bounds of chart area</param>
		void MoveMouse(Point pt, Rectangle rcBounds);

		/// <summary>
		/// First overlay instance.
		/// </summary>
		Overlay Overlay { get; set; }

		/// <summary>
		/// Update drawing based on mouse movement.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		/// <param name="rcClip">clipping bounds</param>
		/// <param name="pt">mouse point to test</param>
		/// <param name="rcBounds">bounds of chart area</param>
		void UpdateMouse(IChartDraw draw, Rectangle rcClip, Point pt, Rectangle rcBounds);

		/// <summary>
		/// Update sizing of overlay.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		/// <param name="bUpdateRange">true to update overlay range</param>
		/// <param name="totalSize">working size of overlay</param>
		void UpdateSizing(IChartDraw draw, bool bUpdateRange, OverlaySize totalSize);
	}
}
