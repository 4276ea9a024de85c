namespace GALNENIA.Overlays.Basic.Fill
{
    using CydaRo.SDK;
    using CydaRo.SDK.Messages;
    using CydaRo.SDK.Plugins;
    using System;

    [Serializable]
    public sealed class AreaFillOverlayInstance : OverlayInstance
    {
        private ValueOverlayTrackerItem m_trackerItem;

        public AreaFillOverlayInstance()
        {
            this.InitializeTrackerItem();
        }

        public AreaFillOverlayInstance(OverlayPlugin plugin)
            : base(plugin)
        {
            this.InitializeTrackerItem();
        }

        public override void Clear()
        {
            base.Clear();
        }

        public override void Copy(object o, bool bSet, bool bTotal)
        {
            base.Copy(o, bSet, bTotal);
        }

        public override bool IsColorDynamic(int nColorPlugin)
        {
            if (nColorPlugin != 1)
            {
                return base.IsColorDynamic(nColorPlugin);
            }
            AreaFillOverlay parent = this.Parent as AreaFillOverlay;
            if (base.IsColorDynamic(1))
            {
                return true;
            }
            return (parent.ShowEdge && base.IsColorDynamic(2));
        }

        public override void LinkTrackerItems(ref TrackerItem lastItem)
        {
            AppendTrackerItem(ref lastItem, this.m_trackerItem);
        }

        private void InitializeTrackerItem()
        {
            this.m_trackerItem = new ValueOverlayTrackerItem(this, 0, 1, string.Empty);
        }
    }
}
