using System.Drawing.Drawing2D;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using GALNENIA.Overlays.Basic.Common;
using A;

namespace GALNENIA.Overlays.Basic.PointLine
{
    /// <summary>
    /// Thickness property
    /// </summary>
    class ThicknessPropertyItem : PropertyItem
    {
        public ThicknessPropertyItem(string sProperty, string sDisplayName)
            : base(sProperty, sDisplayName, string.Empty)
        {
            Cell = new LineThicknessCell();
        }

        public override void UpdateData(bool bSave)
        {
            MultiplierCellData cellData = CellData as MultiplierCellData;
            if (bSave)
            {
                PSReflection.SetProperty(ParentObject, Property, cellData.Multiplier);
            }
            else
            {
                cellData.Multiplier = PSReflection.GetProperty<float>(ParentObject, Property);
                Invalidate(true);
            }
        }
    }

    /// <summary>
    /// DashStyle property
    /// </summary>
    class StylePropertyItem : PropertyItem
    {
        public StylePropertyItem(string sProperty, string sDisplayName)
            : base(sProperty, sDisplayName, string.Empty)
        {
            Cell = new DashStyleCell();
        }

        public override void UpdateData(bool bSave)
        {
            DashCell cellData = CellData as DashCell;
            if (bSave)
            {
                PSReflection.SetProperty(ParentObject, Property, cellData.DashStyle);
            }
            else
            {
                cellData.DashStyle = PSReflection.GetProperty<DashStyle>(ParentObject, Property);
                Invalidate(true);
            }
        }
    }
}
