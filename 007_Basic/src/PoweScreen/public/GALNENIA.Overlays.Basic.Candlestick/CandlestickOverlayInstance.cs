using System;
using CydaRo;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Analytics;

namespace GALNENIA.Overlays.Basic.Candlestick
{
    [Serializable]
    public class CandlestickOverlayInstance : OverlayInstance
    {
        #region Constructors
        public CandlestickOverlayInstance()
        {
            Init();
        }

        public CandlestickOverlayInstance(OverlayPlugin overlay)
            : base(overlay)
        {
            Init();
        }

        private void Init()
        {
            m_trackerItem = new SymbolOverlayTrackerItem(this);
        }
        #endregion

        #region Clear
        public override void Clear()
        {
            base.Clear();
        }
        #endregion

        #region Copy
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            base.Copy(o, bSet, bTotal);
        }
        #endregion

        #region Tracker
        public override void LinkTrackerItems(ref TrackerItem lastItem)
        {
            AppendTrackerItem(ref lastItem, m_trackerItem);
        }
        #endregion

        #region Private members
        private SymbolOverlayTrackerItem m_trackerItem;
        #endregion
    }
}
