using System;
using System.Drawing;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface used for axis when using a TimeValueChart.
	/// </summary>
	public interface IValueAxis : IChartAxis
	{
		/// <summary>
		/// Add to an existing range for axis.
		/// </summary>
		/// <param name="dMinRange"></param>
		/// <param name="dMaxRange"></param>
		bool AddRange (double dMinRange, double dMaxRange);

		/// <summary>
		/// True if we can elect to change scale due to the range of values
		/// in chart.
		/// </summary>
		bool CanScale { get; }

		/// <summary>
		/// Decimal pleces to draw on axis.
		/// </summary>
		int DecimalPlaces { get; }

		/// <summary>
		/// Draw a label.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		/// <param name="dValue">value to draw</param>
		/// <param name="brText">text brush</param>
		/// <param name="brBack">brush for filling background</param>
		void DrawLabel(IChartDraw draw, double dValue, Brush brText, Brush brBack);

		/// <summary>
		/// Max axis value.
		/// </summary>
		double MaxRange { get; }

		/// <summary>
		/// Min axis value.
		/// </summary>
		double MinRange { get; }

		/// <summary>
		/// Translate a value to an offset (in pixels) using a scale.
		/// </summary>
		/// <param name="nOffset">offset value is on</param>
		/// <param name="dValue">value</param>
		/// <param name="scale">scale to use</param>
		bool OffsetFromValue(out int nOffset, double dValue, AxisScale scale);

		/// <summary>
		/// Round points to max scale positions.
		/// </summary>
		bool RoundScale { get; }

		/// <summary>
		/// Axis scale.
		/// </summary>
		AxisScale Scale { get; }

		/// <summary>
		/// Update range based on min/max.
		/// </summary>
		/// <param name="dMinRange"></param>
		/// <param name="dMaxRange"></param>
		bool UpdateRange (double dMinRange, double dMaxRange);

		/// <summary>
		/// Translate an offset to a value using a scale.
		/// </summary>
		/// <param name="dValue">value</param>
		/// <param name="nOffset">offset position</param>
		/// <param name="scale">scle to use</param>
		bool ValueFromOffset(out double dValue, int nOffset, AxisScale scale);
	}
}
