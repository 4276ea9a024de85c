using System.Windows.Forms;
using System.Drawing;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Messages;
using A;

namespace GALNENIA.Overlays.Basic
{
    internal class PointPropertyForm : PluginPropertyListForm
    {
        public static readonly string p_sColor = "PointFill";
        public static readonly string p_sPointType = "PointType";

        public PointPropertyForm()
        {
        }

        public PointPropertyForm(PluginList plugins)
        {
            SuspendLayout();
            PropertyItem[] pis = new PropertyItem[4] { new GALNENIA.Overlays.Basic.Fill.ColorHatchStyleCellProperty(p_sPointType, Strings.sPointType), new PointFillPropertyItem(p_sColor, Strings.sPointFill), new PluginPropertyItem(plugins, 0), new PluginPropertyItem(plugins, 1) };

            PluginList = new FormPluginList(plugins, this, pis);
            PropertyList pl = PropertyList;
            pl.PluginList = PluginList;
            pl.AddPropertyItems(pis);
            Initialized = true;
            MinimumSize = new Size(300, 50);
            Size = new Size(300, 150);
            ResumeLayout(true);
            UpdateData(false);
        }

        public override void EnableControls()
        {
            PropertyList pl = PropertyList;
            ChartPointPlugin cgpp = this.Plugin as ChartPointPlugin;
            PointFill pf = cgpp.PointFill;

            pl.SetItemEnabled(2, (pf != PointFill.Framed));
            pl.SetItemEnabled(3, (pf != PointFill.Solid));
        }

    }
}
