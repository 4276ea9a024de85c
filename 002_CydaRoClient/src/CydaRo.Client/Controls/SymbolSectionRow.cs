using CydaRo.SDK;
using CydaRo.SDK.Controls;

namespace CydaRo.Client.Controls
{
    public class SymbolSectionRow : LabelRow
    {
        //-====-====
        // Fields
        private Client.Plugins.SymbolSection m_section;

        //-====-====-
        // Operators
        public SymbolSectionRow()
        {
        }
        
        //-====-====
        // Properties
        public override string Label
        {
            get
            {
                // With no section assigned, the row shows an empty label rather than null.
                return (m_section != null) ? m_section.ActiveLabel : string.Empty;
            }
        }
        public Client.Plugins.SymbolSection Section
        {
            get
            {
                return m_section;
            }
            set
            {
                m_section = value;
            }
        }
    }
}
