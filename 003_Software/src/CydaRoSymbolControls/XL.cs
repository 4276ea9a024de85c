using CydaRo.SDK;
using CydaRo.SDK.Controls;
using CydaRo.SDK.Data;
using CydaRo.SDK.Links;

namespace A
{
    internal class XL : HL
    {
        public XL() : base()
        {
        }

        public XL(CydaRo.SDK.Controls.SymbolCell cell, int nWidth, int nRows) : base(cell, nWidth, nRows)
        {
        }

        /// <summary>
        /// Adds an item for the data link and returns it.
        /// </summary>
        public PM E(CydaRo.SDK.Links.IDataLink dataLink)
        {
            PM rr = new PM(dataLink);
            base.E(rr);
            return rr;
        }

        public PM E(ISymbol symbol)
        {
            PM rr = new PM(symbol);
            base.E(rr);
            return rr;
        }

        public PM E(string s)
        {
            PM rr = new PM(s);
            base.E(rr);
            return rr;
        }

        public PM F(ISymbol symbol)
        {
            return base.E(symbol.Ticker) as PM;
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
