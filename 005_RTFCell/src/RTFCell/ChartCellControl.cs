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
        public ChartCellControl() : base(new RichTextViewDisplay(CellStyle.Expandable))
        {
        }

        public ChartCellControl(CellStyle style) : base(new RichTextViewDisplay(style))
        {
        }

        public void SetDisplayOption(bool value)
        {
            RichTextViewDisplay display = (RichTextViewDisplay) base.Control;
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
                ((RichTextViewDisplay) base.Control).OH = (DH) this.blockChartView;
            }
        }

        public RichTextView RichTextView
        {
            get
            {
                return this.RichTextViewDisplay.OH;
            }
        }

        public RichTextViewDisplay RichTextViewDisplay
        {
            get
            {
                return (RichTextViewDisplay) base.Control;
            }
        }
    }
}
