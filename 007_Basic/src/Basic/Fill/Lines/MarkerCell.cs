namespace GALNENIA.Overlays.Basic.Fill
{
    using CydaRo.SDK;
    using CydaRo.SDK.Charting;
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Plugins;
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;

    internal class MarkerCell : ComboBoxCell
    {
        public MarkerCell()
        {
        }

        public MarkerCell(CellStyle style) : base(style)
        {
        }

        public override void DrawItem(CellDraw cellDraw)
        {
            Graphics g = cellDraw.Graphics;
            HatchStyleCellData data = this.HatchData;
            Rectangle rcBounds = cellDraw.CellBounds;
            ColorHatchStyle.Draw(g, data.HatchStyle, rcBounds, cellDraw.ActiveTextColor, cellDraw.ActiveBackColor, cellDraw.Enabled && base.Enabled, cellDraw.Focused);
        }

        public override ObjectInstanceData CreateData()
        {
            return new HatchStyleCellData();
        }

        public override IDropDownControl CreateDropDown()
        {
            return new HatchStyleComboBox(this, Cell.A.Width, Cell.A.Height);
        }

        protected override bool DC()
        {
            HatchStyleCellData data = this.HatchData;
            ComboBoxEditor editor = new ComboBoxEditor(this);
            ColorHatchStyle style = editor.EditValue(base.Parent as IServiceProvider, data) as ColorHatchStyle;
            if ((style != null) && (data.HatchStyle != style.HatchStyle))
            {
                data.HatchStyle = style.HatchStyle;
                this.Changed();
                return true;
            }
            return false;
        }

        public HatchStyleCellData HatchData
        {
            get
            {
                return base.Data as HatchStyleCellData;
            }
        }
    }
}
