using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
	/// <summary>
	/// A bar axis labelled with the times of its bars.
	/// </summary>
	public interface ITimeBarAxis : IBarAxis
	{
	}
}
