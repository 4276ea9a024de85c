/*
 * Declares what a PropertyItem can ask of its owner: the edited object, the plugin list, a
 * description for the item, and an invalidation call with an update flag.
 */
using System.Windows.Forms;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Summary description for IPropertyItemParent.
	/// </summary>
	public interface IPropertyItemParent
	{
		object			ParentObject
		{
			get;
		}
		FormPluginList	PluginList
		{
			get;
		}
		void			InvalidateItem(PropertyItem item, bool bUpdate);
		string			GetDescription(PropertyItem item);
	}
}
