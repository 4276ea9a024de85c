namespace GALNENIA.Overlays.Basic.Fill
{
  using System;

  using CydaRo.SDK;
  using CydaRo.SDK.Controls;
  using CydaRo.SDK.Plugins;
  using CydaRo.SDK.Analytics;

  using System.Xml.Serialization;
  using System.Drawing.Design;
  using System.Windows.Forms;

  using System.ComponentModel.Design;

  using System.Drawing.Drawing2D;

[Serializable]
  public sealed class RangeFillOverlayInstance:OverlayInstance{
    Value2OverlayTrackerItem m_trackerItem;

    public RangeFillOverlayInstance()
    {
      InitTrackerItem();
    }

    public RangeFillOverlayInstance(OverlayPlugin overlay):base(overlay)
		{
      InitTrackerItem();
    }

    void InitTrackerItem() {
      m_trackerItem = new Value2OverlayTrackerItem(this, 0, 2,
        PropertyCaption.High, 1, -1, PropertyCaption.Low);
    }//InitTrackerItem

		public override void Clear()
		{
			base.Clear();
		}//Clear

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			base.Copy(o, bSet, bTotal);
		}//Copy

    public override bool IsColorDynamic(int nColorPlugin)
    {
      if (nColorPlugin != 2)
        return base.IsColorDynamic(nColorPlugin);

      RangeFillOverlay overlay = Parent as RangeFillOverlay;
      if (base.IsColorDynamic(2))
        return true;
      else if (overlay.ShowHighEdge && base.IsColorDynamic(3))
        return true;
      else if (overlay.ShowLowEdge && base.IsColorDynamic(4))
        return true;
      else
        return false;
    }//IsColorDynamic
    
    public override void LinkTrackerItems(ref TrackerItem lastItem)
    {
      AppendTrackerItem(ref lastItem, m_trackerItem);
    }//LinkTrackerItems
  }//RangeFillOverlayInstance
}
