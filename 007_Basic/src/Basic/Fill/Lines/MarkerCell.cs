/*
 * Combo-box cell that edits and paints a hatch style held in HatchStyleCellData. DrawItem renders
 * the current style with the active colours, CreateDropDown offers a HatchListBox sized like the
 * drop cell, and OnLaunchDropDown edits the value through a ComboBoxEditor.
 */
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
    using A;
    using GALNENIA.Overlays.Basic.PointLine;

    internal class MarkerCell : ComboBoxCell
    {
        public MarkerCell()
        {
        }

        public MarkerCell(CellStyle style) : base(style)
        {
        }

        public override void DrawItem(CydaRo.SDK.Plugins.CellDraw cellDraw)
        {
            Graphics g = cellDraw.Graphics;
            HatchStyleCellData data = this.HatchData;
            Rectangle rcBounds = cellDraw.CellBounds;
            // The sample is drawn enabled only when both the draw context and this cell are
            // enabled.
            HatchStyleItem.DrawItem(g, data.HatchStyle, rcBounds, cellDraw.ActiveTextColor, cellDraw.ActiveBackColor, cellDraw.Enabled && base.Enabled, cellDraw.Focused);
        }

        public override ObjectInstanceData CreateData()
        {
            return new HatchStyleCellData();
        }

        public override IDropDownControl CreateDropDown()
        {
            return new HatchListBox(this, _dropCellRect.Width, _dropCellRect.Height);
        }

        /// <summary>
        /// Returns true and raises Changed only when the editor returns a HatchStyleItem whose
        /// style differs from the stored one; a cancel or an unchanged pick returns false.
        /// </summary>
        protected override bool OnLaunchDropDown()
        {
            HatchStyleCellData data = this.HatchData;
            ComboBoxEditor editor = new ComboBoxEditor(this);
            HatchStyleItem style = editor.EditValue(base.Parent as IServiceProvider, data) as HatchStyleItem;
            if ((style != null) && (data.HatchStyle != style.HatchStyle))
            {
                data.HatchStyle = style.HatchStyle;
                this.Changed();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null when the cell's data is not HatchStyleCellData.
        /// </summary>
        public HatchStyleCellData HatchData
        {
            get
            {
                return base.Data as HatchStyleCellData;
            }
        }
    }
}
