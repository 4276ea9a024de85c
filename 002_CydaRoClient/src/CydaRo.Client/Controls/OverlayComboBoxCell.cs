using CydaRo.SDK;
using CydaRo.SDK.Controls;

namespace CydaRo.Client.Controls
{
    /// <summary>
    /// Combo box cell choosing one of the enabled overlays of the chart it sits in.
    /// </summary>
    public class OverlayComboBoxCell : ComboBoxCell
    {
        //-====-====-
        // Operators
        public OverlayComboBoxCell()
        {
        }
        public OverlayComboBoxCell(CellStyle style) : base(style)
        {
        }

        //-====-====-
        // ComboBoxCell overrides
        public override IDropDownControl CreateDropDown()
        {
            return new A.OverlayListBox(this, Cell._dropCellRect.Width, Cell._dropCellRect.Height);
        }

        public override ObjectInstanceData CreateData()
        {
            return new OverlayCellData(this);
        }

        protected override bool OnLaunchDropDown()
        {
            OverlayCellData data = OverlayData;
            ComboBoxEditor editor = new ComboBoxEditor(this);
            A.OverlayTextValue value = editor.EditValue(Parent as System.IServiceProvider, data) as A.OverlayTextValue;
            if (value != null && value.Overlay != data.Overlay)
            {
                data.Overlay = value.Overlay;
                Changed();
                return true;
            }
            return false;
        }

        //-====-====
        // Properties
        public OverlayCellData OverlayData
        {
            get
            {
                return Data as OverlayCellData;
            }
        }
    }
}
