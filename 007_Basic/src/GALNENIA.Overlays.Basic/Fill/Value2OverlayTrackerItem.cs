namespace GALNENIA.Overlays.Basic.Fill
{
  using System;
  using System.Drawing;
  using CydaRo.SDK;
  using CydaRo.SDK.Plugins;

  /// <summary>
  /// Tracker item of an overlay with two values: the first as its label, the second indented below it.
  /// </summary>
  [Serializable]
  public sealed class Value2OverlayTrackerItem:TrackerItem{
    OverlayInstance m_instance;
    int m_nValue, m_nColor, m_nValue2, m_nColor2;
    string m_sSuffix, m_sSuffix2;

    public Value2OverlayTrackerItem(OverlayInstance instance, int nValue, int nColor, string sSuffix,
      int nValue2, int nColor2, string sSuffix2)
    {
      m_instance = instance;
      m_nValue = nValue;
      m_nColor = nColor;
      m_sSuffix = sSuffix;
      m_nValue2 = nValue2;
      m_nColor2 = nColor2;
      m_sSuffix2 = sSuffix2;
    }

    public override void Draw(TrackerDraw trackerDraw)
    {
      Rectangle rcClip = trackerDraw.ClipBounds;
      int nTop = trackerDraw.Top;
      if (nTop >= rcClip.Bottom)
        return;
      int nValuesIndex = m_instance.ValuesIndex;
      int nBar = trackerDraw.Bar;
      IBars bars = m_instance.DataIndex != -1 && nValuesIndex != -1 ? trackerDraw.DisplayInfo.Bars(m_instance.DataIndex) : null;
      if (bars != null)
      {
        try
        {
          bars.EnterLock();
          nBar = trackerDraw.GetActualBar(bars);
        }
        finally
        {
          bars.ExitLock();
        }
      }
      if (rcClip.Left < trackerDraw.ValueLeft)
      {
        trackerDraw.DrawOverlayLabel(m_instance, m_nValue, nBar, true, m_sSuffix);
        try
        {
          trackerDraw.Indent();
          trackerDraw.DrawOverlayLabel(m_instance, m_nValue2, nBar, false, m_sSuffix2);
        }
        finally
        {
          trackerDraw.Unindent();
        }
      }
      if (rcClip.Right > trackerDraw.ValueLeft && nValuesIndex != -1)
      {
        trackerDraw.Top = nTop;
        trackerDraw.DrawSourceValue(nValuesIndex + m_nValue, nBar);
        trackerDraw.DrawSourceValue(nValuesIndex + m_nValue2, nBar);
      }
      trackerDraw.Top = nTop + GetHeight(trackerDraw);
    }//Draw

    public override int GetHeight(TrackerDraw trackerDraw)
    {
      return 2 * trackerDraw.DefaultHeight;
    }

    public override int GetLabelWidth(TrackerDraw trackerDraw)
    {
      int nWidth = GetLabelWidth(trackerDraw, m_instance, m_nValue, true, m_sSuffix);
      try
      {
        trackerDraw.Indent();
        return Math.Max(nWidth, GetLabelWidth(trackerDraw, m_instance, m_nValue2, true, m_sSuffix2));
      }
      finally
      {
        trackerDraw.Unindent();
      }
    }

    public override void RemoveFromTracker()
    {
      m_instance.RemoveTrackerItem(this);
    }

    public override void UpdateStyle()
    {
      DynamicLabel = m_instance.IsColorDynamic(m_nColor) || m_instance.IsColorDynamic(m_nColor2);
    }
  }//Value2OverlayTrackerItem
}
