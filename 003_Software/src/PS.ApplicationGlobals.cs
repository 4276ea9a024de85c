using System;

using CydaRo.SDK;

namespace CydaRo.SDK.Internal
{
    #region ApplicationGlobals

    /// <summary>
    /// Data field that may also carry a symbol. Only the symbol constructor or the setter fills it;
    /// the other constructors leave it null.
    /// </summary>
    internal class SymbolField : DataField
    {
        /// <summary>
        /// Create a new field from a data link.
        /// </summary>
        public SymbolField(CydaRo.SDK.Links.IDataLink pFields) : base(pFields)
        {
        }

        /// <summary>
        /// Create a new field from a symbol.
        /// </summary>
        public SymbolField(CydaRo.SDK.ISymbol symbol) : base(symbol.Ticker)
        {
            m_symbol = symbol;
        }

        /// <summary>
        /// Create a new field with a ticker.
        /// </summary>
        public SymbolField(string sTicker) : base(sTicker)
        {
        }


        /// <summary>
        /// Comparison
        /// </summary>
        public override int CompareTo(DataField other)
        {
            // Ordering ignores the symbol and follows the base field alone.
            return base.CompareTo(other);
        }


        CydaRo.SDK.ISymbol m_symbol;

        public CydaRo.SDK.ISymbol Symbol
        {
            get
            {
                return m_symbol;
            }
            set
            {
                m_symbol = value;
            }
        }

    }
    #endregion
 
}
