namespace GALNENIA.Overlays.Basic.Text;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using System;
using System.Drawing;

[Serializable]
public class TextOverlayTrackerItem:TrackerItem
{
  TextOverlayInstance m_instance;
  int m_nColor = -1;
  int m_nSource = -1;

  public TextOverlayTrackerItem()
  {
  }

  public TextOverlayTrackerItem(
    TextOverlayInstance instance,
    int nSource,
    int nColor
  ) {
    m_instance = instance;
    m_nSource = nSource;
    m_nColor = nColor;
  }

  public override void Draw(TrackerDraw trackerDraw)
  {
    Rectangle rect = trackerDraw.ClipBounds;
    int nTop = trackerDraw.Top;
    if (nTop >= rect.Bottom)
      return;

    string strValue;
    TextOverlayData data = TextBoxData;
    if (data != null)
      strValue = data.DisplayText;
    else
      strValue = PSString.NotAvailable;


    //Draw Label
    if (rect.Left < trackerDraw.ValueLeft)
      trackerDraw.DrawOverlayLabel(m_instance, m_nSource, trackerDraw.Bar, false, string.Empty);

    if (rect.Right > trackerDraw.ValueLeft)
    {
      trackerDraw.Top = nTop;
      trackerDraw.DrawValue(strValue);
    }

    trackerDraw.Top = nTop + trackerDraw.DefaultHeight;
  }//Draw

  public override bool ShowParent {
    set {
      base.ShowParent = value;

      OverlayPlugin overlay = m_instance.OverlayPlugin;
      overlay.Hidden = value;
    }
  }

  public TextOverlayData TextBoxData {
    get => m_instance == null ? null : m_instance.TextBoxData;
  }

  public override int GetLabelWidth(TrackerDraw trackerDraw) =>
    GetLabelWidth(trackerDraw, m_instance, m_nSource, true, string.Empty);

  public override int GetValueWidth(TrackerDraw trackerDraw) {
    TextOverlayData data = TextBoxData;
    if (data != null) {
      int nWidth = trackerDraw.MeasureLabelWidth(data.DisplayText);
      return Math.Max(trackerDraw.DefaultValueWidth, nWidth);
    }
    return trackerDraw.DefaultValueWidth;
  }//GetValueWidth

  public override void RemoveFromTracker() {
    if (m_instance != null)
      m_instance.RemoveTrackerItem(this);
    else
      Unlink();
  }//RemoveFromTracker

  public override void UpdateStyle() {
    DynamicLabel = m_instance != null && m_instance.IsColorDynamic(m_nColor);
  }//UpdateStyle
}//TextOverlayTrackerItem
