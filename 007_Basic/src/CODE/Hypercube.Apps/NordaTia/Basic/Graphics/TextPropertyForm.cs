namespace A {
	using System.Drawing;
	using CydaRo.SDK.Controls;
	using CydaRo.SDK.Plugins;

	/// <summary>
	/// Settings of the text overlay: its source and colors, alignment, decimal places and update display.
	/// </summary>
	internal class TextPropertyForm : PluginPropertyListForm {

		public TextPropertyForm(PluginList pluginList) {

			this.SuspendLayout();
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

			PropertyItem[] items = new PropertyItem[] {new PluginPropertyItem(pluginList, 0),
									new PluginPropertyItem(pluginList, 1),
									new PluginPropertyItem(pluginList, 2),
									new StringAlignmentPropertyItem("Alignment", Strings.sAlignment),
									new IntPropertyItem("DecimalPlaces", Strings.sDecimalPlaces),
									new CheckboxPropertyItem("ShowUpdates", Strings.sShowUpdates),
									new CheckboxPropertyItem("UseTickerColors", Strings.sUseTickerColors)};

			this.PluginList = new FormPluginList(pluginList, this, items);
			PropertyList propertyList = this.PropertyList;
			propertyList.PluginList = this.PluginList;
			propertyList.AddPropertyItems(items);

			this.ResumeLayout(true);
		} // TextPropertyForm

	} // TextPropertyForm

} // A
