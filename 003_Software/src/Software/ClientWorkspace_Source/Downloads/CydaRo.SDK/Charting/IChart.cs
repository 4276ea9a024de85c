namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart interface for drawing a chart.
	/// </summary>
	public interface IChart
	{
		/// <summary>
		/// Begin drawing.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		void BeginDraw(IChartDraw draw);

		/// <summary>
		/// Draw chart.
		/// </summary>
		/// <param name="draw">current drawing context</param>
		void Draw(IChartDraw draw);

		/// <summary>
		/// End drawing.
		/// </summary>
		void EndDraw();

		/// <summary>
		/// Initialize chart.
		/// </summary>
		/// <param name="containerInfo">chart container object and help context</param>
		void Init(IChartContainerInfo containerInfo);
	}
}
