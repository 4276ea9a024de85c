using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace A
{
	internal class ValueRangeFillOverlayDialog : PluginPropertyListForm
	{
		const string SizeToFit = "SizeToFit";

		private System.ComponentModel.IContainer components = null;

		#region Constructors

		/// <summary>
		/// Constructor
		/// <para>
		/// Used for Deserialization and Testing
		/// </para>
		/// </summary>
		public ValueRangeFillOverlayDialog()
		{
		}
		/// <summary>
		/// Constructor
		/// <para>
		/// Used for new or modified Value Item
		/// </para>
		/// </summary>
		public ValueRangeFillOverlayDialog(ChartPaneType chartPaneType, PluginList pluginList) : base()
		{
			SuspendLayout();

			InitializeComponent();

			PropertyItem[] propertyItems;

			if (chartPaneType == ChartPaneType.Box)
			{
				propertyItems = new PropertyItem[3] {
					new PluginPropertyItem(pluginList, 0), 
					new PluginPropertyItem(pluginList, 1), 
					new CheckboxPropertyItem(ResourceStrings.Get(2115), Strings.sSizeToFit),
				};
			}
			else
			{
				propertyItems = new PropertyItem[2] {
					new PluginPropertyItem(pluginList, 0), 
					new PluginPropertyItem(pluginList, 1),
				};
			}

			PluginList = new FormPluginList(pluginList, this, propertyItems);

			PropertyList propertyList = PropertyList;
			propertyList.PluginList = PluginList;
			propertyList.AddPropertyItems(propertyItems);

			ResumeLayout(true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ((disposing) && (components != null)) components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

	}
}
