/*
 * Builds a Windows Forms property editor for a LinearRegressionValue by wrapping the value's child
 * plugins and five property items into a FormPluginList. That list and the items are then given to
 * the inherited PropertyList, all between SuspendLayout and ResumeLayout so layout runs once at
 * the end.
 */
using System;
using CydaRo.SDK;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Controls;
using GALNENIA.Values.Math.Statistics;
using System.Windows.Forms;
using System.ComponentModel;

namespace A
{
	/// <summary> Property form of the linear regression value.
    /// </summary>
    [ToolboxItem(false)]
	public class LFB : PluginPropertyListForm
    {
        private const string LinearRegressionType = "LinearRegressionType";
		
        public LFB(): base()
		{
		}

        public LFB(LinearRegressionValue asX)
		{
			this.SuspendLayout();
			
			PluginList childPlugins = asX.ChildPlugins;
            PropertyItem[] pls;

            // Items show in this order, so child 1 is listed before child 0; Offset accepts 0
            // through 9999.
            pls = new PropertyItem[]
                  {
                      new GALNENIA.Values.Math.Common.LinearRegressionTypePropertyItem(LinearRegressionType, string.Empty, PropertyCaption.Type),
                      new PluginPropertyItem(childPlugins, 1) , 
					  new PluginPropertyItem(childPlugins, 0), 
					  new IntPropertyItem(PropertyName.Offset, PropertyCaption.Offset, string.Empty, 0, 9999) 
                  };



			this.PluginList = new FormPluginList(childPlugins, this, pls );

			PropertyList pList = this.PropertyList;
			// The property list gets the plugin list before the items are added.
			pList.PluginList = this.PluginList;
			pList.AddPropertyItems(pls);

			this.ResumeLayout(true);

            
        }
    }
}
