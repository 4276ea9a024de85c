/*
 * Provides a property-grid item that edits a symbol through three properties of ParentObject.
 * Those properties are named by strings and read or written by reflection: the symbol text, the
 * ISymbol, and an optional IDataLink. UpdateData copies between them and the SymbolCellData, in
 * the direction set by bSave. OnParse asks the SymbolCell to resolve the typed text, and writes
 * all three values back only when that succeeds.
 */
using System;
using CydaRo.SDK.Plugins;
using CydaRo.SDK.Links;
using System.Windows.Forms;
using CydaRo.SDK.Drawing;

namespace CydaRo.SDK.Controls
{
    public class SymbolPropertyItem : PropertyItem
    {
        public SymbolPropertyItem(string sProperty, string sIProperty, string sLinkProperty, string sName)
            : this(sProperty, sIProperty, sLinkProperty, sName, String.Empty, CellStyle.SingleLine)
        { }

        public SymbolPropertyItem(string sProperty, string sIProperty, string sLinkProperty, string sName, CellStyle style)
            : this(sProperty, sIProperty, sLinkProperty, sName, String.Empty, style)
        { }

        public SymbolPropertyItem(string sProperty, string sIProperty, string sLinkProperty, string sName, string sCaption)
            : this(sProperty, sIProperty, sLinkProperty, sName, sCaption, CellStyle.SingleLine)
        { }

        /// <summary>
        /// sProperty names the text property, sIProperty the ISymbol property, and sLinkProperty
        /// the IDataLink property. An empty sLinkProperty means the item has no link.
        /// </summary>
        public SymbolPropertyItem(string sProperty, string sIProperty, string sLinkProperty, string sName, string sCaption, CellStyle style)
            : base(String.Empty, sName, sCaption)
        {
            Cell = new SymbolCell(style);

            m_sProperty = sProperty;
            m_sIProperty = sIProperty;
            m_sLinkProperty = sLinkProperty;
        }

        public bool DefaultLinkOnly
        {
            // Reads false when the cell is not a SymbolCell. The setter is ignored in that case,
            // and NoLinks follows the same rule.
            get
            {
                SymbolCell cell = SymbolCell;
                return cell != null && cell.DefaultLinkOnly;
            }
            set
            {
                SymbolCell cell = SymbolCell;
                if (cell != null)
                    cell.DefaultLinkOnly = value;
            }
        }

        public bool NoLinks
        {
            get
            {
                SymbolCell cell = SymbolCell;
                return cell != null && cell.NoLinks;
            }
            set
            {
                SymbolCell cell = SymbolCell;
                if (cell != null)
                    cell.NoLinks = value;
            }
        }

        public ISymbol Symbol
        {
            get { return PSReflection.GetProperty<ISymbol>(ParentObject, m_sIProperty); }
            set { PSReflection.SetProperty<ISymbol>(ParentObject, m_sIProperty, value); }
        }

        public SymbolCell SymbolCell
        {
            get { return Cell as SymbolCell; }
        }

        public SymbolCellData SymbolData
        {
            get { return CellData as SymbolCellData; }
        }

        public IDataLink SymbolLink
        {
            // With no link property name, the getter returns null and the setter does nothing, so
            // loading stores a null link in the cell data and saving drops it.
            get { return !String.IsNullOrEmpty(m_sLinkProperty) ? PSReflection.GetProperty<IDataLink>(ParentObject, m_sLinkProperty) : null; }
            set 
            {
                if (!String.IsNullOrEmpty(m_sLinkProperty))
                    PSReflection.SetProperty<IDataLink>(ParentObject, m_sLinkProperty, value);
            }
        }

        public string SymbolText
        {
            get { return PSReflection.GetProperty<string>(ParentObject, m_sProperty); }
            set { PSReflection.SetProperty<string>(ParentObject, m_sProperty, value); }
        }

        public override void OnParse()
        { 
            SymbolCell cell = Cell as SymbolCell;
            SymbolCellData data = cell.Data as SymbolCellData;

            // The typed text is resolved with no prior symbol or link. Only on success are the
            // text, symbol and link written to ParentObject, in that order.
            if (cell.UpdateSymbol(null, null, data.Text) == true)
            {
                SymbolText = data.Text;
                Symbol = data.Symbol;
                SymbolLink = data.DataLink;
            }
        }
        public override void UpdateData(bool bSave)
        {
            SymbolCellData data = SymbolData;
            if (data != null)
            {
                // Saving writes the text, symbol and link from the cell data to ParentObject.
                // Loading copies them the other way and then invalidates the item so it repaints.
                // When the cell data is not SymbolCellData, neither direction runs.
                if (bSave == true)
                {                    
                    SymbolText = data.Text; 
                    Symbol = data.Symbol;                
                    SymbolLink = data.DataLink;
                }
                else
                {
                    data.Text = SymbolText;
                    data.Symbol = Symbol;
                    data.DataLink = SymbolLink;
                    Invalidate(false);
                }
            }
        }

        private string m_sProperty = String.Empty;
        private string m_sIProperty = String.Empty;
        private string m_sLinkProperty = String.Empty;
    }
}
