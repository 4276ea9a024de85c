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
          GALNENIA.Overlays.Basic.Charting.ChartPoint.ItemInfo,
          GALNENIA.Overlays.Basic.Fill.AreaFillOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.Bar.BarOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.Candlestick.CandlestickOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.Condition.ConditionOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.Fill.ConditionFillOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.Histogram.HistogramOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.Line.LineOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.PointLine.PointLineOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.Fill.RangeFillOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.Text.TextOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.Fill.ThresholdFillOverlay.ItemInfo,
          GALNENIA.Overlays.Basic.ValueGauge.ValueGaugeOverlay.ItemInfo
        };
      }
    }

    public Version Version
    {
      get => VersionInfo.Current;
    }
  }//PluginProvider
}
