using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// An axis that finds the stacked value under a point of a chart pane.
	/// </summary>
	public interface IStackHitTest
	{
		int HitTestStack(IChartPane pane, int x, int y, int nMode);

		int HitTestStackSize(IChartPane pane, int x, int y, int nMode);
	}
}
