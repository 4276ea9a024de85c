/*
 * Read-only description of a plugin entry: its type, plugin type, name, style bits and optional
 * expression list. Items sort by name and then by type full name, and they print as their name.
 */
namespace CydaRo.SDK.Plugins
{
    using System;

    public class PluginItem : IComparable
    {
        private string[] m_asExpressions;
        private long m_lStyle;
        private CydaRo.SDK.Plugins.PluginType m_pluginType;
        private string m_sName;
        private System.Type m_type;

        /// <summary>
        /// Because this constructor is private, other classes create items through the public
        /// constructors.
        /// </summary>
        private PluginItem()
        {
        }

        public PluginItem(Type type, CydaRo.SDK.Plugins.PluginType pluginType, string sName, long lStyle)
        {
            this.m_type = type;
            this.m_pluginType = pluginType;
            this.m_sName = sName;
            this.m_lStyle = lStyle;
            // Items built without expressions report null, not an empty array.
            this.m_asExpressions = null;
        }

        public PluginItem(Type type, CydaRo.SDK.Plugins.PluginType pluginType, string sName, long lStyle, string[] asExpressions)
        {
            this.m_type = type;
            this.m_pluginType = pluginType;
            this.m_sName = sName;
            this.m_lStyle = lStyle;
            this.m_asExpressions = asExpressions;
        }

        public int CompareTo(object o)
        {
            PluginItem item = o as PluginItem;
            // Example: two items both named X fall through to their type full names, so items with
            // equal names still get an order.
            int num = this.m_sName.CompareTo(item.m_sName);
            if (num == 0)
            {
                num = this.m_type.FullName.CompareTo(item.m_type.FullName);
            }
            return num;
        }

        public string[] Expressions
        {
            get
            {
                return this.m_asExpressions;
            }
        }

        public string Name
        {
            get
            {
                return this.m_sName;
            }
        }

        public CydaRo.SDK.Plugins.PluginType PluginType
        {
            get
            {
                return this.m_pluginType;
            }
        }

        public long Style
        {
            get
            {
                return this.m_lStyle;
            }
        }

        public System.Type Type
        {
            get
            {
                return this.m_type;
            }
        }

        public override string ToString()
        {
            // Lists and combo boxes that call ToString show the name.
            return this.m_sName;
        }
    }
}
