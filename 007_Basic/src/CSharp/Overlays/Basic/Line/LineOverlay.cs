namespace GALNENIA.Overlays.Basic.Line;
using GALNENIA.Overlays.Basic.Common;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Plugins;
using A;
using CydaRo.Client.FEZAV;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

[Serializable]
public class LineOverlay : OverlayPlugin, ILineOverlay, IPluginListParent
{
  public const long VERSION = 274435;

  const LineOverlayStyle m_DefaultStyle = LineOverlayStyle.Default;

  const int SourceIndex = 0;
  const int LineIndex = 1;

  LineOverlayPluginList m_pluginList;
  LineOverlayStyle m_style;

  public LineOverlay()
  {
  }

  public static readonly PluginItem ItemInfo = new (
    typeof(LineOverlay),
    PluginType.Overlay,
    PluginNames.LineOverlay,
    VERSION);

  public override void Draw(IChartDraw draw)
  {
    LineOverlayInstance instance = draw.Instance as LineOverlayInstance;
    if (instance == null || !instance.InDraw)
      return;

    Rectangle rcClip = draw.PaneClip;
    if (rcClip.IsEmpty)
      return;
    Graphics g = draw.Graphics;

    IChartPane pane = draw.Pane;
    IOverlayArea overlayArea = pane.OverlayArea;
    Rectangle rcArea = overlayArea.RangeArea;
    IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
    if (barAxis == null)
      return;
    IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
    if (valueAxis == null)
      return;

    IBars bars = draw.Bars;
    DoubleSeries values = draw.GetValues(0) as DoubleSeries;
    ColorSeries colors = draw.GetValues(1) as ColorSeries;
    ChartLinePlugin line = Line;
    int nBarsFilled = bars == null ? 0 : bars.BarsFilled;
    int nValuesFilled = values == null ? 0 : values.Filled;
    bool bEmpty = nBarsFilled == 0 || nValuesFilled == 0 || colors == null || line == null;
    bool bIndicator = pane.PaneType == ChartPaneType.Box;
    int nMaxCount;
    if (bEmpty)
    {
      colors = null;
      nMaxCount = 0;
    }
    else if (bIndicator)
    {
      nMaxCount = base.MaxBars;
    }
    else
      nMaxCount = PSMath.Min(draw.MaxBar + 1, nBarsFilled, nValuesFilled);

    bool bDrawAll = draw.DrawAll;
    bool bDrawValueLabel = draw.DrawLabels && base.ShowValueLabels;
    bool bDrawLegend = draw.DrawLegends && base.ShowInLegend;
    bool bDrawSelection = draw.DrawSelection && instance.Selected;

    int nBarWidth = barAxis.BarSize;
    int nSymbolSize = barAxis.TotalBarSize;
    int nBarPos = rcArea.Right - nSymbolSize;
    ChartLineDrawHelper renderer = null;
    try
    {
      if (bars != null)
        bars.EnterLock();

      IDisplayInfo displayInfo = draw.DisplayInfo;
      int nBar = draw.Bar;
      int nMaxBar = nBar + nMaxCount;

      //Adjust for out of range bars
      int nLastBar;
      int nFirstBar;
      int nLastVisibleBar; //Use to preserve last colors
      if (bEmpty)
      {
        nLastBar = -1;
        nFirstBar = -1;
        nLastVisibleBar = -1;
      }
      else
      {
        nFirstBar = nBar;
        nLastBar = nMaxBar;
        nLastVisibleBar = nFirstBar;
        if (displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nFirstBar, ref nLastBar,
          out nBar, out nMaxBar))
        {
          if (nFirstBar != nLastVisibleBar)
            nBarPos -= (nFirstBar - nLastVisibleBar) * nSymbolSize;
        }
        if (nMaxBar > nValuesFilled) {
          nMaxBar = nValuesFilled;
        }
      }

      Brush brBack = draw.BackBrush;
      Brush brTextBack;
      Brush brText = draw.TextBrush;

      renderer = new ChartLineDrawHelper(line)
      {
        BarPad = nBarWidth,
        DrawLine = bDrawAll,
        LineOffset = 0,
        MarkerInterval = (bDrawSelection) ? overlayArea.SelectionSpacing : 0,
        BarWidth = nSymbolSize,
        Stepped = UseStep,
      };
      renderer.AddSeries(draw, colors, nBar, ref nMaxBar);

      if (bIndicator && bEmpty)
        brBack = draw.ErrorBackBrush;

      if (bDrawLegend)
      {
        ILegendArea legendArea = pane.LegendArea;
        if (legendArea != null && legendArea.Show)
        {
          string strLegend = GetLegend(instance, displayInfo);
          if (!string.IsNullOrEmpty(strLegend))
            legendArea.DrawLegend(draw, strLegend, brText, brBack, 1, 0, nBar);
        }
      }

      //Draw value label
      if (bDrawValueLabel && nBar < nMaxBar && values != null &&
        valueAxis.LabelType != LabelType.None)
      {
        brTextBack = renderer.Brush ?? draw.LabelBackBrush;
        valueAxis.DrawLabel(draw, values[nBar], draw.LabelTextBrush, brTextBack);
      }//if

      //Clip parent area
      if (bDrawAll || bDrawSelection)
      {
        Rectangle rcClivVisible = Rectangle.Intersect(overlayArea.TotalRangeArea, rcClip);
        ClipState state = draw.BeginClip(rcClivVisible);
        try {
          if (bEmpty)
          {
            if (bIndicator)
            {
              if (bDrawAll)
                g.FillRectangle(brBack, rcClivVisible);
            }
          }
          else
            renderer.Draw(draw, bars, valueAxis, values, colors, nBarPos, nBar, nMaxBar,
              nLastVisibleBar, nLastBar);

          if (bIndicator && ShowTicker)
          {
            overlayArea.DrawTicker(draw, rcArea);
          }//if
        } finally {
          draw.EndClip(state);
        }
      }//if
    } finally {
      renderer?.Dispose();
      bars?.ExitLock();
    }
  }//Draw

  public override HitTestMatch HitTest(IChartDraw draw, Point pt)
  {
    HitTestMatch nResult = HitTestMatch.None;
    nResult = base.HitTest(draw, pt);
    if (nResult != HitTestMatch.None && base.PaneType != ChartPaneType.Box)
    {
      nResult = HitTestMatch.None;
      LineOverlayInstance instance = draw.Instance as LineOverlayInstance;
      IBars bars = draw.Bars;
      DoubleSeries values = draw.GetValues(0) as DoubleSeries;
      int nBarsFilled = bars == null ? 0 : bars.BarsFilled;
      int nValuesFilled = values == null ? 0 : values.Filled;
      if (nBarsFilled != 0 && nValuesFilled != 0)
      {
        try
        {
          bars.EnterLock();

          IChartPane pane = draw.Pane;
          IOverlayArea area = pane.OverlayArea;
          Rectangle rcArea = area.RangeArea;
          IBarAxis barAxis = pane.GetAxis(BarAxisType) as IBarAxis;
          if (barAxis == null)
            return nResult;
          IValueAxis valueAxis = pane.GetAxis(ValueAxisType) as IValueAxis;
          if (valueAxis == null)
            return nResult;

          int nBarWidth = barAxis.BarSize;
          int nSymbolSize = barAxis.TotalBarSize;
          int nBarPos = rcArea.Right - nSymbolSize;

          IDisplayInfo displayInfo = draw.DisplayInfo;

          //Adjust for out of range bars
          int nMinRange;
          int nMaxRange;
          int nFirstBar = draw.MaxBar;
          int nLastBar = draw.Bar;
          int nFirstVisibleBar = nLastBar; //Use ot preserve last colors
          if(displayInfo.MapTimeBarRangeToBars(instance.DataIndex, ref nLastBar, ref nFirstBar,
            out nMinRange, out nMaxRange))
          {
            if(nLastBar != nFirstVisibleBar)
              nBarPos -= (nLastBar-nFirstVisibleBar) * nSymbolSize;
            if(nMaxRange > nValuesFilled) {
              nMaxRange = nValuesFilled;
            }
          }

          bool bScaleByBars = valueAxis.CanScale;
          if (!bScaleByBars)
            nMinRange = nMaxRange;

          int nX = 0;
          for (; nMinRange < nMaxRange;)
          {
            nX = nBarPos + nBarWidth;
            if (pt.X >= nBarPos && pt.X < nX)
              break;

            nMinRange++;
            nFirstVisibleBar = nLastBar;
            nLastBar = displayInfo.MapBarToTimeBar(bars, nMinRange, nFirstVisibleBar);
            if (nLastBar >= nFirstBar)
            {
              nMinRange = nMaxRange;
              break;
            }
            nBarPos -= (nLastBar - nFirstVisibleBar) * nSymbolSize;
          }

          if (nMinRange < nMaxRange)
          {
            ChartLinePlugin line = Line;
            nResult = ChartLineDrawHelper.HitTest(
              draw,
              pt,
              barAxis,
              valueAxis,
              values,
              nMinRange,
              nMaxRange,
              nBarPos,
              (int)line.Thickness,
              UseStep);
          }
        }
        finally
        {
          bars.ExitLock();
        }
      }
    }

    return nResult;
  }//HitTest

  public override void GetUsage(Usage usage)
  {
    base.GetUsage(usage);
    m_pluginList.GetUsage(usage);
  }

  [XmlIgnore]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public ChartLinePlugin Line {
    get => this.GetPlugin(LineIndex) as ChartLinePlugin;
    set => SetPlugin(LineIndex, value);
  }

  [XmlIgnore]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public ValuePlugin Source {
    get => this.GetPlugin(SourceIndex) as ValuePlugin;
    set => SetPlugin(SourceIndex, value);
  }

  [DefaultValue(false)]
  public bool UseStep {
    get => (m_style & LineOverlayStyle.Step) != 0;
    set => setStyle(LineOverlayStyle.Step, value);
  }


  protected override void _OnDeserialized(System.Runtime.Serialization.StreamingContext context)
  {
    base._OnDeserialized(context);
    if (m_pluginList == null)
      throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
  }//OnDeserialization

  public override ObjectInstanceData CreateData() =>
    new LineOverlayInstance(this);

  public override void DrawLegendSquare(
    Graphics g,
    IDisplayInfo displayInfo,
    Rectangle rcSquare,
    OverlayInstance instance,
    int nIndex,
    int nBar,
    Color clrDefault,
    Brush brBack)
  {
    if (nIndex == 0)
    {
      LineRenderer symbol = null;
      try
      {
        g.FillRectangle(brBack, rcSquare);
        ChartLinePlugin line = Line;
        symbol = new();
        symbol.FixColor(instance.GetColorValue(displayInfo, LineIndex, nBar), clrDefault);
        symbol.DashStyle = line.DashStyle;
        symbol.Thickness = line.Thickness;
        int nY = rcSquare.Top + rcSquare.Height / 2;
        symbol.DrawLine(g, rcSquare.Left, nY, rcSquare.Right, nY);
      }
      catch
      {
        Canvas.FillRectangle(g, clrDefault, rcSquare);
      } finally {
        symbol?.Dispose();
      }
    }
    else
      throw new PSSDKException(PSSDKExceptionCode.BadArgument);
  }//DrawLegendSquare

  public override PluginItem Item => ItemInfo;

  public PluginList ChildPlugins {
    get => m_pluginList;
    set
    {
      if (value == null)
        throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
      m_pluginList = value as LineOverlayPluginList;
      m_pluginList.Parent = this;
      m_pluginList.SetColorAutoThickness();
    }
  }

  public PluginListItem[] ListItems => LineOverlayPluginList.Items;

  public override void Clear()
  {
    if (m_pluginList == null)
      m_pluginList = new (this);
    base.Clear();

    m_style = LineOverlayStyle.Default;
    m_pluginList.ResetToDefault();
  }//Clear

  public override void Copy(object o, bool bSet, bool bTotal)
  {
    LineOverlay overlay = o as LineOverlay;
    base.Copy(o, bSet, bTotal);
    m_style = overlay.m_style;
    if (bTotal)
      ChildPlugins = overlay.m_pluginList.Clone(bSet, true) as LineOverlayPluginList;
  }//Copy

  [ReadOnly(true)]
  public DashStyle DashStyle {
    get => DashStyle.Solid;
    set {
    }
  }

  public override SortValueType SortType => (PaneType == ChartPaneType.Box) ?
    SortValueType.Numeric : base.SortType;

  [DefaultValue(1f)]
  [ReadOnly(true)]
  public float Thickness {
    get => 1;
    set {
    }
  }

  public override int TopicId => 1050;
  public override int ValuesCount => 2;

  public override void UpdateSortValue(IChartDraw draw) {
    LineOverlayInstance instance = draw.Instance as LineOverlayInstance;
    if (instance.Data is OverlayData data)
      data.UpdateValueSortValue(draw, 0);
  }//UpdateSortValue

  void setStyle(LineOverlayStyle style, bool value) {
    if (value)
      m_style |= style;
    else
      m_style &= ~style;
  }

  public override string GetExtendedText(OverlayInstance instance, IDisplayInfo displayInfo) {
    return m_pluginList.GetLegendText(instance, displayInfo);
  }//GetExtendedText

  public override string GetLegend(OverlayInstance instance, IDisplayInfo displayInfo) {
    return m_pluginList.GetItemName(instance, displayInfo);
  }//GetLegend

  public override string GetText() {
    return m_pluginList.Suffix();
  }//GetText

  // Plugin Form    
  public override IPluginForm CreateForm() {
    switch (PaneType) {
      case ChartPaneType.Box:
        return new CydaRo.Client.FEZAV.EditControl(new LinePropertyForm(m_pluginList));
      case ChartPaneType.Chart:
        return new ChartOverlaySettings(new LinePropertyForm(m_pluginList));
      default:
        return null;
    }
  }//CreateForm

  public override bool GetOverlaySize(OverlaySize size, IChartDraw draw) {
    bool bResult = base.GetOverlaySize(size, draw);
    if (bResult) {
      LineOverlayInstance data = draw.Instance as LineOverlayInstance;

      ChartAxisType valueAxisType = base.ValueAxisType;
      bool bOverlay = PaneType == ChartPaneType.Box;

      OverlayRange range = base.RangeType;
      if (range == OverlayRange.Default) {
        IChartPane pane = draw.Pane;
        range = pane.DefaultRange;
      }

      bool bAddRange;
      switch (range) {
        case OverlayRange.EntireSeries:
        case OverlayRange.VisibleBars:
          bAddRange = true;
          break;
        default:
          bAddRange = bOverlay && range == OverlayRange.Default;
          break;
      }//switch

      if (bAddRange) {
        bool bVisibleOnly = range != OverlayRange.EntireSeries;
        size.AddValuesRange(draw, data.DataIndex, data.ValuesIndex,
          bVisibleOnly, valueAxisType);
      }

      if (data.Data is OverlayData data2) {
        OverlayScale scale = size.GetScale(valueAxisType);
        data2.MaxRange = scale.MaxRange;
        data2.MinRange = scale.MinRange;
      }
    }//if

    return bResult;
  }//GetOverlaySize

  public override void ScrollBars(
    OverlayInstance instance,
    IDisplayInfo displayInfo,
    BarScroll barScroll,
    int nNewBars
  ) {
    m_pluginList.Scroll(instance, displayInfo, barScroll, nNewBars);
  }

  public override void UpdateBars(
    OverlayInstance instance,
    IDisplayInfo displayInfo,
    int nChangedBars
  ) {
    m_pluginList.UpdateValues(instance, displayInfo, nChangedBars);
  }
}//LineOverlay
