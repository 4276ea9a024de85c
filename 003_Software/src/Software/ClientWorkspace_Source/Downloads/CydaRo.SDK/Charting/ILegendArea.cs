using System;
using System.Drawing;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Interface for drawing a legend area.
	/// </summary>
	public interface ILegendArea : IChartArea
	{
		/// <summary>
		/// Draw a legend key.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		/// <param name="sLegend">legend label</param>
		/// <param name="brText">text brush</param>
		/// <param name="brBack">background brush</param>
		/// <param name="nLabelGap">gap used for padding</param>
		/// <param name="nIndex">index in key list</param>
		/// <param name="nBar">barindex</param>
		void DrawLegend(IChartDraw draw, string sLegend, Brush brText, Brush brBack, int nLabelGap, int nIndex, int nBar);

		/// <summary>
		/// String format used to draw key information.
		/// </summary>
		StringFormat Format { get; }

		/// <summary>
		/// Side for drawing the key information.
		/// </summary>
		ChartSideStyle Side { get; }

		/// <summary>
		/// Calculate minimum size needed to draw all keys.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		/// <param name="sLegend">current legend string</param>
		/// <param name="bColor">true if needs color box</param>
		/// <param name="rcTotal">total size of key area</param>
		/// <param name="nEndOffset">ending offset of key area</param>
		/// <param name="nLabelGap">gap used for padding</param>
		void SizeLegend(IChartDraw draw, string sLegend, bool bColor, ref Rectangle rcTotal, ref int nEndOffset, int nLabelGap);
	}
}
