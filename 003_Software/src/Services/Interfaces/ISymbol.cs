using System;
using CydaRo.SDK.Objects;

namespace CydaRo.SDK
{
	/// <summary>
	/// Provide access to the information of a symbol.
	/// </summary>
	public interface ISymbol : IComparable<ISymbol>
	{
		/// <summary>
		/// Gets the exchange market of the symbol.
		/// </summary>
		/// <value>The ISymbols exchange market if it is a symbol that utilizes exchange market data.
		/// Otherwise it returns null.</value>
		IMarketObject MarketObject { get; }

		/// <summary>
		/// Returns the first part of the symbol's ticker designation.
		/// </summary>
		/// <value>The root of the symbol's ticker.</value>
		string Ticker { get; }
	}
}
