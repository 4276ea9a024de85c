using System.Windows.Forms;

using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Cells.Basic.SignalItems
{
	internal class ValueSignalItemForm : PluginPropertyListForm
	{
		/*************************************************************************************
		 * Constructors
		 */
		private ValueSignalItemForm() : base() { }	// hide default constructor
		public ValueSignalItemForm(PluginList pluginList) : base()
		{
			SuspendLayout();

			PropertyItem[] items = new PropertyItem[]
			{
				new TextPropertyItem( PropertyName.ShortName, PropertyCaption.ShortName, CellStyle.SingleLine | CellStyle.AllowParse, 32),
				new PluginPropertyItem(pluginList, 0),
				new PluginPropertyItem(pluginList, 1),
				new CheckboxPropertyItem(Resources.sRequired)
			};

			PluginList = new FormPluginList(pluginList, this, items);
			PropertyList pl = PropertyList;
			pl.PluginList = PluginList;
			pl.AddPropertyItems(items);
			ResumeLayout(true);
		}
	}
}
