/*
 * Plugin property form with a single integer Offset item limited to 0 through 9999.
 */
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
    [System.ComponentModel.ToolboxItem(false)]
    public class OffsetValueForm : PluginPropertyListForm
    {
        public OffsetValueForm()
        {
            // Layout is suspended while the item list is filled.
            SuspendLayout();
            PropertyItem[] items = new PropertyItem[1];
            items[0] = new IntPropertyItem(PropertyName.Offset, PropertyCaption.Offset, string.Empty, 0, 9999);
            PropertyList.AddPropertyItems(items);
            ResumeLayout();
        }
    }
}
