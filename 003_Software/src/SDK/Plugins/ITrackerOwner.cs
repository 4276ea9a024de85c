using System;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// A cell that shows a tracker and the bar it tracks.
	/// </summary>
	public interface ITrackerOwner
	{
		int Bar { get; }

		DateTime BarTime { get; }

		Tracker Tracker { get; set; }

		bool CanScroll(ScrollType scrollType);

		void DoScroll(ScrollType scrollType);

		void SetBar(int nBar, DateTime timBar);
	}
}
