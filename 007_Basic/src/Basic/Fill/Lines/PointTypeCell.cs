namespace GALNENIA.Overlays.Basic.Fill
{
    using System;
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using A;

    internal class PointTypeCell : ComboBoxCell
    {
        public override void DrawItem(CydaRo.SDK.Plugins.CellDraw cellDraw)
        {
            PointTypeItem.DrawItem(cellDraw.Graphics, this.MarkerData.PointType, cellDraw.CellBounds, cellDraw.ActiveTextColor, cellDraw.ActiveBackColor, cellDraw.Enabled && base.Enabled, cellDraw.Focused);
        }

        public override ObjectInstanceData CreateData()
        {
            return new MarkerCellData();
        }

        public override IDropDownControl CreateDropDown()
        {
            return new CtrlPointTypeAdapter(this, _dropCellRect.Width, _dropCellRect.Height);
        }

        protected override bool OnLaunchDropDown()
        {
            MarkerCellData data = this.MarkerData;
            PointTypeItem item = new ComboBoxEditor(this).EditValue(base.Parent as IServiceProvider, data) as PointTypeItem;
            if ((item != null) && (data.PointType != item.PointType))
            {
                data.PointType = item.PointType;
                this.Changed();
                return true;
            }
            return false;
        }

        public MarkerCellData MarkerData
        {
            get { return base.Data as MarkerCellData; }
        }
    }
}
