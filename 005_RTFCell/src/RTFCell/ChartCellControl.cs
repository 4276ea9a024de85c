namespace A
{
    using System.ComponentModel;
    using System.Xml.Serialization;
    using CydaRo.SDK.Controls;

    public class ChartCellControl : LD
    {
        // Fields
        private CR blockChartView;

        // Methods
        public ChartCellControl() : base(new NJ(CellStyle.Expandable))
        {
        }

        public ChartCellControl(CellStyle style) : base(new NJ(style))
        {
        }

        public void SetDisplayOption(bool value)
        {
            NJ display = (NJ) base.Control;
            display.OG(value);
        }

        // Properties
        [XmlIgnore, System.Reflection.Obfuscation(Exclude = true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CR BlockChartView
        {
            get
            {
                return this.blockChartView;
            }
            set
            {
                this.blockChartView = value;
                ((NJ) base.Control).OH = (DH) this.blockChartView;
            }
        }

        public PH RichTextView
        {
            get
            {
                return this.RichTextViewDisplay.OH;
            }
        }

        public NJ RichTextViewDisplay
        {
            get
            {
                return (NJ) base.Control;
            }
        }
    }
}
