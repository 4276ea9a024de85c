using System;
using CydaRo;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Overlays.Basic.Fill
{
    [Serializable]
    public sealed class ThresholdFillOverlayInstance : OverlayInstance
    {
        #region Constructors
        public ThresholdFillOverlayInstance()
        {
            Init();
        }

        public ThresholdFillOverlayInstance(OverlayPlugin overlay)
            : base(overlay)
        {
            Init();
        }

        private void Init()
        {
            m_trackerItem = new Value3OverlayTrackerItem(this, 0, 3, string.Empty, 1, -1, Strings.sUpper, 2, -1, Strings.sLower);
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

        #region IColorOverlay implementation
        public override bool IsColorDynamic(int nColorPlugin)
        {
            if (nColorPlugin == 3)
            {
                ThresholdFillOverlay thresholdFill = Parent as ThresholdFillOverlay;

                if (base.IsColorDynamic(3) || base.IsColorDynamic(4) || base.IsColorDynamic(5))
                {
                    return true;
                }
                else if (thresholdFill.ShowUpperLine && base.IsColorDynamic(6))
                {
                    return true;
                }
                else if (thresholdFill.ShowLowerLine && base.IsColorDynamic(7))
                {
                    return true;
                }
                return false;
            }
            else
            {
                return base.IsColorDynamic(nColorPlugin);
            }
        }
        #endregion

        #region Tracker
        public override void LinkTrackerItems(ref TrackerItem lastItem)
        {
            AppendTrackerItem(ref lastItem, m_trackerItem);
        }
        #endregion

        #region Private members
        private Value3OverlayTrackerItem m_trackerItem;
        #endregion
    }
}
