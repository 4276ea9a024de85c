namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Describes one child plugin of a plugin list: its type, name, style and allowed type styles.
	/// </summary>
	public class PluginListItem
	{
		private string m_sName;
		private PluginType m_pluginType;
		private PluginListItemStyle m_style;
		private TypeStyles m_typeStyles;

		public PluginListItem(PluginType pluginType, string sName, TypeStyles typeStyles)
			: this(pluginType, sName, PluginListItemStyle.None, typeStyles)
		{
		}

		public PluginListItem(PluginType pluginType, string sName, PluginListItemStyle style, TypeStyles typeStyles)
		{
			m_pluginType = pluginType;
			m_sName = sName;
			m_style = style;
			m_typeStyles = typeStyles;
		}

		public string Name
		{
			get { return m_sName; }
		}

		public PluginType PluginType
		{
			get { return m_pluginType; }
		}

		public PluginListItemStyle Style
		{
			get { return m_style; }
		}

		public TypeStyles TypeStyles
		{
			get { return m_typeStyles; }
		}

		public bool IsStyle(PluginListItemStyle style)
		{
			return ((m_style & style) == style);
		}
	}
}
