using System;
using System.ComponentModel;
using System.Drawing;

using CydaRo.SDK.Charting;
using CydaRo.SDK.Drawing;

namespace CydaRo.Client.Charting
{
    /// <summary>
    /// Ticker brushes are created on demand from the ticker colours and cached until a colour
    /// changes or the style is destroyed.
    /// </summary>
    [Serializable]
    public class
    OverlayAreaStyle : ChartAreaStyle
    {
        //-====-====
        // Fields
        private Brush           m_brTickerBack, m_brTickerText;
        private Color           m_clrTickerBack = Color.Gray;
        private Color           m_clrTickerText = Color.Black;
        private CrosshairClip   m_crosshairClip = CrosshairClip.XAndY;
        private CrosshairType   m_crosshairType;
        
        //-====-====-
        // Operators
        public OverlayAreaStyle()
        {
        }
        
        //-====-====
        // Methods
        public override void Draw(IChartDraw cd)
        {
            // Re-entry guard: a draw already in progress is not started again.
            if (InDraw)
                return;
            try
            {
                // Exceptions from the base drawing are not propagated to the caller.
                base.Draw(cd);
            }
            catch
            {
                DestroyAll();
            }
        }
        public override void DestroyAll()
        {
            if(InDraw)
            {
                base.DestroyAll();
                Canvas.DisposeBrush(ref m_brTickerBack);
                Canvas.DisposeBrush(ref m_brTickerText);
            }
        }

        //-====-====
        // Properties
        public CrosshairClip CrosshairClip
        {
            get
            {
                return m_crosshairClip;
            }
            set
            {
                m_crosshairClip = value;
            }
        }
        public CrosshairType CrosshairType
        {
            get
            {
                return m_crosshairType;
            }
            set
            {
                m_crosshairType = value;
            }
        }
        public Brush TickerBackBrush
        {
            get
            {
                // The brush is built from the current colour on first use and reused after that.
                return Canvas.GetBrush(ref m_brTickerBack, m_clrTickerBack);
            }
        }
        /// <summary>
        /// This must stay equal to the field initializer, or the designer will treat the default as
        /// a changed value.
        /// </summary>
        [DefaultValue(typeof(System.Drawing.Color), "Gray")]
        public Color TickerBackColor
        {
            get
            {
                return m_clrTickerBack;
            }
            set
            {
                m_clrTickerBack = value;
                // Dropping the cached brush makes the next TickerBackBrush read rebuild it with
                // the new colour.
                Canvas.DisposeBrush(ref m_brTickerBack);
            }
        }
        public Brush TickerTextBrush
        {
            get
            {
                return Canvas.GetBrush(ref m_brTickerText, m_clrTickerText);
            }
        }
        [DefaultValue(typeof(Color), "Black")]
        public Color TickerTextColor
        {
            get
            {
                return m_clrTickerText;
            }
            set
            {
                m_clrTickerText = value;
                // Same rule as TickerBackColor: the cached brush is dropped so it is rebuilt in
                // the new colour.
                Canvas.DisposeBrush(ref m_brTickerText);
            }
        }
    }
}
