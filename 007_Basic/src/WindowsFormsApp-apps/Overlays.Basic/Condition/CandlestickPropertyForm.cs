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
    /// Property form for the candlestick overlay.
    /// </summary>
    internal class CandlestickPropertyForm : PluginPropertyListForm
    {
        private const string ShowFrameName = "ShowFrame";
        private const string UseDownColorName = "UseDownColor";
        private System.ComponentModel.IContainer components;

        public CandlestickPropertyForm()
        { }

        public CandlestickPropertyForm(PluginList pluginList) : base()
        {
            this.SuspendLayout();
            this.InitializeComponent();
            PropertyItem[] items = new PropertyItem[] { new PluginPropertyItem(pluginList, 0), new CheckboxPropertyItem(ResourceStrings.Get(169), Strings.sUseDownBodyColor), new PluginPropertyItem(pluginList, 1), new CheckboxPropertyItem(ResourceStrings.Get(1), Strings.sShowFrame), new PluginPropertyItem(pluginList, 2), new PluginPropertyItem(pluginList, 3) };
            this.PluginList = new FormPluginList(pluginList, this, items);
            PropertyList propertyList = this.PropertyList;
            propertyList.PluginList = this.PluginList;
            propertyList.AddPropertyItems(items);
            this.ResumeLayout(true);
        }

        public override void EnableControls()
        {
            PropertyList propertyList = this.PropertyList;
            OverlayPlugin plugin = this.Plugin as OverlayPlugin;
            ICandlestickOverlay overlay = plugin as ICandlestickOverlay;
            propertyList.SetItemEnabled(2, overlay.UseDownColor);
            propertyList.SetItemEnabled(4, overlay.ShowFrame);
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
