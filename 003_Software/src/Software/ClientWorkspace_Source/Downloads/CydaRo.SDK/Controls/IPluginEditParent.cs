using CydaRo.SDK.Plugins;
using CydaRo.SDK.Undo;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// Interface for plugin editing.
	/// </summary>
	public interface IPluginEditParent : IPropertyEditParent, IUndoParent
	{
		/// <summary>
		/// Starts an undo object for editing a plugin without a form.
		/// </summary>
		IUndo StartPluginUndo(IPluginParent parent, string sMenuText, PluginType pluginType, int nIndex);
	}
}
