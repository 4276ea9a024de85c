using CydaRo.SDK.Links;

namespace CydaRo.SDK.Controls
{
	/// <summary>
	/// A list item naming a data link, a symbol or a plain text; keeps the symbol it names.
	/// </summary>
	internal class NamedTextRef : DataLinkItem
	{
		private object m_value;

		public NamedTextRef(IDataLink dataLink) : base(dataLink)
		{
		}

		public NamedTextRef(ISymbol symbol) : base(symbol.Ticker)
		{
			m_value = symbol;
		}

		public NamedTextRef(string sText) : base(sText)
		{
		}

		public object Value
		{
			get { return m_value; }
			set { m_value = value; }
		}
	}
}
