using System;
using System.Drawing;
using CydaRo;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Charting;

namespace GALNENIA.Overlays.Basic.PointLine
{
    [Serializable]
    public class PointLineOverlayInstance : OverlayInstance
    {
        #region Constructors
        public PointLineOverlayInstance()
        {
            Init();
        }

        public PointLineOverlayInstance(OverlayPlugin overlay)
            : base(overlay)
        {
            Init();
        }

        private void Init()
        {
            m_trackerItem = new ValueOverlayTrackerItem(this, 0, 1, string.Empty);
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
            if (nColorPlugin == 1)
            {
                PointLineOverlay pto = Parent as PointLineOverlay;

                if (base.IsColorDynamic(1))
                {
                    return true;
                }
                else if (pto.ShowLine && base.IsColorDynamic(2))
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
            int colorIndex = 1;
            IPointLineOverlay plo = Parent as IPointLineOverlay;
            if (plo != null)
            {
                ChartPointPlugin point = plo.Point;
                if (point != null)
                {
                    PointFill fill = point.PointFill;
                    if (fill == PointFill.Framed)
                        colorIndex = 2;
                }
            }
            m_trackerItem.ColorIndex = colorIndex;
            AppendTrackerItem(ref lastItem, m_trackerItem);
        }
        #endregion

        #region Private members
        private ValueOverlayTrackerItem m_trackerItem;
        #endregion
    }
}
