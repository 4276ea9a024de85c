using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Internal;
using CydaRo.SDK.Links;

namespace A
{
    internal class SymbolListBox : DataLinkListBox
    {
        public SymbolListBox() : base()
        {
        }

        public SymbolListBox(CydaRo.SDK.Controls.SymbolCell cell, int nWidth, int nRows) : base(cell, nWidth, nRows)
        {
        }

        /// <summary>
        /// Adds an item for the data link and returns it.
        /// </summary>
        public NamedTextRef Add(CydaRo.SDK.Links.IDataLink dataLink)
        {
            NamedTextRef rr = new NamedTextRef(dataLink);
            base.AppendItem(rr);
            return rr;
        }

        public NamedTextRef Add(ISymbol symbol)
        {
            NamedTextRef rr = new NamedTextRef(symbol);
            base.AppendItem(rr);
            return rr;
        }

        public NamedTextRef Add(string s)
        {
            NamedTextRef rr = new NamedTextRef(s);
            base.AppendItem(rr);
            return rr;
        }

        public NamedTextRef Find(ISymbol symbol)
        {
            return base.FindItem(symbol.Ticker) as NamedTextRef;
        }

        /// <summary>
        /// Selects the item whose text matches the display text of the symbol cell data.
        /// </summary>
        public override object Value 
        {
            set 
            {
                var sd = value as CydaRo.SDK.Controls.SymbolCellData;
                this.SelectedIndex = FindString(sd.DisplayText);
            }
        }
    }
}
