using A;
using Charts = CydaRo.SDK.Charting;
using Controls = CydaRo.SDK.Controls;
using Drawing = System.Drawing;
using Plugins = CydaRo.SDK.Plugins;
using SDK = CydaRo.SDK;

namespace GALNENIA.Overlays.Basic.Bar
{
	internal class BarOverlayForm : Controls.PluginPropertyListForm
	{
		private const string ShowCloseName = "ShowClose";
		
		private const string ShowOpenName = "ShowOpen";
		
		private const string UseDownColorName = "UseDownColor";

		private const string UseOpenCloseColorsName = "UseOpenCloseColors";

		private System.ComponentModel.IContainer components;
	
		public BarOverlayForm()
		{
		}

		public BarOverlayForm (Plugins.PluginList pluginList)
		{
			SuspendLayout();
			InitializeComponent();

			Controls.PropertyItem[] propertyItems =
				new Controls.PropertyItem[]
			{
				new Controls.PluginPropertyItem(pluginList, 0),
				new Controls.CheckboxPropertyItem(ResourceStrings.Get(169), Strings.sUseDownBarColor),

				new Controls.PluginPropertyItem(pluginList, 1),
				new Controls.CheckboxPropertyItem(ResourceStrings.Get(2164), Strings.sShowOpen),
				new Controls.CheckboxPropertyItem(ResourceStrings.Get(2181), Strings.sShowClose),
				new Controls.CheckboxPropertyItem(ResourceStrings.Get(2200), Strings.sUseOpenCloseColors),

				new Controls.PluginPropertyItem(pluginList, 3),
				new Controls.PluginPropertyItem(pluginList, 2)
			};

			base.PluginList = new Plugins.FormPluginList(pluginList, this, propertyItems);
			Controls.PropertyList propertyList = base.PropertyList;
			propertyList.PluginList = base.PluginList;
			propertyList.AddPropertyItems(propertyItems);

			ResumeLayout(true);
		}

		public override void EnableControls()
		{
			Controls.PropertyList propertyList = base.PropertyList;
			Plugins.OverlayPlugin overlayPlugin = Plugin as Plugins.OverlayPlugin;
			Charts.IBarOverlay barOverlay = overlayPlugin as Charts.IBarOverlay;
			bool bShowClose = barOverlay.ShowClose;
			bool bShowOpen = barOverlay.ShowOpen;
			bool bUseOpenCloseColors = barOverlay.UseOpenCloseColors;
			propertyList.SetItemEnabled(7, bUseOpenCloseColors && bShowClose);
			propertyList.SetItemEnabled(2, barOverlay.UseDownColor);
			propertyList.SetItemEnabled(6, bUseOpenCloseColors && bShowOpen);
			propertyList.SetItemEnabled(5, bShowOpen || bShowClose);
		}
		
		protected override void Dispose ( bool disposing )
		{
			if ( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			
			this.AutoScaleDimensions = new System.Drawing.SizeF(6.0F, 13.0F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

	}
}
