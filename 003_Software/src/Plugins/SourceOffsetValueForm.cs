/*
 * Property form for a SourceOffsetValue, with one property item per child plugin followed by an
 * integer Offset item. The same item array is shared by the form's plugin list and its property
 * list.
 */
namespace CydaRo.SDK.Plugins
{
    using CydaRo.SDK.Controls;
    using System.ComponentModel;

    [ToolboxItem(false)]
    public class SourceOffsetValueForm : PluginPropertyListForm
    {
        public SourceOffsetValueForm()
        {
        }

        public SourceOffsetValueForm(SourceOffsetValue parent)
        {
            // Layout is suspended while the items are built and resumed once at the end.
            base.SuspendLayout();
            PluginList childPlugins = parent.ChildPlugins;
            int count = childPlugins.Count;
            // One slot more than the child count, for the Offset item placed at index count after
            // the loop.
            PropertyItem[] itemArray = new PropertyItem[count + 1];
            int i;
            for (i = 0; i < count; i++)
            {
                itemArray[i] = new PluginPropertyItem(childPlugins, i);
            }
            itemArray[i] = new IntPropertyItem(PropertyName.Offset, PropertyCaption.Offset, string.Empty, 0, 0x270f);
            base.PluginList = new FormPluginList(childPlugins, this, itemArray);
            PropertyList list = base.PropertyList;
            list.PluginList = base.PluginList;
            list.AddPropertyItems(itemArray);
            base.ResumeLayout(true);
        }
    }
}
