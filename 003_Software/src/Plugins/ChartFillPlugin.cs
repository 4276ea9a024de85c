/*
 * Abstract plugin base for fills described by one or two colors, a fill type and a hatch style;
 * subclasses supply the storage for every property. IsConstant reports whether the fill never
 * varies. The first color value must be constant, and the second is checked only when the fill
 * type is not Solid.
 */
using System;

using System.Drawing;

using CydaRo.SDK.Charting;

namespace CydaRo.SDK.Plugins
{
    /// <summary>
    /// The base class for a color based fill pattern.
    /// </summary>
    public abstract class ChartFillPlugin : Plugin, IConstant
    {
        #region IConstant Members

        public bool IsConstant
        {
            get
            {
                ValuePlugin color = this.ColorValue;
                if (!color.IsConstant)
                    return false;
                // A solid fill uses only ColorValue, so a varying ColorValue2 does not make a
                // solid fill non-constant.
                if (this.FillType != FillType.Solid)
                {
                    color = this.ColorValue2;
                    if (!color.IsConstant)
                        return false;
                }
                return true;
            }
        }

        #endregion

        #region Constructor

        public ChartFillPlugin()
        {
        }

        #endregion

        #region Members

        public abstract Color Color
        {
            get;
            set;
        }

        public abstract Color Color2
        {
            get;
            set;
        }

        public abstract CydaRo.SDK.Plugins.ValuePlugin ColorValue
        {
            get;
            set;
        }

        public abstract CydaRo.SDK.Plugins.ValuePlugin ColorValue2
        {
            get;
            set;
        }

        public abstract FillType FillType
        {
            get;
            set;
        }

        public abstract System.Drawing.Drawing2D.HatchStyle HatchStyle
        {
            get;
            set;
        }
        #endregion

        #region Object overloads
        #region User interface commands

        /// <summary>
        /// Clear and Copy only forward to Plugin and add no fill-specific handling.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
        }

        public override void Copy(object o, bool bSet, bool bTotal)
        {
            base.Copy(o, bSet, bTotal);
        }
        #endregion

        #endregion

    }
}
