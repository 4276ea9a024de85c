using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace A
{
    /// <summary>
    /// Property form for the threshold fill overlay.
    /// </summary>
    internal class ThresholdFillPropertyForm : PluginPropertyListForm
    {
        private const string ShowLowerLineName = "ShowLowerLine";
        private const string ShowUpperLineName = "ShowUpperLine";
        private const string UseStepName = "UseStep";
        private System.ComponentModel.IContainer components;

        public ThresholdFillPropertyForm()
        { }

        public ThresholdFillPropertyForm(PluginList pluginList) : base()
        {
            this.SuspendLayout();
            this.InitializeComponent();
            PropertyItem[] items = new PropertyItem[] { new PluginPropertyItem(pluginList, 0), new PluginPropertyItem(pluginList, 1), new PluginPropertyItem(pluginList, 2), new ChartLinePropertyItem(pluginList, 3), new ChartFillPropertyItem(pluginList, 4), new ChartFillPropertyItem(pluginList, 5), new CheckboxPropertyItem(ResourceStrings.Get(88), Strings.sShowUpperLine), new ChartLinePropertyItem(pluginList, 6), new CheckboxPropertyItem(ResourceStrings.Get(115), Strings.sShowLowerLine), new ChartLinePropertyItem(pluginList, 7), new CheckboxPropertyItem(ResourceStrings.Get(56), Strings.sUseStep) };
            this.PluginList = new FormPluginList(pluginList, this, items);
            PropertyList propertyList = this.PropertyList;
            propertyList.PluginList = this.PluginList;
            propertyList.AddPropertyItems(items);
            this.ResumeLayout(true);
        }

        public override void EnableControls()
        {
            IThresholdFillOverlay overlay = this.Plugin as IThresholdFillOverlay;
            if (overlay != null)
            {
                PropertyList propertyList = this.PropertyList;
                propertyList.SetItemEnabled(7, overlay.ShowUpperLine);
                propertyList.SetItemEnabled(9, overlay.ShowLowerLine);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
