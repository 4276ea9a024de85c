/*
 * Plugin list bound to a form and its property items, sharing the parent and plugins of an
 * existing list so that Update can refresh the property item that shows a given plugin.
 */
using System;
using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
  [Serializable]
  public class FormPluginList : PluginList
  {
    #region Variables

    private IPluginForm m_form;
    private PropertyItem[] m_propertyItems;

    #endregion
    #region Functions

    public FormPluginList(PluginList pluginList, IPluginForm form,
                          PropertyItem[] propertyItems)
      : base(pluginList.Parent as IPluginListParent, pluginList.Plugins)
    {
      m_form = form;
      m_propertyItems = propertyItems;
    }

    /// <summary>
    /// The first PluginPropertyItem tagged with nPlugin is refreshed; failing that, nPlugin is used
    /// as a position in the property items, so it must be below their count.
    /// </summary>
    public override void Update(int nPlugin)
    {
      foreach (PropertyItem item in m_propertyItems)
      {
        PluginPropertyItem propertyItem = item as PluginPropertyItem;

        if (propertyItem != null && propertyItem._PluginIndex == nPlugin)
        {
          propertyItem.UpdateData(false);
          return;
        }
      }

  	  if(m_propertyItems[nPlugin] != null)
      {
        m_propertyItems[nPlugin].UpdateData(false);
      }
    }
    #endregion
    #region Properties

    public override IPluginForm Form
    {
      get { return m_form; }
    }

    public PropertyItem[] PropertyItems
    {
      get { return m_propertyItems; }
      set { m_propertyItems = value; }
    }
    #endregion
  }
}
