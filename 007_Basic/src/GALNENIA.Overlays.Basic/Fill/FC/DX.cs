namespace A
{
    using CydaRo.SDK;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Plugins;
    using System;

    /// <summary>
    /// Combo box cell for choosing a line thickness.
    /// </summary>
    internal class DX : ComboBoxCell
    {
        public DX()
        {
        }

        public DX(CellStyle style)
            : base(style)
        {
        }

        /// <summary>
        /// Draws the item.
        /// </summary>
        /// <param name="cellDraw">The cell draw.</param>
        public override void DrawItem(CellDraw cellDraw)
        {
            TW.A(
                cellDraw.Graphics,
                this.OH.OH,
                cellDraw.CellBounds,
                cellDraw.ActiveTextColor,
                cellDraw.ActiveBackColor,
                cellDraw.Enabled && this.Enabled,
                cellDraw.Focused);
        }

        public override ObjectInstanceData CreateData()
        {
            return new WV();
        }

        public override IDropDownControl CreateDropDown()
        {
            return new UU(this, A.Width, A.Height);
        }

        protected override bool DC()
        {
            WV data = this.OH;
            var val = new ComboBoxEditor(this).EditValue(this.Parent as IServiceProvider, data) as TW;
            if (val != null && (data.OH != val.Thickness))
            {
                data.OH = val.Thickness;
                Changed();
                return true;
            }
            return false;
        }

        public WV OH
        {
            get { return base.Data as WV; }
        }
    }
}
