using System.ComponentModel;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using GALNENIA.Cells.Boxes;

namespace A
{
    public class BlockChartPlugin : LD
    {
        private CR blockChartView;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), System.Reflection.Obfuscation(Exclude = true), XmlIgnore]
        public CR BlockChartView
        {
            get
            {
                return this.blockChartView;
            }
            set
            {                
                this.blockChartView = value;
            }
        }

        public BlockChartPlugin()
            : base(new TG())
        {
            
        }

        public BlockChartPlugin(CellStyle style)
            : base(new TG(style))
        {
        }

        public void ShowBlockChartView(bool show)
        {
            TG chartControl = base.Control as TG;
            chartControl.OG(show, this.blockChartView, StringKeys.Key10);
        }

        public OH Content
        {
            get
            {
                return this.ChartControl.OH;
            }
        }

        public TG ChartControl
        {
            get
            {
                return base.Control as TG;
            }
        }        
    }
}
