using System;
using System.Windows.Forms;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;

namespace A
{
    internal class HistogramPropertyForm : PluginPropertyListForm
    {
        const string m_sPluginName = "ShowFrame";
        const string ZeroBasedValue = "ZeroBased";

        System.ComponentModel.IContainer components;

        public HistogramPropertyForm()
        {
            InitializeComponent();
        }

        public HistogramPropertyForm(PluginList pluginList)
		{
			this.SuspendLayout();
			InitializeComponent();
			PropertyItem[] items = new PropertyItem[]
				{ 
					new PluginPropertyItem(pluginList,0)
					 ,
					 new ChartFillPropertyItem(pluginList,1)
					 ,
					 new CheckboxPropertyItem(PSString.Border,Strings.sShowFrame)
					 ,
					 new PluginPropertyItem(pluginList,2)
					 ,
					 new CheckboxPropertyItem(PSString.ZeroBasedLabel,Strings.sZeroBased)
					};

			this.PluginList = new FormPluginList(pluginList, this, items);

            PropertyList propList = this.PropertyList;
            propList.PluginList = this.PluginList;
            propList.AddPropertyItems(items);

            this.ResumeLayout(true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }


        #endregion


        public override void EnableControls()
        {
            PropertyList propList = this.PropertyList;

            OverlayPlugin overlayPlugin = this.Plugin as OverlayPlugin;
            IHistogramOverlay histogram = overlayPlugin as IHistogramOverlay;

            propList.SetItemEnabled(3, histogram.ShowFrame);
            switch (overlayPlugin.RangeType)
			{
			case OverlayRange.EntireSeries:
			case OverlayRange.VisibleBars:
                propList.SetItemEnabled(4, true);
				break;
			default:                propList.SetItemEnabled(4, overlayPlugin.PluginType == PluginType.Overlay && overlayPlugin.RangeType == OverlayRange.Default);
				break;                
            }
        }
    }
}
