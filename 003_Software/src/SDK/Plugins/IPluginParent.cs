using CydaRo.SDK.Objects;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// An object that holds child plugins by index.
	/// </summary>
	public interface IPluginParent
	{
		string			Name
		{
			get;
		}
		INamedObject	NamedParent
		{
			get;
		}
		Plugin			GetChildPlugin(PluginType pluginType, long lInstanceStyle);
		TypeStyles		GetChildStyles(int nIndex);
		PluginType		GetChildType(int nIndex);
		TypeStyles		GetInheritedStyles(PluginType pluginType, int nIndex);
		Plugin			GetPlugin(int nIndex);
		void			SetPlugin(int nIndex, Plugin plugin);
	}
}
