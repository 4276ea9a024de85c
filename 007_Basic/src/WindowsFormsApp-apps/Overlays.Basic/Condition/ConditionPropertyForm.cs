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
    /// Property form for the condition overlay.
    /// </summary>
    internal class ConditionPropertyForm : PluginPropertyListForm
    {
        private const string ShowLevelTypeName = "ShowLevelType";
        private System.ComponentModel.IContainer components;

        public ConditionPropertyForm()
        {
        }


        public ConditionPropertyForm(ChartPaneType paneType, PluginList pluginList) : base()
        {
            this.SuspendLayout();
            this.InitializeComponent();
            PropertyItem[] items = null;
            if (paneType == ChartPaneType.Box) { items = new PropertyItem[] { new PluginPropertyItem(pluginList, 0), new ChartPointPropertyItem(pluginList, 1) }; }
            else { items = new PropertyItem[] { new PluginPropertyItem(pluginList, 0), new ChartPointPropertyItem(pluginList, 1), new ShowLevelTypePropertyItem(ResourceStrings.Get(142), Strings.sShowLevel), new PluginPropertyItem(pluginList, 2) }; }
            this.PluginList = new FormPluginList(pluginList, this, items);
            PropertyList propertyList = this.PropertyList;
            propertyList.PluginList = this.PluginList;
            propertyList.AddPropertyItems(items);
            this.ResumeLayout(true);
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

        public override void EnableControls()
        {
            IConditionOverlay overlay = this.Plugin as IConditionOverlay;
            if (overlay != null && overlay.PaneType == ChartPaneType.Chart)
            {
                PropertyList propertyList = this.PropertyList;
                propertyList.SetItemEnabled(3, overlay.ShowAtLevel);
            }
        }
    }
}
