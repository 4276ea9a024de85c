/*
 * Holds the color choice for a combo-box cell as two colors: the chosen color, passed through
 * ColorCell.FindColor, and an alpha color that pairs its RGB with a separately kept alpha level.
 * The red, green and blue setters rebuild the color and send it through the Color setter, so a
 * change to any channel goes through the same lookup and alpha rules. SetAlphaColor keeps the two
 * colors in step, and an empty color clears both.
 */
namespace CydaRo.SDK.Controls
{
    using CydaRo.SDK;
    using System.ComponentModel;
    using System.Drawing;
    using System.Xml.Serialization;

    public class ColorCellData : ComboBoxCellData
    {
        private Color _Color = Color.Black;
        /// <summary>
        /// Starts as opaque black, so AlphaLevel reads 255 until it is set, matching its
        /// DefaultValue.
        /// </summary>
        private Color _AlphaColor = Color.Black;

        public ColorCellData()
        {
        }

        public ColorCellData(Color clr)
        {
            this.Color = clr;
        }

        public Color AlphaColor
        {
            get
            {
                return this._AlphaColor;
            }
        }

        [DefaultValue(0xff)]
        public int AlphaLevel
        {
            get
            {
                return this._AlphaColor.A;
            }
            set
            {
                // Levels outside 0 to 255 raise a range error before any state changes.
                if ((value < 0) || (value > 0xff))
                {
                    throw new PSSDKException(PSSDKExceptionCode.PropertyRange);
                }
                if (this._AlphaColor.A != value)
                {
                    this.SetAlphaColor(value, false);
                }
            }
        }

        [XmlIgnore]
        public int BlueLevel
        {
            get
            {
                return this._Color.B;
            }
            set
            {
                if ((value < 0) || (value > 0xff))
                {
                    throw new PSSDKException(PSSDKExceptionCode.PropertyRange);
                }
                if (this._Color.B != value)
                {
                    this.Color = Color.FromArgb(this._Color.A, this._Color.R, this._Color.G, value);
                }
            }
        }

        public Color Color
        {
            get
            {
                return this._Color;
            }
            set
            {
                if (this._Color != value)
                {
                    if (!value.IsEmpty)
                    {
                        // Records whether the old color was translucent before it is replaced.
                        bool flag = this._Color.A != 0xff;
                        this._Color = ColorCell.FindColor(value);
                        // Example: with AlphaLevel 128 and opaque red, setting opaque blue passes
                        // 128 and the alpha color becomes blue at 128. If the new color is itself
                        // translucent, the alpha color simply copies it.
                        this.SetAlphaColor(flag ? this._Color.A : this._AlphaColor.A, true);
                    }
                    else
                    {
                        // Clearing gives both colors an alpha of 0, so AlphaLevel then reads 0.
                        this._Color = Color.Empty;
                        this._AlphaColor = Color.Empty;
                    }
                }
            }
        }

        public override string DisplayText
        {
            get
            {
                // An empty color shows the base text, a named color shows its name, and any other
                // color shows the custom-color caption.
                return (this._Color.IsEmpty ? base.Text : (this._Color.IsNamedColor ? this._Color.Name : global::A.OM.sCustomColor));
            }
        }

        [XmlIgnore]
        public int GreenLevel
        {
            get
            {
                return this._Color.G;
            }
            set
            {
                if ((value < 0) || (value > 0xff))
                {
                    throw new PSSDKException(PSSDKExceptionCode.PropertyRange);
                }
                if (this._Color.G != value)
                {
                    this.Color = Color.FromArgb(this._Color.A, this._Color.R, value, this._Color.B);
                }
            }
        }

        public Color OpaqueColor
        {
            get
            {
                // Keeps the same RGB with full alpha, so a translucent color is copied with A set
                // to 255.
                return ((this._Color.A == 0xff) ? this._Color : Color.FromArgb(0xff, this._Color));
            }
        }

        [XmlIgnore]
        public int RedLevel
        {
            get
            {
                return this._Color.R;
            }
            set
            {
                if ((value < 0) || (value > 0xff))
                {
                    throw new PSSDKException(PSSDKExceptionCode.PropertyRange);
                }
                if (this._Color.R != value)
                {
                    this.Color = Color.FromArgb(this._Color.A, value, this._Color.G, this._Color.B);
                }
            }
        }

        private void SetAlphaColor(int nAlpha, bool bKeepAlpha)
        {
            int alpha = this._Color.A;
            // The alpha color is the color itself when the level already matches, or, in keep
            // mode, when the color carries its own translucency. Otherwise the color's RGB takes
            // the requested level.
            if ((alpha == nAlpha) || (bKeepAlpha && (alpha != 0xff)))
            {
                this._AlphaColor = this._Color;
            }
            else
            {
                this._AlphaColor = Color.FromArgb(nAlpha, this._Color);
            }
        }
    }
}
