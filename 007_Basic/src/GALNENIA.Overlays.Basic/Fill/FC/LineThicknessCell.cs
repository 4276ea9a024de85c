namespace A
{
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Plugins;
    using System;
    using GALNENIA.Overlays.Basic.Common;
    using GALNENIA.Overlays.Basic.PointLine;

    /// <summary>
    /// Combo box cell for choosing a line thickness.
    /// </summary>
    internal class LineThicknessCell : ComboBoxCell
    {
        public LineThicknessCell()
        {
        }

        public LineThicknessCell(CellStyle style)
            : base(style)
        {
        }

        /// <summary>
        /// Draws the item.
        /// </summary>
        /// <param name="cellDraw">The cell draw.</param>
        public override void DrawItem(CydaRo.SDK.Plugins.CellDraw cellDraw)
        {
            ThumbCell.DrawThickness(
                cellDraw.Graphics,
                this.OH.Multiplier,
                cellDraw.CellBounds,
                cellDraw.ActiveTextColor,
                cellDraw.ActiveBackColor,
                cellDraw.Enabled && this.Enabled,
                cellDraw.Focused);
        }

        public override ObjectInstanceData CreateData()
        {
            return new MultiplierCellData();
        }

        public override IDropDownControl CreateDropDown()
        {
            return new LineThicknessListBox(this, _dropCellRect.Width, _dropCellRect.Height);
        }

        protected override bool OnLaunchDropDown()
        {
            MultiplierCellData data = this.OH;
            var val = new ComboBoxEditor(this).EditValue(this.Parent as IServiceProvider, data) as ThumbCell;
            if (val != null && (data.Multiplier != val.Thickness))
            {
                data.Multiplier = val.Thickness;
                Changed();
                return true;
            }
            return false;
        }

        public MultiplierCellData OH
        {
            get { return base.Data as MultiplierCellData; }
        }
    }
}
