using System;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Overlays.Basic.ValueGauge
{
	[Serializable]
	public sealed class ValueGaugeOverlayTrackerItem : ValueOverlayTrackerItem
	{
		public ValueGaugeOverlayTrackerItem(ValueGaugeOverlayInstance instance)
			: base(instance, 0, 1, string.Empty)
		{
		}
	}
}
