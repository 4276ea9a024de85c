using System;
using System.Drawing.Drawing2D;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using A;

namespace GALNENIA.Overlays.Basic
{
    /// <summary>
    /// FillType property
    /// </summary>
    class FillTypePropertyItem : EnumPropertyItem<FillType>
    {
        #region constructors
        public FillTypePropertyItem(string sProperty)
            : this(sProperty, String.Empty, String.Empty)
        {
        }

        public FillTypePropertyItem(string sProperty, string sDisplayName)
            : this(sProperty, sDisplayName, String.Empty)
        {
        }

        public FillTypePropertyItem(string sProperty, string sDisplayName, string sDescription)
            : base(sProperty, sDisplayName, sDescription)
        {
            Cell = new FillTypeCell();
        }
        #endregion

        #region Public properties
        protected override FillType default_value
        {
            get
            {
                return FillType.Solid;
            }
        }
        #endregion
    }
}
