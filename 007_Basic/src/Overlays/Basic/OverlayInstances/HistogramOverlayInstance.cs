using System;
using System.Runtime.CompilerServices;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;
using System.Windows.Forms;

namespace GALNENIA.Overlays.Basic.Histogram
{
    [Serializable]
    public class HistogramOverlayInstance : OverlayInstance
    {
        ValueOverlayTrackerItem m_trackerItem;

        public HistogramOverlayInstance()
        {
            __ENCAddToList();
        }
        public HistogramOverlayInstance(OverlayPlugin overlayPlugin)
            : base(overlayPlugin)
        {
            __ENCAddToList();
        }
        void __ENCAddToList()
        {
            m_trackerItem = new ValueOverlayTrackerItem(this, 0,1, string.Empty);
        }
 
        public override void Copy(Object o, Boolean bSet, Boolean bTotal)
        {
            base.Copy(o, bSet, bTotal);
        }

        /// <summary>
        /// Overridden to link 
        /// </summary>
        /// <param name="lastItem">The last tracker item. When called and when this instance now becomes the last tracker it should pass out the instance as the last instance with is passed back to the caller.</param>
        public override void LinkTrackerItems(ref TrackerItem lastItem)
        {
            AppendTrackerItem(ref lastItem, m_trackerItem);
        }
        public override void Clear()
        {
            base.Clear();
        }
    }
}
