namespace GALNENIA.Overlays.Basic.Condition
{
    using CydaRo.SDK.Analytics;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Plugins;
    using System;
    using System.Drawing;

    [Serializable]
    public sealed class ConditionOverlayTrackerItem : TrackerItem
    {
        private ConditionOverlayInstance m_instance;

        public ConditionOverlayTrackerItem()
        {
        }

        public ConditionOverlayTrackerItem(ConditionOverlayInstance instance)
        {
            this.m_instance = instance;
        }

        public override void Draw(TrackerDraw trackerDraw)
        {
            Rectangle rectangle = trackerDraw.ClipBounds;
            int top = trackerDraw.Top;
            if (top < rectangle.Bottom)
            {
                CydaRo.SDK.IDisplayInfo displayInfo = trackerDraw.DisplayInfo;
                ConditionOverlay overlayPlugin = this.m_instance.OverlayPlugin as ConditionOverlay;
                ChartPointPlugin point = overlayPlugin.Point;
                PointFill pointFill = point.PointFill;
                bool flag = pointFill != PointFill.Framed;
                bool flag2 = pointFill != PointFill.Solid;
                int nDataIndex = this.m_instance.DataIndex;
                int valuesIndex = this.m_instance.ValuesIndex;
                Color colorValueBackColor = trackerDraw.ValueBackColor;
                Color color = flag ? colorValueBackColor : Color.Empty;
                Color color2 = flag2 ? colorValueBackColor : Color.Empty;
                int bar = trackerDraw.Bar;
                bool flag3 = nDataIndex != -1 && valuesIndex != -1;
                if (flag3)
                {
                    IBars bars = displayInfo.Bars(nDataIndex);
                    if (bars != null)
                    {
                        try
                        {
                            bars.EnterLock();
                            bar = trackerDraw.GetActualBar(bars);
                            Color color3;
                            if (flag)
                            {
                                color3 = this.m_instance.GetColorValue(displayInfo, 1, bar);
                                if (!color3.IsEmpty)
                                {
                                    color = color3;
                                }
                            }
                            if (flag2)
                            {
                                color3 = this.m_instance.GetColorValue(displayInfo, 2, bar);
                                if (!color3.IsEmpty)
                                {
                                    color2 = color3;
                                }
                            }
                        }
                        finally
                        {
                            bars.ExitLock();
                        }
                    }
                }
                bool showAtLevel = (overlayPlugin != null) ? overlayPlugin.ShowAtLevel : false;
                int num4 = showAtLevel ? 2 : 1;
                if (rectangle.Left < trackerDraw.ValueLeft)
                {
                    trackerDraw.DrawOverlayLabel(this.m_instance, 0, bar, true, string.Empty);
                    if (showAtLevel)
                    {
                        try
                        {
                            trackerDraw.Indent();
                            trackerDraw.DrawOverlayLabel(this.m_instance, 2, bar, false, A.Strings.sLevel);
                        }
                        finally
                        {
                            trackerDraw.Unindent();
                        }
                    }
                }
                if ((rectangle.Right > trackerDraw.ValueLeft) && flag3)
                {
                    trackerDraw.Top = top;
                    int bottom = top + trackerDraw.DefaultHeight;
                    if (bottom > rectangle.Top)
                    {
                        Rectangle rect = Rectangle.FromLTRB(trackerDraw.ValueLeft, top, trackerDraw.CellBounds.Right, bottom);
                        DoubleSeries data;
                        BoolSeries series = displayInfo.Values(valuesIndex) as BoolSeries;
                        int num = (series != null) ? series.Filled : 0;
                        Graphics graphics = trackerDraw.Graphics;
                        if ((bar < num) && series[bar])
                        {
                            if (flag2)
                            {
                                Canvas.DrawFrame(graphics, color2, rect);
                                if (!flag)
                                {
                                    rect.X++;
                                    rect.Y++;
                                    rect.Height -= 2;
                                    rect.Width -= 2;
                                    graphics.FillRectangle(trackerDraw.ValueBackBrush, rect);
                                }
                            }
                            if (flag)
                            {
                                Canvas.FillRectangle(graphics, color, rect);
                            }
                        }
                        else
                        {
                            graphics.FillRectangle(trackerDraw.ValueBackBrush, rect);
                        }
                        if (showAtLevel)
                        {
                            trackerDraw.Top = bottom;
                            bottom += trackerDraw.DefaultHeight;
                            if (bottom > rectangle.Top)
                            {
                                data = displayInfo.Values(valuesIndex + 3) as DoubleSeries;
                                num = (data != null) ? data.Filled : 0;
                                try
                                {
                                    trackerDraw.Indent();
                                    if (bar < num)
                                    {
                                        int num3 = 2;
                                        trackerDraw.DrawValue(data[bar], num3);
                                    }
                                    else
                                    {
                                        trackerDraw.DrawValue(double.NaN, 0);
                                    }
                                }
                                finally
                                {
                                    trackerDraw.Unindent();
                                }
                            }
                        }
                    }
                }
                trackerDraw.Top = top + (num4 * trackerDraw.DefaultHeight);
            }
        }

        public override bool ShowParent
        {
            set
            {
                base.ShowParent = value;
                OverlayPlugin overlayPlugin = this.m_instance.OverlayPlugin;
                overlayPlugin.Hidden = value;
            }
        }

        public override int GetHeight(TrackerDraw trackerDraw)
        {
            int num = 1;
            if (this.m_instance != null)
            {
                IConditionOverlay overlayPlugin = this.m_instance.OverlayPlugin as IConditionOverlay;
                if ((overlayPlugin != null) && overlayPlugin.ShowAtLevel)
                {
                    num++;
                }
            }
            return (num * trackerDraw.DefaultHeight);
        }

        public override int GetLabelWidth(TrackerDraw trackerDraw)
        {
            if (this.m_instance != null)
            {
                int labelWidth = base.GetLabelWidth(trackerDraw, this.m_instance, 0, true, string.Empty);
                IConditionOverlay overlayPlugin = this.m_instance.OverlayPlugin as IConditionOverlay;
                if ((overlayPlugin != null) && overlayPlugin.ShowAtLevel)
                {
                    try
                    {
                        trackerDraw.Indent();
                        int num2 = base.GetLabelWidth(trackerDraw, this.m_instance, 2, false, A.Strings.sLevel);
                        if (labelWidth < num2)
                        {
                            labelWidth = num2;
                        }
                    }
                    finally
                    {
                        trackerDraw.Unindent();
                    }
                }
                return labelWidth;
            }
            return 0;
        }

        public override void RemoveFromTracker()
        {
            if (this.m_instance != null)
            {
                this.m_instance.RemoveTrackerItem(this);
            }
            else
            {
                base.Unlink();
            }
        }

        public override void UpdateStyle()
        {
            base.DynamicLabel = (this.m_instance != null) && this.m_instance.IsColorDynamic(1);
        }
    }
}
