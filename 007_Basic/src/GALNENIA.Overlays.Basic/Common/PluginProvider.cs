namespace GALNENIA.Overlays.Basic.Common
{
  using System;
  using CydaRo.SDK.Plugins;

  public class PluginProvider:IPluginProvider
  {
    public PluginProvider()
    {
    }

    public PluginItem[] Items
    {
      get
      {
        return new PluginItem[] {
          GALNENIA.Overlays.Basic.Charting.ChartFill.ItemInfo,
          GALNENIA.Overlays.Basic.Charting.ChartLine.ItemInfo,
          GALNENIA.Overlays.Basic.Charting.ChartPoint.StandardItem,
          GALNENIA.Overlays.Basic.Fill.AreaFillOverlay.PluginInfo,
          GALNENIA.Overlays.Basic.Bar.BarOverlay.au,
          GALNENIA.Overlays.Basic.Candlestick.CandlestickOverlay.az,
          GALNENIA.Overlays.Basic.Condition.ConditionOverlay.aj,
          GALNENIA.Overlays.Basic.Fill.ConditionFillOverlay.m_item,
          GALNENIA.Overlays.Basic.Histogram.HistogramOverlay.PluginItem,
          GALNENIA.Overlays.Basic.Line.LineOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.PointLine.PointLineOverlay.sItem,
          GALNENIA.Overlays.Basic.Fill.RangeFillOverlay.PluginInfo,
          GALNENIA.Overlays.Basic.Text.TextOverlay.ah,
          GALNENIA.Overlays.Basic.Fill.ThresholdFillOverlay.sm_item,
          GALNENIA.Overlays.Basic.ValueGauge.ValueGaugeOverlay.StaticInfo
        };
      }
    }

    public Version Version
    {
      get => VersionInfo.Current;
    }
  }//PluginProvider
}
