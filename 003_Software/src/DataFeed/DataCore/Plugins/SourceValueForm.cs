/*
 * Builds a plugin property form that shows one property item for each plugin in a given list.
 */
using System.ComponentModel;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Diagnostics;
using CydaRo.SDK.Links;

namespace CydaRo.SDK.Plugins
{
    [ToolboxItem(false)]
    public class SourceValueForm : PluginPropertyListForm
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SourceValueForm()
        {
        }

        public SourceValueForm(PluginList pluginList)
        {
            // Layout stays suspended while the items are created and added; ResumeLayout(true)
            // then lays the form out once at the end.
            SuspendLayout();
            int n = pluginList.Count;
            PropertyItem[] items = new PropertyItem[n];

            // Creates one PluginPropertyItem per plugin index, so an empty list yields a form with
            // no items.
            for (int i = 0; i < n; ++i)
            {
                items[i] = new PluginPropertyItem(pluginList, i);
            }

            // set up plugins
            PluginList = new FormPluginList(pluginList, this, items);
            PropertyList list = PropertyList;
            // The property list receives the wrapping FormPluginList before the items are added.
            list.PluginList = PluginList;

            // show property list
            list.AddPropertyItems(items);

            ResumeLayout(true);
        }

    }
}
