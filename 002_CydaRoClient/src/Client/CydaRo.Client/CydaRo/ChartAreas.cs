/*
 * Provides the shared drawing and layout behavior for chart regions and axes. ChartArea keeps a
 * show flag, a bounds rectangle and a ChartAreaStyle, and passes colors, fonts and the begin, draw
 * and end paint steps to that style; Draw paints background and then foreground, and only when the
 * area is visible and a style is set. ChartAxis adds a second strip (Bounds2 and Show2) that sits
 * opposite the primary one, and reads most of its settings from a ChartAxisStyle. For layout,
 * PrepareLayout clears the cached measurement, SizeChanged measures and caches it, and
 * MinimalLayout or AdjustBounds cut the axis strips out of the pane rectangle; painting then uses
 * those bounds, tested against the pane clip.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Charting
{
    /// <summary>
    /// Chart area的基类
    /// </summary>
    [Serializable]    
    public abstract class ChartArea : IChartArea
    {
        /// <summary>
        /// Primary-strip visibility flag; ChartAxis reads it through Show and pairs it with its own
        /// second-strip flag.
        /// </summary>
        bool m_bShow = false;
        /// <summary>
        /// Primary rectangle in the owner control's coordinates; it stays empty until assigned, and
        /// while it is empty Invalidate does nothing for it.
        /// </summary>
        Rectangle m_rcBounds = Rectangle.Empty;
        /// <summary>
        /// Shared drawing settings. The color, brush and font properties below read straight
        /// through it with no null check, so it must be assigned before they are used, while the
        /// paint-step methods simply skip it when it is null.
        /// </summary>
        ChartAreaStyle m_style;

        public ChartArea()
        {
        }

        public virtual void ClearBackground()
        {
            if (m_style != null)
            {
                m_style.ClearBackground();
            }
        }

        public abstract void DrawBackground(IChartDraw draw);

        public abstract void DrawForeground(IChartDraw draw);

        /// <summary>
        /// First paint step, which lets the style prepare for drawing; EndDraw is its counterpart,
        /// and both do nothing without a style.
        /// </summary>
        public virtual void BeginDraw(IChartDraw draw)
        {
            if (m_style != null)
            {
                m_style.Draw(draw);
            }
        }

        /// <summary>
        /// Background is painted before foreground so labels land on top of the filled area; with
        /// no style nothing is painted, even when the area is shown.
        /// </summary>
        public virtual void Draw(IChartDraw draw)
        {
            if (IsVisible && m_style != null)
            {
                DrawBackground(draw);
                DrawForeground(draw);
            }
        }

        public virtual void EndDraw()
        {
            if (m_style != null)
            {
                m_style.EndDraw();
            }
        }

        /// <summary>
        /// Override points for subclasses. The serializer calls the private attributed methods
        /// below, and they forward here, so derived types need no attributes of their own.
        /// </summary>
        protected virtual void OnDeserialized(StreamingContext context)
        {
        }

        protected virtual void OnDeserializing(StreamingContext context)
        {
        }

        [OnDeserialized]
        private void _OnDeserialized(StreamingContext context)
        {
            OnDeserialized(context);
        }

        [OnDeserializing]
        private void _OnDeserializing(StreamingContext context)
        {
            OnDeserializing(context);
        }

        public Brush BackBrush
        {
            get { return m_style.BackBrush; }
        }

        /// <summary>
        /// The value lives in Style, not here; XML serialization skips this property and the color
        /// travels with the serialized Style.
        /// </summary>
        [XmlIgnore]
        public Color BackColor
        {
            get { return m_style.BackColor; }
            set { m_style.BackColor = value; }
        }

        [DefaultValue(typeof(Rectangle), "0,0,0,0")]
        public Rectangle Bounds
        {
            get { return m_rcBounds; }
            set { m_rcBounds = value; }
        }

        [XmlIgnore]
        public virtual Font Font
        {
            get { return m_style.Font; }
            set { m_style.Font = value; }
        }

        [DefaultValue(false)]
        public bool Show
        {
            get { return m_bShow; }
            set { m_bShow = value; }
        }

        public Brush TextBrush
        {
            get { return m_style.TextBrush; }
        }

        [XmlIgnore]
        public Color TextColor
        {
            get { return m_style.TextColor; }
            set { m_style.TextColor = value; }
        }

        /// <summary>
        /// In the base class visibility is just the primary flag; ChartAxis widens it to either
        /// strip being shown.
        /// </summary>
        public virtual bool IsVisible
        {
            get { return m_bShow; }
        }

        [DefaultValue(null)]
        public ChartAreaStyle Style
        {
            get { return m_style; }
            set { m_style = value; }
        }

        /// <summary>
        /// Rectangle is a struct, so the property returns a copy; the copy is moved and written
        /// back, because offsetting the property result alone would change nothing.
        /// </summary>
        public virtual void Offset(IChartPane owner, Point delta)
        {
            Rectangle rc = Bounds;
            rc.Offset(delta);
            Bounds = rc;
        }

        /// <summary>
        /// Queues a repaint of this area's rectangle only; it returns false when the area is hidden
        /// or the rectangle is empty, which tells the caller nothing was queued.
        /// </summary>
        public virtual bool Invalidate(Control owner)
        {
            if (IsVisible && !m_rcBounds.IsEmpty)
            {
                owner.Invalidate(m_rcBounds);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Axis area made of two strips: the primary one (Bounds and Show) and a second one (Bounds2
    /// and Show2). Both share one ChartAxisStyle, and Style must be a ChartAxisStyle for the
    /// style-backed members to work, since each of them casts with as and then uses the result.
    /// </summary>
    [Serializable]
    public abstract class ChartAxis : ChartArea, IChartAxis
    {
        #region Ctor
        public ChartAxis()
        {
        }
        #endregion

        #region Paint methods

        public abstract void DrawLabels(IChartDraw draw);

        /// <summary>
        /// Paints the strip background only when at least one shown strip has a side other than
        /// None in the style.
        /// </summary>
        public override void DrawBackground(IChartDraw draw)
        {
            ChartAxisStyle style = Style as ChartAxisStyle;
            if ((Show && style.Side != ChartSideStyle.None)
                || (m_bShow2 && style.Side2 != ChartSideStyle.None))
            {
                CalculateBackground(draw);
            }
        }

        public override void DrawForeground(IChartDraw draw)
        {
            DrawLabels(draw);
        }

        public virtual void DrawGridLines(IChartDraw draw)
        {
        }

        public virtual void DrawCursor(IChartDraw draw, Point ptCursor, Brush textBrush, Brush backBrush)
        {
        }

        /// <summary>
        /// True when a shown strip overlaps the pane clip, so subclasses can skip work for strips
        /// outside the repainted region.
        /// </summary>
        protected bool CanDraw(IChartDraw draw)
        {
            Rectangle clip = draw.PaneClip;
            return (Show && Bounds.IntersectsWith(clip)) || (Show2 && m_rcBounds2.IntersectsWith(clip));
        }

        /// <summary>
        /// Draws the axis line along the edge of each strip that faces the plot and fills the rest
        /// with the back brush. It returns false when no shown strip meets the clip or when drawing
        /// fails. The primary Side sets the orientation for both strips.
        /// </summary>
        protected bool CalculateBackground(IChartDraw draw)
        {
            Rectangle rc = this.Bounds;
            Rectangle rc2 = this.Bounds2;
            Rectangle clip = draw.PaneClip;

            bool bShow = this.Show && rc.IntersectsWith(clip);
            bool bShow2 = this.Show2 && rc2.IntersectsWith(clip);
            if (!bShow && !bShow2)
            {
                return false;
            }

            Graphics graphics = draw.Graphics;
            ChartAxisStyle style = Style as ChartAxisStyle;
            Brush brushBk = style.BackBrush;
            try
            {
                LineRenderer line = style.Line;
                switch (Side)
                {
                    case ChartSideStyle.Left:
                    case ChartSideStyle.Right:
                    {
                        if (bShow)
                        {
                            // Vertical axis: the primary strip's line sits in its last column. For
                            // example, rc (0,0,50,300) draws the line at x=49 and fills
                            // (0,0,49,300), so the fill and the line never overlap.
                            line.DrawLine(graphics, rc.Right - 1,rc.Top, rc.Right - 1,rc.Bottom);
                            rc.Width -= 1;
                            graphics.FillRectangle(brushBk, rc);
                        }
                        if (bShow2)
                        {
                            // The second strip mirrors this: its line is its first column, and the
                            // fill starts one pixel to the right.
                            line.DrawLine(graphics, rc2.Left, rc2.Top, rc2.Left, rc2.Bottom);
                            rc2.X += 1;
                            rc2.Width -= 1;
                            graphics.FillRectangle(brushBk, rc2);
                        }
                        break;
                    }
                    case ChartSideStyle.Top:
                    case ChartSideStyle.Bottom:
                    {
                        if (bShow)
                        {
                            // Horizontal axis: the line is the primary strip's last row, and the
                            // fill stops one row above it.
                            line.DrawLine(graphics, rc.Left,rc.Bottom - 1, rc.Right,rc.Bottom - 1);
                            rc.Height -= 1;
                            graphics.FillRectangle(brushBk, rc);
                        }
                        if (bShow2)
                        {
                            // The second strip's line is its first row, and its fill starts one
                            // row below it.
                            line.DrawLine(graphics, rc2.Left, rc2.Top, rc2.Right, rc2.Top);
                            rc2.Y += 1;
                            rc2.Height -= 1;
                            graphics.FillRectangle(brushBk, rc2);
                        }
                        break;
                    }
                    // Any side other than these four throws, and the catch below turns that into a
                    // plain fill.
                    default:
                        throw new PSSDKException(PSSDKExceptionCode.SideNotSupport);
                }

                return true;
            }
            catch
            {
                // On any failure the shown strips are still filled so the area is not left
                // unpainted; rc may already be one pixel smaller if its line was drawn before the
                // failure.
                if (bShow)
                {
                    graphics.FillRectangle(brushBk, rc);
                }
                if (bShow2)
                {
                    graphics.FillRectangle(brushBk, rc2);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the two end points of a two-pixel tick beside each shown strip's axis line,
        /// pointing into the strip; a hidden strip leaves its pair at 0. For Top and Bottom the
        /// values are y coordinates despite the x names. It returns false when no shown strip meets
        /// the clip.
        /// </summary>
        protected bool CaclulateLabelBranch(IChartDraw draw, out int xBegin, out int xEnd, out int xBegin2, out int xEnd2)
        {
            xBegin = 0;
            xEnd = 0;
            xBegin2 = 0;
            xEnd2 = 0;

            Rectangle rc = this.Bounds;
            Rectangle rc2 = this.Bounds2;
            Rectangle clip = draw.PaneClip;
            bool bShow = this.Show && rc.IntersectsWith(clip);
            bool bShow2 = this.Show2 && rc2.IntersectsWith(clip);
            if (!bShow && !bShow2)
            {
                return false;
            }

            switch (Side)
            {
                case ChartSideStyle.Left:
                case ChartSideStyle.Right:
                {
                    if (bShow)
                    {
                        // Example: rc.Right = 50 gives xBegin 49, the axis line column, and xEnd
                        // 47.
                        xBegin = rc.Right - 1;
                        xEnd = xBegin - 2;
                    }
                    if (bShow2)
                    {
                        // Example: rc2.Left = 400 gives xEnd2 401, next to the line at 400, and
                        // xBegin2 403.
                        xEnd2 = rc2.Left+1;
                        xBegin2 = xEnd2+2;
                    }
                    break;
                }
                case ChartSideStyle.Top:
                case ChartSideStyle.Bottom:
                {
                    if (bShow)
                    {
                        xBegin = rc.Bottom - 1;
                        xEnd = xBegin - 2;
                    }
                    if (bShow2)
                    {
                        xEnd2 = rc2.Top + 1;
                        xBegin2 = xEnd2+2;
                    }
                    break;
                }
                default:
                    throw new PSSDKException(PSSDKExceptionCode.SideNotSupport);
            }
            return true;
        }

        /// <summary>
        /// Empty hook for subclasses that draw branch labels.
        /// </summary>
        public virtual void CalculateLabelsBranch(IChartDraw draw, Point offset, Brush normalBrush, Brush mouseBrush)
        {
        }

        /// <summary>
        /// Draws one label text centered on the axis coordinate yStart (a y value for vertical
        /// axes, an x value for horizontal ones) in each shown strip. It uses Format for the
        /// primary strip and Format2 for the second.
        /// </summary>
        protected void CalculateLabels(IChartDraw draw, string strLabel, int yStart, Brush brush, Brush brushShadow)
        {
            Rectangle rc = this.Bounds;
            Rectangle rc2 = this.Bounds2;
            Rectangle clip = draw.PaneClip;
            bool bShow = this.Show && rc.IntersectsWith(clip);
            bool bShow2 = this.Show2 && rc2.IntersectsWith(clip);
            if (!bShow && !bShow2)
            {
                return;
            }

            Graphics graphics = draw.Graphics;
            try
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                // None draws nothing; Inverse swaps the text and shadow brushes so the label
                // renders with reversed colors.
                switch (style.LabelType)
                {
                    case LabelType.None:
                        return;
                        
                    case LabelType.Inverse:
                        PSMath.Swap<Brush>(ref brush, ref brushShadow);
                        break;

                    case LabelType.Normal:
                        break;

                    // Any other label type throws, and the catch turns that into an error-colored
                    // fill.
                    default:
                        throw new PSSDKException(PSSDKExceptionCode.SideNotSupport);
                }

                Font font = style.Font;
                StringFormat format = style.Format;
                StringFormat format2 = style.Format2;
                // Measuring against an unbounded size gives the label's natural size with no
                // wrapping.
                Size sizeDraw = new Size(int.MaxValue, int.MaxValue);

                Size size;
                if (bShow)
                {
                    size = Canvas.MeasureText(graphics, strLabel, font, sizeDraw, format);
                }
                else
                {
                    size = Size.Empty;
                }
                Size size2;
                if (bShow2)
                {
                    size2 = Canvas.MeasureText(graphics, strLabel, font, sizeDraw, format2);
                }
                else
                {
                    size2 = Size.Empty;
                }

                bool bShowLabel = false,bShowLabel2 = false;
                Rectangle rcText = Rectangle.Empty;
                Rectangle rcText2 = Rectangle.Empty;

                // Vertical axes place labels beside the line and keep them inside vertically;
                // horizontal axes place them above or below the line and keep them inside
                // horizontally.
                switch (style.Side)
                {
                    case ChartSideStyle.Left:
                    case ChartSideStyle.Right:
                    {
                        if (bShow && CaclulateLabelRectangle(out rcText, rc, size, yStart, true))
                        {
                            bShowLabel = true;
                        }
                        if (bShow2 && CaclulateLabelRectangle(out rcText2, rc2, size2, yStart, false))
                        {
                            bShowLabel2 = true;
                        }
                        break;
                    }
                    case ChartSideStyle.Top:
                    case ChartSideStyle.Bottom:
                    {
                        if (bShow && CaclulateLabelRectangle2(out rcText, rc, size, yStart, true))
                        {
                            bShowLabel = true;
                        }
                        if (bShow2 && CaclulateLabelRectangle2(out rcText2, rc2, size2, yStart, false))
                        {
                            bShowLabel2 = true;
                        }
                        break;
                    }
                    default:
                        throw new PSSDKException(PSSDKExceptionCode.SideNotSupport);
                }

                // A label whose rectangle misses the clip is skipped, even if it lies inside the
                // strip.
                if (bShowLabel && rcText.IntersectsWith(clip))
                {
                    Canvas.DrawText(graphics, strLabel, font, rcText, format, brush, brushShadow);
                }
                if (bShowLabel2 && rcText2.IntersectsWith(clip))
                {
                    Canvas.DrawText(graphics, strLabel, font, rcText2, format2, brush, brushShadow);
                }
            }
            catch
            {
                
                // On failure the primary strip is filled with the error color as a visible marker.
                Canvas.FillRectangle(graphics,CellDraw.ErrorColor, rc);
            }
        }

        /// <summary>
        /// Places a label for a vertical axis. The label is centered on y. For the primary strip
        /// (yes true) it is right-aligned against the axis line at the strip's right edge; for the
        /// second strip it is left-aligned against the line at the left edge. In both cases it
        /// leaves room for the line plus a three-pixel gap. It returns false, with rc still set,
        /// when the label lies wholly above or below the strip.
        /// </summary>
        protected bool CaclulateLabelRectangle(out Rectangle rc, Rectangle rcGrid, Size size, int y, bool yes)
        {
            y -= size.Height / 2;

            int x;
            if (yes)
            {
                // Example: rcGrid (0,0,50,300), size (30,14) and y 5 make y -2 and x = 50 - 1 - 33
                // = 16, giving (16,-2,30,14) before clamping.
                x = rcGrid.Right - 1 - (size.Width + 2+1);
                rc = new Rectangle(x, y, size.Width, size.Height);
            }
            else
            {
                // Second strip: one pixel for its line at Left, plus the same three-pixel gap.
                x = rcGrid.Left + 1 + 2+1;
                rc = new Rectangle(x, y, size.Width, size.Height);
            }

            if (rc.Top < rcGrid.Bottom && rc.Bottom > rcGrid.Top)
            {
                // 标签的显示必须在控件之内
                // 标签左/右侧趋两边显示
                LabelOrientation lo = LabelOrientation;
                // Unless labels go to the opposite side, a label that sticks out is slid back
                // inside. In the example above Y moves from -2 to 0, giving (16,0,30,14). With
                // ToOppositeSide the label is left where it was placed.
                if (lo != LabelOrientation.ToOppositeSide)
                {
                    if (rc.Top < rcGrid.Top)
                    {
                        rc.Y = rcGrid.Top;
                        rc.Height = size.Height;
                    }
                    else if (rc.Bottom > rcGrid.Bottom)
                    {
                        rc.Y = rcGrid.Bottom - size.Height;
                        rc.Height = size.Height;
                    }
                }

                // 确保在区域之内
                if (rc.Left < rcGrid.Left)
                {
                    // A label wider than the space would start left of the strip, so its left edge
                    // is pinned to the strip.
                    rc.X = rcGrid.Left;
                }
                if (rc.Right > rcGrid.Right)
                {
                    // Any overflow on the right is cut off by shrinking the width, so long text is
                    // trimmed rather than pushed past the line.
                    rc.Width = rcGrid.Right - rc.X;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Horizontal-axis counterpart of CaclulateLabelRectangle with x and y swapped. The label
        /// is centered on x and sits above the line at the primary strip's bottom, or below the
        /// line at the second strip's top. It is slid back inside horizontally unless the
        /// orientation is ToOppositeSide, and it is trimmed vertically.
        /// </summary>
        protected bool CaclulateLabelRectangle2(out Rectangle rc, Rectangle rcGrid, Size size, int x, bool yes)
        {
            x -= size.Width / 2;

            int y;
            if (yes)
            {
                // Example: a strip bottom of 30 and a label height of 14 give y = 30 - 1 - 17 =
                // 12.
                y = rcGrid.Bottom - 1 - (size.Height + 2+1);
                rc = new Rectangle(x, y, size.Width, size.Height);
            }
            else
            {
                y = rcGrid.Top + 1 + 2+1;
                rc = new Rectangle(x, y, size.Width, size.Height);
            }

            if (rc.Left < rcGrid.Right && rc.Right > rcGrid.Left)
            {
                LabelOrientation lo = LabelOrientation;
                if (lo != LabelOrientation.ToOppositeSide)
                {
                    if (rc.Left < rcGrid.Left)
                    {
                        rc.X = rcGrid.Left;
                        rc.Width = size.Width;
                    }
                    else if (rc.Right > rcGrid.Right)
                    {
                        rc.X = rcGrid.Right - size.Width;
                        rc.Width = size.Width;
                    }
                }
                // Vertical fit: the top is moved down into the strip, and any overflow at the
                // bottom is cut off.
                if (rc.Top < rcGrid.Top)
                {
                    rc.Y = rcGrid.Top;
                }
                if (rc.Bottom > rcGrid.Bottom)
                {
                    rc.Height = rcGrid.Bottom - rc.Y;
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

        protected override void OnDeserialized(StreamingContext context)
        {
            base.OnDeserialized(context);
        }

        #region Properties
        /// <summary>
        /// Second strip, which AdjustBounds places opposite the primary one; it is empty and hidden
        /// by default.
        /// </summary>
        Rectangle m_rcBounds2 = Rectangle.Empty;
        bool m_bShow2 = false;

        
        [DefaultValue(typeof(Rectangle), "0,0,0,0")]
        public Rectangle Bounds2
        {
            get { return m_rcBounds2; }
            set { m_rcBounds2 = value; }
        }

        /// <summary>
        /// Style-backed settings such as this one live in the ChartAxisStyle and are marked
        /// XmlIgnore, so they are written only as part of Style; reading or writing them fails if
        /// Style is not a ChartAxisStyle.
        /// </summary>
        [XmlIgnore]
        public LineRenderer BreakLine
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.BreakLine;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.BreakLine = value;
            }
        }

        [XmlIgnore]
        public DensityType Density
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.Density;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.Density = value;
            }
        }

        [XmlIgnore]
        public AxisDimension Dimension
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.Dimension;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.Dimension = value;
            }
        }

        [XmlIgnore]
        public StringFormat Format
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.Format;
            }
        }

        [XmlIgnore]
        public StringFormat Format2
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.Format2;
            }
        }

        [XmlIgnore]
        public LabelOrientation LabelOrientation
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.LabelOrientation;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.LabelOrientation = value;
            }
        }

        [XmlIgnore]
        public LabelType LabelType
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.LabelType;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.LabelType = value;
            }
        }

        [XmlIgnore]
        public LineRenderer Line
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.Line;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.Line = value;
            }
        }

        [XmlIgnore]
        public LineRenderer MajorGridLine
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.MajorGridLine;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.MajorGridLine = value;
            }
        }

        [XmlIgnore]
        public LineRenderer MinorGridLine
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.MinorGridLine;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.MinorGridLine = value;
            }
        }

        [XmlIgnore]
        public AxisRange Range
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.Range;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.Range = value;
            }
        }

        [DefaultValue(false)]
        public bool Show2
        {
            get { return m_bShow2; }
            set { m_bShow2 = value; }
        }

        [XmlIgnore]
        public bool ShowCursorLabel
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.ShowCursorLabel;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.ShowCursorLabel = value;
            }
        }

        /// <summary>
        /// Side of the primary strip. It also sets the orientation that layout and painting use for
        /// both strips; in this class Side2 is read only by DrawBackground and CareCross.
        /// </summary>
        public ChartSideStyle Side
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.Side;
            }
        }

        public ChartSideStyle Side2
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.Side2;
            }
        }

        [XmlIgnore]
        public TickLocation TickLocation
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.TickLocation;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.TickLocation = value;
            }
        }

        [XmlIgnore]
        public TickStopStyle TickStops
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.TickStops;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.TickStops = value;
            }
        }

        TitleArea m_title;
        
        /// <summary>
        /// Only a TitleArea instance is kept; the setter stores null for any other ITitleArea.
        /// </summary>
        [DefaultValue(null)]
        public ITitleArea TitleArea
        {
            get { return m_title; }
            set { m_title = value as TitleArea; }
        }

        [XmlIgnore]
        public AxisType Type
        {
            get
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                return style.Type;
            }
            set
            {
                ChartAxisStyle style = Style as ChartAxisStyle;
                style.Type = value;
            }
        }
        #endregion

        #region IChartAxes
        /// <summary>
        /// The cursor label shows only when the style enables it and at least one strip is shown.
        /// </summary>
        public bool IsCursorVisible
        {
            get
            {
                return this.ShowCursorLabel && (m_bShow2 || Show);
            }
        }

        /// <summary>
        /// An axis counts as visible when either strip is shown, so the base Draw and Invalidate
        /// act on it even if only the second strip is on.
        /// </summary>
        public override bool IsVisible
        {
            get
            {
                return m_bShow2 || Show;
            }
        }

        public abstract bool MeasureArea(out AxesLayout axes, Graphics graphics);

        /// <summary>
        /// 绘制指引线
        /// </summary>
        public virtual void DrawForegroundCross(IChartDraw draw)
        {
        }

        /// <summary>
        /// 鼠标/键盘移动时
        /// </summary>
        public virtual void RefreshForegroundCross(IChartPane owner)
        {
        }

        /// <summary>
        /// True when the cross layout touches a shown strip, checked against that strip's own side.
        /// </summary>
        public bool CareCross(AxesLayout cross)
        {
            if (Show && cross.Intersects(Side, this.Bounds))
            {
                return true;
            }

            if (Show2 && cross.Intersects(Side2, this.Bounds2))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a layout from the current strip bounds and records an extent only when it is
        /// positive; it returns whether any side was recorded.
        /// </summary>
        public bool GetArea(out AxesLayout axes)
        {
            bool bSet = false;
            axes = AxesLayout.Empty;
            int n;
            ChartSideStyle ss;
            if (Show)
            {
                ss = this.Side;
                n = axes.GetExtent(ss, this.Bounds);
                if (n> 0 && axes.SetExtent(ss, n))
                    bSet = true;
            }
            if (Show2)
            {
                ss = this.Side2;
                n = axes.GetExtent(ss, this.Bounds2);
                if (n > 0 && axes.SetExtent(ss, n))
                    bSet = true;
            }
            return bSet;
        }

        /// <summary>
        /// Layout measured by the last SizeChanged call and the size it reported. PrepareLayout
        /// resets both, and MinimalLayout and CurrentSizeChanged(SizeExtent) read them back.
        /// </summary>
        AxesLayout m_layout = AxesLayout.Empty;
        SizeExtent m_size = SizeExtent.Default;

        /// <summary>
        /// Decided from the primary Side only.
        /// </summary>
        bool IsHorizontal
        {
            get { return Side == ChartSideStyle.Top || Side == ChartSideStyle.Bottom; }
        }

        /// <summary>
        /// Starts a layout pass; it must run before SizeChanged so that a stale measurement is not
        /// reused.
        /// </summary>
        public virtual void PrepareLayout(IChartPane pane)
        {
            m_layout = AxesLayout.Empty;
            m_size = SizeExtent.Default;
        }

        /// <summary>
        /// Measures the axis; returns <b>true</b> when it takes height above or below the overlays.
        /// </summary>
        public bool SizeChanged(out SizeExtent size, Graphics graphics)
        {
            // A failed measurement counts as zero size instead of keeping whatever MeasureArea
            // wrote.
            if (!MeasureArea(out m_layout, graphics))
            {
                m_layout = AxesLayout.Empty;
            }
            // Only horizontal axes report a size: Left carries the primary strip's height and
            // Right the second strip's; vertical axes report the default.
            size = IsHorizontal ? new SizeExtent(m_layout.SideHeight, m_layout.SideHeight2) : SizeExtent.Default;
            m_size = size;
            return !size.IsEmpty;
        }

        /// <summary>
        /// Reports the same kind of size, but from the current bounds instead of a new measurement;
        /// a hidden strip counts as 0.
        /// </summary>
        public bool CurrentSizeChanged(out SizeExtent size)
        {
            size = SizeExtent.Default;
            if (IsHorizontal)
            {
                size = new SizeExtent(Show ? Bounds.Height : 0, m_bShow2 ? m_rcBounds2.Height : 0);
            }
            return !size.IsEmpty;
        }

        /// <summary>
        /// Returns <b>true</b> when the measured axis does not fit in the extents given.
        /// </summary>
        public bool CurrentSizeChanged(SizeExtent size)
        {
            // Example: a measured size of (20,0) against a given size of (18,0) returns true,
            // because 20 > 18.
            return m_size.Left > size.Left || m_size.Right > size.Right;
        }

        /// <summary>
        /// Lays out from the cached measurement, but for horizontal axes first overrides the Top
        /// and Bottom extents with size.Left and size.Right; AdjustBounds then carves the strips.
        /// </summary>
        public void MinimalLayout(ref Rectangle rect, SizeExtent size)
        {
            AxesLayout axes = m_layout;
            if (IsHorizontal)
            {
                axes.SetExtent(ChartSideStyle.Top, size.Left);
                axes.SetExtent(ChartSideStyle.Bottom, size.Right);
            }
            AdjustBounds(ref rect, axes);
        }

        public virtual void EndLayout(IChartDraw draw)
        {
        }
        #endregion

        #region IChartArea
        public override void Offset(IChartPane owner, Point delta)
        {
            base.Offset(owner, delta);
            // Bounds2 is a field, so it can be offset in place, unlike the base property.
            m_rcBounds2.Offset(delta);
        }

        /// <summary>
        /// Cuts the strips from the edges of bounds and shrinks bounds to what is left. Whatever
        /// value Side holds, the primary strip always takes the left or top edge and the second
        /// strip the right or bottom edge. A hidden strip gets Rectangle.Empty, and with neither
        /// strip shown, bounds is unchanged.
        /// </summary>
        public void AdjustBounds(ref Rectangle bounds, AxesLayout axes)
        {
            Rectangle rc = Rectangle.Empty;
            Rectangle rc2 = Rectangle.Empty;
            bool bShow = Show;
            bool bShow2 = Show2;
            if (bShow || bShow2)
            {
                int cx;
                switch (Side)
                {
                    case ChartSideStyle.Left:
                    case ChartSideStyle.Right:
                    {
                        if (bShow)
                        {
                            // Example: bounds (0,0,500,300) with SideWidth 40 and SideWidth2 50
                            // gives Bounds (0,0,40,300) and Bounds2 (450,0,50,300), and leaves
                            // bounds at (40,0,410,300).
                            cx = axes.SideWidth;
                            rc = new Rectangle(bounds.Left, bounds.Top, cx, bounds.Height);
                            bounds.X = rc.Right;
                            bounds.Width -= cx;
                        }
                        if (bShow2)
                        {
                            cx = axes.SideWidth2;
                            rc2 = new Rectangle(bounds.Right - cx, bounds.Top, cx, bounds.Height);
                            bounds.Width -= cx;
                        }
                        break;
                    }
                    case ChartSideStyle.Top:
                    case ChartSideStyle.Bottom:
                    {
                        if (bShow)
                        {
                            cx = axes.SideHeight;
                            rc = new Rectangle(bounds.Left, bounds.Top, bounds.Width, cx);
                            bounds.Y += cx;
                            bounds.Height -= cx;
                        }
                        if (bShow2)
                        {
                            cx = axes.SideHeight2;
                            rc2 = new Rectangle(bounds.Left, bounds.Bottom - cx, bounds.Width, cx);
                            bounds.Height -= cx;
                        }
                        break;
                    }
                    // An unsupported side throws before any bounds change.
                    default:
                        throw new PSSDKException(PSSDKExceptionCode.SideNotSupport);
                }
            }
            
            // Both rectangles are written even for hidden strips, so old rectangles do not stay
            // around for painting and invalidation.
            Bounds = rc;
            Bounds2 = rc2;
        }

        public override bool Invalidate(Control owner)
        {
            bool bInvalid = base.Invalidate(owner);

            // Returns true if either strip was invalidated.
            if (IsVisible && !m_rcBounds2.IsEmpty)
            {
                owner.Invalidate(m_rcBounds2);
                return true;
            }
            return bInvalid;
        }
        #endregion
    }
}
