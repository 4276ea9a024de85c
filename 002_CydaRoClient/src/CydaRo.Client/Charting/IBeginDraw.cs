using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// An object that prepares for a paint and releases what it cached after it.
	/// </summary>
	public interface IBeginDraw
	{
		void BeginDraw(IChartDraw draw);

		void EndDraw();
	}
}
