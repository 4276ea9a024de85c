using System;
using CydaRo.SDK.Plugins;

namespace GALNENIA.Overlays.Basic.Bar
{
    [Serializable]
    public class BarOverlayInstance : OverlayInstance
    {
        private SymbolOverlayTrackerItem m_trackerItem;

        public BarOverlayInstance()
        {
            m_trackerItem = new SymbolOverlayTrackerItem(this);
        }

        public BarOverlayInstance(OverlayPlugin overlay)
            : base(overlay)
        {
            m_trackerItem = new SymbolOverlayTrackerItem(this);
        }

        public override void LinkTrackerItems(ref TrackerItem lastItem)
        {
            AppendTrackerItem(ref lastItem, m_trackerItem);
        }
    }
}
