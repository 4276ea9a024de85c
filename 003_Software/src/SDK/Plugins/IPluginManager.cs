using System;
using System.Drawing;
using System.Windows.Forms;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Finds, creates, edits, copies and pastes plugins.
	/// </summary>
	public interface IPluginManager
	{
		bool		CanCopyPlugin(Plugin plugin);
		bool		CanPastePlugin(IPluginParent pluginParent, int nIndex);
		void		CopyPlugin(Plugin plugin);
		bool		EditPlugin(Control parent, IPluginParent pluginParent, int nIndex, bool bCenter, string sCaption);
		bool		EditPlugin(Control parent, Plugin plugin);
		PluginItem	FindPluginItem(PluginType pluginType, string sName);
		void		ForEachPlugin(PluginType pluginType, TypeStyles typeStyles, Action<PluginItem> action);
		string		GetPluginTypeName(PluginType pluginType);
		bool		IsValidPlugin(Plugin plugin, TypeStyles typeStyles);
		bool		ParsePlugin(IPluginParent pluginParent, int nIndex, string sText);
		bool		PastePlugin(IPluginParent pluginParent, int nIndex);
		bool		SetColorValuePlugin(IPluginParent pluginParent, int nIndex, Color clrValue);
		bool		SetConditionValuePlugin(IPluginParent pluginParent, int nIndex, bool bCondition);
		void		SetDefaultPlugin(IPluginParent pluginParent, int nIndex, int nDefaultIndex);
		bool		SetNumericValuePlugin(IPluginParent pluginParent, int nIndex, double dValue);
		void		SetPlugin(IPluginParent pluginParent, int nIndex, PluginItem item);
		void		SetPlugin(IPluginParent pluginParent, int nIndex, int nDefaultIndex, PluginItem item);
	}
}
