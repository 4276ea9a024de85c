/*
 * Holds one market session entry shown as a colored swatch followed by its type text, and paints
 * it on request. Setting Bounds lays out the swatch and text rectangles, and Draw reads those
 * rectangles, so Bounds must be set before Draw or both stay empty. The fill brush is cached in
 * fillBrush through Canvas.GetBrush and disposed through Canvas.DisposeBrush once the base dispose
 * succeeds.
 */
using System;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Controls;
namespace A{
    internal class MarketSessionItem : CydaRo.SDK.DisposableObject
    {
        public const int Spacing = 4;

        public const int Margin = 4;
        bool selected = false;
        bool focused = false;
        System.Drawing.Brush fillBrush = null;
        Color fillColor = Color.Empty;
        Rectangle bounds = Rectangle.Empty;
        Rectangle colorBounds = Rectangle.Empty;
        private Rectangle textBounds = Rectangle.Empty;
        CydaRo.SDK.Objects.MarketSession session;
        string typeString = string.Empty;

        public MarketSessionItem(CydaRo.SDK.Objects.MarketSession session, Color color)
        {
            this.session = session; fillColor = color;
            // The type text is computed once here, so later changes to the session are not
            // reflected in TypeString.
            typeString = CydaRo.SDK.Controls.MarketSessionCell.GetTypeString(this.session);
        }

        /// <summary>
        /// The swatch is a square whose side is the height minus both margins, and the text takes
        /// the rest of the width. For bounds (0,0,100,20): Size = 20-8 = 12, colorBounds =
        /// (4,4,12,12), and textBounds starts at 16+4 = 20 with width 100-4-20 = 76 and height 12.
        /// Math.Max keeps both sizes at 0 when the bounds are too short or too narrow.
        /// </summary>
        public Rectangle Bounds { get { return bounds; } set { bounds = value; int Size = Math.Max(bounds.Height - Margin * 2, 0); colorBounds = new Rectangle(bounds.Left + Margin, bounds.Top + Margin, Size, Size); textBounds = new Rectangle(colorBounds.Right + Margin, colorBounds.Top, Math.Max(bounds.Right - Margin - (colorBounds.Right + Margin), 0), Size); } }

        public Brush FillBrush { get { return Canvas.GetBrush(ref fillBrush, fillColor); } }

        public Color FillColor { get { return fillColor; } set { fillColor = value; } }

        public bool Focused { get { return focused; } set { focused = value; } }

        public bool Selected { get { return selected; } set { selected = value; } }

        public CydaRo.SDK.Objects.MarketSession Session { get { return session; } }

        public string TypeString { get { return typeString; } }

        protected override bool PerformDisposeOperation()
        {
            // The brush is released only when the base reports that disposal actually happened, so
            // a repeated dispose does not touch it again.
            bool disposed = base.PerformDisposeOperation();
            if (disposed)
                Canvas.DisposeBrush(ref fillBrush);
            return disposed;
        }

          public void Draw(
           Graphics graphics,
           Font font,
           StringFormat format,
           Brush textBrush,
           bool enabled,
           bool hasFocus)
        {
            //-- Draw Frame

            if (selected)
                Canvas.DrawControlFrame(graphics, bounds, enabled, true);

            // The selection frame is drawn first, so the swatch frame is painted on top of it.
            Canvas.DrawControlFrame(graphics, colorBounds, enabled, false);

            //-- Fill Color

            Rectangle R = Rectangle.Inflate(colorBounds, -1, -1);

            
                // The fill is inset by one pixel on each side so it leaves the swatch frame's
                // border visible.
                graphics.FillRectangle(FillBrush, R);

            //-- Draw String

            Rectangle r = Rectangle.Inflate(this.textBounds, -1, -1);

            // The text is also inset by one pixel, but the focus cue below uses the full
            // textBounds so it surrounds the text.
            Canvas.DrawText(graphics, typeString, font, r, format, textBrush);

            //-- Draw Focus

            if (hasFocus && focused)
                Canvas.DrawFocus(graphics, this.textBounds, SystemColors.ControlText);

        }
    }
}
