/*
 * Builds the edit form for a SourceEditValue. The form shows two property rows: the parent's child
 * plugin at index 0, and an integer edit value named by EditName and bounded by MinEdit and
 * MaxEdit. Both rows are registered with a new FormPluginList and with the inherited property
 * list.
 */
using CydaRo.SDK;
using CydaRo.SDK.Controls;

using A;

namespace CydaRo.SDK.Plugins
{
    [System.ComponentModel.ToolboxItem(false)]
    public class SourceEditValueForm : PluginPropertyListForm
    {
        #region Constructors

        public SourceEditValueForm() : base()
        {
        }

        public SourceEditValueForm(SourceEditValue parent)
        {
            SuspendLayout();
            PluginList plugins = parent.ChildPlugins;
            int nCount = plugins.Count;
            PropertyItem[] items = new PropertyItem[2]
            {
                new PluginPropertyItem(plugins, 0),
                new IntPropertyItem(PropertyName.Edit, parent.EditName, string.Empty, 
                    parent.MinEdit, parent.MaxEdit)
            };
            // The same items array goes to the FormPluginList and to the property list, so both
            // refer to the same two rows.
            PluginList = new FormPluginList(plugins, this, items);
            PropertyList list = PropertyList;
            list.PluginList = PluginList;
            list.AddPropertyItems(items);
            ResumeLayout(true);
        }

        #endregion
    }
}
