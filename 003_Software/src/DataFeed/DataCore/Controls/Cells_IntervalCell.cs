namespace A
{
    using CydaRo.SDK.Controls;
    using CydaRo.SDK.Drawing;
    using CydaRo.SDK.Drawing.XDC.Skin;
    using CydaRo.SDK.Links;
    using System.Windows.Forms;

    internal class IntervalComboEditor : HL
    {
        public IntervalComboEditor()
        {
        }

        public IntervalComboEditor(IntervalCell cell, int nColumn, int nRow)
            : base(cell, nColumn, nRow)
        {
        }

        public IM AddItem(IDataLink link)
        {
            IM o = new IM(link);
            base.E(o);
            return o;
        }

        public IM AddItem(CydaRo.SDK.Interval interval)
        {
            IM o = new IM(interval);
            base.E(o);
            return o;
        }

        public IM AddItem(string sText)
        {
            IM o = new IM(sText);
            base.E(o);
            return o;
        }

        public override object Value
        {
            set
            {
                IntervalCellData data = value as IntervalCellData;
                base.SelectedIndex = base.FindString(data.DisplayText);
            }
        }
    }
}
