using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Charting
{
	/// <summary>
	/// Chart container info.
	/// </summary>
	public interface IChartContainerInfo
	{
		/// <summary>
		/// Chart parent.
		/// </summary>
		IChartParent ChartParent { get; }
	}
}
