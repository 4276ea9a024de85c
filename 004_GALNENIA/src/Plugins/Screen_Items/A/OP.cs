using A;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Plugins;

namespace A
{
    internal class OP : PluginPropertyListForm
    {
        private OP()
        {
        }

        public OP(PluginList pluginList) 
        {
            SuspendLayout();

            PropertyItem[] propertyItems = new PropertyItem[]
            {
                new TextPropertyItem(CydaRo.SDK.PropertyName.ShortName, CydaRo.SDK.PropertyCaption.ShortName, CellStyle.SingleLine | CellStyle.AllowParse, 32),
                new PluginPropertyItem(pluginList, 0),
                new PluginPropertyItem(pluginList, 1),
                new CheckboxPropertyItem(Resources.sRequired)
             };

            PluginList = new CydaRo.SDK.Plugins.FormPluginList(pluginList, this, propertyItems);

            PropertyList plist = this.PropertyList;
            plist.PluginList = PluginList;
            plist.AddPropertyItems(propertyItems);
            ResumeLayout(true);
        }
    }
}
