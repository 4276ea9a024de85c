/*
 * Builds a property list form for a fill plugin with four items: fill type, the list's plugins 0
 * and 1 (the second captioned as a second colour), and hatch style, and enables the later items by
 * fill type.
 */
using System.Drawing;
using System.Windows.Forms;
using CydaRo.SDK;
using CydaRo.SDK.Charting;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;
using A;

namespace GALNENIA.Overlays.Basic.Condition
{
	internal class ConditionOverlayForm : PluginPropertyListForm
	{
		public ConditionOverlayForm()
		{
		}
		
		/// <summary>
		/// Layout is suspended while the items are added; UpdateData(false) runs last, after
		/// Initialized is set.
		/// </summary>
		public ConditionOverlayForm(PluginList ploChanges)
		{
			SuspendLayout();
			
			// create the property list items
			PropertyItem[] properties = new PropertyItem[4]
			{	new FillTypePropertyItem(sFillType, Strings.sFillType),
			 	new PluginPropertyItem(ploChanges, 0),
				new PluginPropertyItem(ploChanges, 1, PropertyCaption.Color2),
				new HatchStylePropertyItem(sHatchStyle, Strings.sHatchStyle)
			};

			// create the plugin
			PluginList = new FormPluginList(ploChanges, this, properties);
			PropertyList pl = PropertyList;
			pl.PluginList = PluginList;
			pl.AddPropertyItems(properties);
			Initialized = true;
			MinimumSize = new Size(300, 50);
			Size = new Size(300, 150);

			ResumeLayout(true);

			UpdateData(false);
		}

		public static readonly string sFillType = "FillType";
		public static readonly string sHatchStyle = "HatchStyle";

		#region base overrides
		/// <summary>
		/// Item 2, the second colour, is enabled for every fill except Solid, and item 3, hatch
		/// style, only for Hatched.
		/// </summary>
		public override void EnableControls()
		{
			PropertyList pl = PropertyList;
			ChartFillPlugin fill = Plugin as ChartFillPlugin;
			FillType ftFillBackColor = fill.FillType;
			pl.SetItemEnabled(2, ftFillBackColor != FillType.Solid);
			pl.SetItemEnabled(3, ftFillBackColor == FillType.Hatched);
		}
		#endregion
	}
}
