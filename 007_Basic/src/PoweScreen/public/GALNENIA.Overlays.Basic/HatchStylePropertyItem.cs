using System.Drawing.Drawing2D;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using A;

namespace GALNENIA.Overlays.Basic
{
    /// <summary>
    /// HatchStyle property
    /// </summary>
    class HatchStylePropertyItem : PropertyItem
    {
        #region constructors
        public HatchStylePropertyItem(string sProperty)
            : this(sProperty, string.Empty, string.Empty)
        {
        }

        public HatchStylePropertyItem(string sProperty, string sDisplayName)
            : this(sProperty, sDisplayName, string.Empty)
        {
        }

        public HatchStylePropertyItem(string sProperty, string sDisplayName, string sDescription)
            : base(sProperty, sDisplayName, sDescription)
        {
            Cell = new GALNENIA.Overlays.Basic.Fill.MarkerCell();
        }
        #endregion

        #region Public properties
        public HatchStyle HatchStyle
        {
            get
            {
                HatchStyleCellData cellData = CellData;
                if (cellData != null)
                    return cellData.HatchStyle;
                return HatchStyle.Cross;
            }
            set
            {
                HatchStyleCellData cellData = CellData;
                if (cellData != null)
                {
                    cellData.HatchStyle = value;
                    Invalidate(true);
                }   
            }
        }

        internal new HatchStyleCellData CellData
        {
            get { return base.CellData as HatchStyleCellData; }
        }
        #endregion

        #region Update routine
        public override void UpdateData(bool bSave)
        {
            if (bSave)
            {
                PSReflection.SetProperty(ParentObject, Property, HatchStyle);
            }
            else
            {
                HatchStyle = PSReflection.GetProperty<HatchStyle>(ParentObject, Property);
            }
        }
        #endregion
    }
}
