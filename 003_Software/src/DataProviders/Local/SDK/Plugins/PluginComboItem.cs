namespace CydaRo.SDK.Controls
{
    /// <summary>
    /// wrapper class to contain PluginItem data to be used in various comboboxes.
    /// </summary>
    public class PluginComboItem
    {
        private CydaRo.SDK.Plugins.PluginItem m_info;
        /// <summary>
        /// Initializes a new instance of <see cref="PluginComboItem"/>.
        /// </summary>
        /// <param name="info">The plugin item to wrap.</param>
        public PluginComboItem(CydaRo.SDK.Plugins.PluginItem info)
        {
            m_info = info;
        }
        /// <summary>
        /// Gets the wrapped plugin item.
        /// </summary>
        public CydaRo.SDK.Plugins.PluginItem Info
        {
            get
            {
                return m_info;
            }
        }
        /// <summary>
        /// Returns the name of the wrapped plugin item.
        /// </summary>
        /// <returns>The plugin item name.</returns>
        public override string ToString()
        {
            // Combo boxes display an item through ToString, so this is the text the user sees.
            // Throws NullReferenceException if the item was built with a null PluginItem.
            return m_info.Name;
        }
    }
}
