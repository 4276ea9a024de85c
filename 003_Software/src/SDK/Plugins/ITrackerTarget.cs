using CydaRo.SDK.Links;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A cell whose overlays supply the tracker's items.
	/// </summary>
	public interface ITrackerTarget
	{
		bool IsTracking { get; }

		ICellLink TrackerCellLink { get; }

		bool LinkTrackerItems(ref TrackerItem item, ref TrackerItem rootItem, TrackerItem topItem);

		void UpdateTracker();
	}
}
