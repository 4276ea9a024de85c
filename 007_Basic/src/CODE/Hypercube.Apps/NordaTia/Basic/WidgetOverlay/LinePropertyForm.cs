namespace A {
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using CydaRo.SDK.Controls;
	using CydaRo.SDK.Plugins;

	/// <summary>
	/// Plugin property editor form
	/// </summary>
	internal class LinePropertyForm : PluginPropertyListForm {

		// Properties

		private const string UseStepProperty = "UseStep";

		// Fields

		/// <summary>
		/// The components
		/// </summary>
		private IContainer components;

		// Constructors + Destructors

		public LinePropertyForm() {
		} // LinePropertyForm

		public LinePropertyForm(PluginList pluginList) {

			this.SuspendLayout();
			this.InitializeComponent();

			PropertyItem[] items;
			PropertyList propertyList;
			
			items = new PropertyItem[] {new PluginPropertyItem(pluginList, 0),
									new ChartLinePropertyItem(pluginList, 1),
									new CheckboxPropertyItem(ResourceStrings.Get(56), Strings.sUseStep)};

			this.PluginList = new FormPluginList(pluginList, this, items);
			propertyList = this.PropertyList;
			propertyList.PluginList = this.PluginList;
			propertyList.AddPropertyItems(items);

			this.ResumeLayout(true);
		} // LinePropertyForm

		protected override void Dispose(bool disposing) {

			if (disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);

		} // Dispose

		// Private Methods
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent() {
			this.components = new Container();
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
		} // InitializeComponent

	} // LinePropertyForm

} // A
