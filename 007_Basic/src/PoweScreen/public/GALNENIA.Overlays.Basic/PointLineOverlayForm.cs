using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Messages;
using A;
namespace GALNENIA.Overlays.Basic {
    internal class PointLineOverlayForm : PluginPropertyListForm
    {
        private const string p_sLine = "ShowEdge";
        private const string p_sStep = "UseStep";
        private const string p_sZeroBased = "ZeroBased";

        #region Constructors
        public PointLineOverlayForm()
        {
        }

        public PointLineOverlayForm(PluginList plugins)
        {
            SuspendLayout();
            _InitializeComponent();
            PropertyItem[] pis = new PropertyItem[6];
            pis[0] = new PluginPropertyItem(plugins, 0);
            pis[1] = new ChartFillPropertyItem(plugins, 1);
            pis[2] = new CheckboxPropertyItem(p_sLine, Strings.sShowEdge);
            pis[3] = new ChartLinePropertyItem(plugins, 2);
            pis[4] = new CheckboxPropertyItem(p_sStep, Strings.sUseStep);
            pis[5] = new CheckboxPropertyItem(p_sZeroBased, Strings.sZeroBased);
            PluginList = new FormPluginList(plugins, this, pis);
            PropertyList pl = PropertyList;
            pl.PluginList = PluginList;
            pl.AddPropertyItems(pis);
            ResumeLayout(true);
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        private void _InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion

        #region Routines
        public override void EnableControls()
        {
            IAreaFillOverlay fillOverlay = Plugin as IAreaFillOverlay;

            if (fillOverlay != null)
            {
                OverlayPlugin overlay = Plugin as OverlayPlugin;
                OverlayRange range = overlay.RangeType;
                bool zeroBased = ((range == OverlayRange.EntireSeries || range == OverlayRange.VisibleBars) || ((overlay.PluginType == PluginType.Overlay) && (range == OverlayRange.Default)));
                bool fillOverlayShowLine = fillOverlay.ShowEdge;
                PropertyList pl = PropertyList;
                pl.SetItemEnabled(3, fillOverlayShowLine);
                pl.SetItemEnabled(5, zeroBased);
            }
        }
        #endregion
    }
}
